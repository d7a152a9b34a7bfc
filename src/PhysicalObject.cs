using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    /// <summary>
    /// Base of everything that lives in a room. FeetPosition is the bottom centre of the hurtbox.
    /// Each Update ages the object and, while it is movable, applies ground friction and gravity,
    /// then moves it through CheckCollisions against the loaded ground and the solid objects of
    /// the loaded rooms.
    /// </summary>
    public class PhysicalObject
    {
        #region Static Fields

        public static Random r = new Random();

        public static Sprite juice1A, juice1B, juice2A, juice2B, juice3A, juice3B;
        public static Sprite juiceBulletSprite, shotgunBullet, redcross;
        public static Sprite bullet_sprite, bomb, bomb_explose, explosion_particle;
        public static Sprite bird_idle, bird_fly, bird_pinata, PinataSmashedSprite, rope;
        public static Sprite DispenserSprite, DispenserAspiringSprite, DispenserFilling, AspirationSprite, DefaultIcon;
        public static Sprite corrupt_dispenser, corrupted_dispenser_on, corrupt_dispenser_back, corrupt_dispenser_filling;
        public static Sprite smoke_animated;
        public static Sprite saber, shotgun, saberStand, shotgunStand, saberStandEmpty, shotgunStandEmpty;
        public static Sprite catfood, calice, box, origami, gong;
        public static Sprite statue1, statue2, statue3, statue4, statue5, statue6, statue7, statue8;
        public static Sprite spareStatue, playerStatue, corruption_statue, uncorruption_statue, shoot_statue;
        public static Sprite egg1, egg2, egg3, egg4, egg5, egg6, egg7, egg8, coquille;
        public static Sprite tube1, tube2, tube3, tube4, exploding_tube3, exploding_tube4, verre_debris;
        public static Sprite flower, FleurBumpSprite, potted_flower, PottedFlowerBump, pollen;
        public static Sprite explosive_flower, explosive_flower2, explosive_flower3, explosive_flower4;
        public static Sprite JuiceBoxSprite, corrupted_caisse, caisse_vide, broken_caisse;
        public static Sprite one_tag, two_tag, three_tag, tag_particle;
        public static Sprite train, train_particle, train_stop_on, train_stop_off;
        public static Sprite icebloc, invertedJukebox1, invertedJukebox2, invertedJukebox3;
        public static Sprite bellblock, pink_box, fissure, black, void_sprite, corrupt_particle;
        public static Sprite FlagSprite, HighScoreMachineSprite;

        public static SoundEffect BombPreExp, BombExplosionSound, explosion1;
        public static SoundEffect BrokenGlass1, FlowerBump, impact, RespawnSound, victory_sound, CorruptSound;
        public static SoundEffect DispenserSound, CorruptedDispenserSound;
        public static SoundEffect SaberStandSound, ShotgunStandSound, origami_sound;
        public static SoundEffect boss_intro, hitted_woman, attack_woman, swordblock;
        public static SoundEffect train_sound, trainstop_sound;

        static int next_id;

        #endregion Static Fields

        #region Fields

        public int ID;
        public Room ObjectRoom;

        public Vector2 FeetPosition;
        public Vector2 HurtboxSize;
        public Rectangle Hurtbox;

        public Sprite CurrentSprite;
        public Sprite PreviousSprite;
        /// <summary>
        /// Updates spent on the current sprite, 0 on the update where it changed.
        /// </summary>
        public int SpriteFrames;
        public int lifetime;

        public Vector2 Velocity;
        public float Gravity;
        /// <summary>
        /// Horizontal speed is multiplied by this on every update spent on the ground.
        /// </summary>
        public float GroundFactor = 0.9f;
        public float WallBounceFactor;
        public float GroundBounceFactor;
        /// <summary>
        /// Compared with the squared speed on each axis: anything below is set to 0.
        /// </summary>
        public float XTreshold = 0.1f;
        public bool wallcollision;
        public bool groundcollision;

        /// <summary>
        /// Only a movable object falls and moves in Update; others stay where they are placed.
        /// </summary>
        public bool is_movable = true;
        public bool is_solid;
        public bool is_boxable = true;
        /// <summary>
        /// Particles live in the room's Particles list and never change room.
        /// </summary>
        public bool is_particle;
        public bool push_player;
        public int push_force = 10;
        /// <summary>
        /// Set by the player when its hitbox reaches this solid object.
        /// </summary>
        public bool player_hit;

        #endregion Fields

        #region Constructors

        public PhysicalObject(Room SpawnRoom, Vector2 HurtboxSize, Vector2 FeetPosition, bool is_particle = false)
        {
            ID = next_id++;
            ObjectRoom = SpawnRoom;
            this.HurtboxSize = HurtboxSize;
            this.FeetPosition = FeetPosition;
            this.is_particle = is_particle;
            UpdateHurtbox();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Subclasses run their own logic first and call this to move. The sprite animation is
        /// advanced by the subclass, not here.
        /// </summary>
        public virtual void Update(GameTime gameTime, World world, Player player)
        {
            lifetime += 1;
            if (PreviousSprite == CurrentSprite)
            {
                SpriteFrames += 1;
            }
            else
            {
                SpriteFrames = 0;
            }
            PreviousSprite = CurrentSprite;

            // The hurtbox is rebuilt first, so a FeetPosition set directly since the last update
            // is what the collision probes start from.
            UpdateHurtbox();

            if (is_movable)
            {
                if (IsOnGround(world))
                {
                    Velocity.X *= GroundFactor;
                }
                ApplyForce(new Vector2(0, Gravity));
                if (Velocity.X * Velocity.X < XTreshold)
                {
                    Velocity.X = 0;
                }
                if (Velocity.Y * Velocity.Y < XTreshold)
                {
                    Velocity.Y = 0;
                }
                CheckCollisions(world);
            }

            if (!is_particle)
            {
                CheckForRoomChange();
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition, 0f, 1f);
        }

        public virtual void ApplyForce(Vector2 force)
        {
            Velocity += force;
        }

        /// <summary>
        /// Vertical movement is resolved and applied before horizontal, each against the solid
        /// objects of the loaded rooms and then the loaded ground. On a blocked axis the speed is
        /// reversed and scaled by the bounce factor before the move, so a factor of 0 stops there.
        /// </summary>
        public virtual void CheckCollisions(World world)
        {
            // Rounded away from zero, so 0.3 probes a full pixel and contact is found before any
            // overlap.
            Vector2 LocalVelocity = Velocity;
            if (LocalVelocity.Y > 0)
            {
                LocalVelocity.Y = (float)Math.Ceiling(LocalVelocity.Y);
            }
            if (LocalVelocity.X > 0)
            {
                LocalVelocity.X = (float)Math.Ceiling(LocalVelocity.X);
            }
            if (LocalVelocity.Y < 0)
            {
                LocalVelocity.Y = (float)Math.Floor(LocalVelocity.Y);
            }
            if (LocalVelocity.X < 0)
            {
                LocalVelocity.X = (float)Math.Floor(LocalVelocity.X);
            }

            groundcollision = SolidObjectCollision(world, new Vector2(0, LocalVelocity.Y)) || world.CheckCollision(Hurtbox, new Vector2(0, LocalVelocity.Y));
            if (groundcollision)
            {
                Velocity.Y = -GroundBounceFactor * Velocity.Y;
            }
            FeetPosition.Y += Velocity.Y;
            Hurtbox.Y = (int)Math.Floor(FeetPosition.Y - HurtboxSize.Y);
            Hurtbox.Height = (int)Math.Floor(HurtboxSize.Y);

            wallcollision = SolidObjectCollision(world, new Vector2(LocalVelocity.X, 0)) || world.CheckCollision(Hurtbox, new Vector2(LocalVelocity.X, 0));
            if (wallcollision)
            {
                Velocity.X = -WallBounceFactor * Velocity.X;
            }
            FeetPosition.X += Velocity.X;
            Hurtbox.X = (int)Math.Floor(FeetPosition.X - HurtboxSize.X / 2);
            Hurtbox.Width = (int)Math.Floor(HurtboxSize.X);
        }

        /// <summary>
        /// Whether the hurtbox moved by movement would overlap a solid object, other than this
        /// one, in the loaded rooms.
        /// </summary>
        bool SolidObjectCollision(World world, Vector2 movement)
        {
            foreach (Room room in world.Rooms)
            {
                foreach (PhysicalObject o in room.Stuff)
                {
                    if (o.is_solid && o != this && o.CheckCollision(Hurtbox, movement))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Whether rectangle, moved by movement, overlaps this object's hurtbox.
        /// </summary>
        public bool CheckCollision(Rectangle rectangle, Vector2 movement)
        {
            Rectangle test = rectangle;
            test.Offset(movement);
            return test.Intersects(Hurtbox);
        }

        /// <summary>
        /// True when the loaded ground or a solid object blocks the next gravity step, probed the
        /// way CheckCollisions probes it (rounded up, at least 1 pixel): an object at rest can
        /// stop up to that close above what holds it.
        /// </summary>
        public bool IsOnGround(World world)
        {
            return IsOnWorldGround(world) || SolidObjectCollision(world, GroundProbe());
        }

        /// <summary>
        /// Same as IsOnGround, but only the loaded ground counts, not solid objects.
        /// </summary>
        public bool IsOnWorldGround(World world)
        {
            return world.CheckCollision(Hurtbox, GroundProbe());
        }

        Vector2 GroundProbe()
        {
            return new Vector2(0, Math.Max(1f, (float)Math.Ceiling(Gravity)));
        }

        /// <summary>
        /// Hands the object to the neighbouring room once its feet pass the Exit or the Entrance,
        /// through the rooms' NewStuff and RemovedStuff. Past an Exit with no next room yet, it
        /// waits in StuffToAddNextRoom, which the next room takes in when it is attached.
        /// Returns whether the object left its room.
        /// </summary>
        public virtual bool CheckForRoomChange()
        {
            if (FeetPosition.X > ObjectRoom.Exit.X)
            {
                ObjectRoom.RemovedStuff.Add(this);
                if (ObjectRoom.NextRoom != null)
                {
                    ObjectRoom.NextRoom.NewStuff.Add(this);
                    ObjectRoom = ObjectRoom.NextRoom;
                }
                else
                {
                    ObjectRoom.StuffToAddNextRoom.Add(this);
                }
                return true;
            }
            if (FeetPosition.X < ObjectRoom.Entrance.X && ObjectRoom.PreviousRoom != null)
            {
                ObjectRoom.RemovedStuff.Add(this);
                ObjectRoom.PreviousRoom.NewStuff.Add(this);
                ObjectRoom = ObjectRoom.PreviousRoom;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the hurtbox from FeetPosition and HurtboxSize: centred on the feet and
        /// extending upward.
        /// </summary>
        public void UpdateHurtbox()
        {
            Hurtbox = new Rectangle((int)Math.Floor(FeetPosition.X - HurtboxSize.X / 2), (int)Math.Floor(FeetPosition.Y - HurtboxSize.Y), (int)Math.Floor(HurtboxSize.X), (int)Math.Floor(HurtboxSize.Y));
        }

        /// <summary>
        /// 1 when o is to the right of this object (or level with it), -1 when to the left.
        /// </summary>
        public int Direction(PhysicalObject o)
        {
            return o.FeetPosition.X < FeetPosition.X ? -1 : 1;
        }

        /// <summary>
        /// Throws Quantity debris from the hurtbox centre into the room's particles, each along
        /// Launch plus a random push of up to Spread sideways and upward.
        /// </summary>
        public void SpawnDebris(Sprite sprite, Vector2 Launch, int Quantity, float Gravity = 1.1f, int Spread = 13)
        {
            for (int i = 0; i < Quantity; i++)
            {
                Vector2 push = new Vector2(r.Next(-Spread, Spread + 1), r.Next(-Spread, 1));
                ObjectRoom.Particles.Add(new Debris(Hurtbox.Center.ToVector2(), ObjectRoom, sprite, Launch + push, Gravity));
            }
        }

        /// <summary>
        /// Drops Quantity juice particles the player can collect from the hurtbox centre, along
        /// Launch plus the jitter the player's own juice gets (-5..5 sideways, -10..-1 upward).
        /// They are queued in NewStuff, since this runs while the room iterates Stuff.
        /// </summary>
        public void SpawnJuice(float Quantity, Vector2 Launch)
        {
            for (int i = 0; i < Quantity; i++)
            {
                Vector2 jitter = new Vector2(r.Next(-5, 6), r.Next(-10, 0));
                ObjectRoom.NewStuff.Add(new JuiceParticle(Hurtbox.Center.ToVector2(), Launch + jitter, ObjectRoom, 1));
            }
        }

        /// <summary>
        /// Loads the shared sprites and sounds of the objects. Strip sizes follow how each sprite
        /// is used: a fuse or a one-shot animation must end (isOver), a trigger needs its frame.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            juice1A = new Sprite(Content.Load<Texture2D>("player/juice1A"));
            juice1B = new Sprite(Content.Load<Texture2D>("player/juice1B"));
            juice2A = new Sprite(Content.Load<Texture2D>("player/juice2A"));
            juice2B = new Sprite(Content.Load<Texture2D>("player/juice2B"));
            juice3A = new Sprite(Content.Load<Texture2D>("player/juice3A"));
            juice3B = new Sprite(Content.Load<Texture2D>("player/juice3B"));
            juiceBulletSprite = new Sprite(Content.Load<Texture2D>("player/4/juice_bullet"));
            shotgunBullet = new Sprite(Content.Load<Texture2D>("player/shotgun_bullet"));
            redcross = new Sprite(Content.Load<Texture2D>("player/redcross"));
            origami_sound = Content.Load<SoundEffect>("player/origami");

            // The same bullet as Ennemy's, cut from the enemies' sheet.
            bullet_sprite = new Sprite(Content.Load<Texture2D>("ennemies"), new Rectangle(390, 526, 14, 12));
            bomb = new Sprite(Content.Load<Texture2D>("ennemies/bomb"));
            // The fuse: the bomb goes off when this non-looping strip is over.
            bomb_explose = new Sprite(6, 48, 60, 150, Content.Load<Texture2D>("ennemies/bomb_explose"), 1, false);
            explosion_particle = new Sprite(Content.Load<Texture2D>("ennemies/explosion_particle"));
            BombPreExp = Content.Load<SoundEffect>("ennemies/bomb_fuse");
            BombExplosionSound = Content.Load<SoundEffect>("ennemies/bomb_explosion");
            explosion1 = Content.Load<SoundEffect>("ennemies/explosion");

            DispenserSprite = new Sprite(1, 130, 190, 100, Content.Load<Texture2D>("shopkeeper/dispenser"));
            DispenserAspiringSprite = new Sprite(2, 130, 190, 100, Content.Load<Texture2D>("shopkeeper/dispenser_aspiring"), 1, true);
            // Draw shows a 125 x 81 part of the filling textures.
            DispenserFilling = new Sprite(1, 125, 81, 100, Content.Load<Texture2D>("shopkeeper/dispenser_filling"));
            // The suction column, drawn upward from the ground under a dispenser or a drone.
            AspirationSprite = new Sprite(4, 100, 230, 80, Content.Load<Texture2D>("shopkeeper/aspiration"), 1, true);
            DefaultIcon = new Sprite(Content.Load<Texture2D>("shopkeeper/default_icon"));
            corrupt_dispenser = new Sprite(1, 130, 190, 100, Content.Load<Texture2D>("shopkeeper/corrupt_dispenser"));
            corrupted_dispenser_on = new Sprite(2, 130, 190, 100, Content.Load<Texture2D>("shopkeeper/corrupted_dispenser_on"), 1, true);
            corrupt_dispenser_back = new Sprite(Content.Load<Texture2D>("shopkeeper/corrupt_dispenser_back"));
            corrupt_dispenser_filling = new Sprite(1, 125, 81, 100, Content.Load<Texture2D>("shopkeeper/corrupt_dispenser_filling"));
            DispenserSound = Content.Load<SoundEffect>("shopkeeper/dispenser_give");
            CorruptedDispenserSound = Content.Load<SoundEffect>("shopkeeper/corrupted_dispenser_give");
            // Fox's vanishing puff, shown by a 25-update debris.
            smoke_animated = new Sprite(5, 120, 120, 80, Content.Load<Texture2D>("shopkeeper/smoke"), 1, false);
            boss_intro = Content.Load<SoundEffect>("shopkeeper/boss_intro");
            hitted_woman = Content.Load<SoundEffect>("shopkeeper/hitted_woman");
            attack_woman = Content.Load<SoundEffect>("shopkeeper/attack_woman");
            swordblock = Content.Load<SoundEffect>("shopkeeper/swordblock");

            saber = new Sprite(Content.Load<Texture2D>("weapons/saber"));
            shotgun = new Sprite(Content.Load<Texture2D>("weapons/shotgun"));
            saberStand = new Sprite(Content.Load<Texture2D>("weapons/saber_stand"));
            shotgunStand = new Sprite(Content.Load<Texture2D>("weapons/shotgun_stand"));
            saberStandEmpty = new Sprite(Content.Load<Texture2D>("weapons/saber_stand_empty"));
            shotgunStandEmpty = new Sprite(Content.Load<Texture2D>("weapons/shotgun_stand_empty"));
            catfood = new Sprite(Content.Load<Texture2D>("weapons/catfood"));
            calice = new Sprite(Content.Load<Texture2D>("weapons/calice"));
            box = new Sprite(Content.Load<Texture2D>("weapons/box"));
            // The player's glide plays it for 26 updates (about 440 ms) from a reset.
            origami = new Sprite(4, 120, 80, 110, Content.Load<Texture2D>("weapons/origami"), 1, false);
            SaberStandSound = Content.Load<SoundEffect>("weapons/saber_stand_sound");
            ShotgunStandSound = Content.Load<SoundEffect>("weapons/shotgun_stand_sound");

            statue1 = new Sprite(Content.Load<Texture2D>("textures/statue1"));
            statue2 = new Sprite(Content.Load<Texture2D>("textures/statue2"));
            statue3 = new Sprite(Content.Load<Texture2D>("textures/statue3"));
            statue4 = new Sprite(Content.Load<Texture2D>("textures/statue4"));
            statue5 = new Sprite(Content.Load<Texture2D>("textures/statue5"));
            statue6 = new Sprite(Content.Load<Texture2D>("textures/statue6"));
            statue7 = new Sprite(Content.Load<Texture2D>("textures/statue7"));
            statue8 = new Sprite(Content.Load<Texture2D>("textures/statue8"));
            spareStatue = new Sprite(Content.Load<Texture2D>("textures/spare_statue"));
            playerStatue = new Sprite(Content.Load<Texture2D>("textures/player_statue"));
            corruption_statue = new Sprite(Content.Load<Texture2D>("textures/corruption_statue"));
            uncorruption_statue = new Sprite(Content.Load<Texture2D>("textures/uncorruption_statue"));
            shoot_statue = new Sprite(Content.Load<Texture2D>("textures/shoot_statue"));

            egg1 = new Sprite(Content.Load<Texture2D>("textures/egg1"));
            egg2 = new Sprite(Content.Load<Texture2D>("textures/egg2"));
            egg3 = new Sprite(Content.Load<Texture2D>("textures/egg3"));
            egg4 = new Sprite(Content.Load<Texture2D>("textures/egg4"));
            egg5 = new Sprite(Content.Load<Texture2D>("textures/egg5"));
            egg6 = new Sprite(Content.Load<Texture2D>("textures/egg6"));
            egg7 = new Sprite(Content.Load<Texture2D>("textures/egg7"));
            egg8 = new Sprite(Content.Load<Texture2D>("textures/egg8"));
            coquille = new Sprite(Content.Load<Texture2D>("textures/coquille"));

            tube1 = new Sprite(Content.Load<Texture2D>("textures/tube1"));
            tube2 = new Sprite(Content.Load<Texture2D>("textures/tube2"));
            tube3 = new Sprite(Content.Load<Texture2D>("textures/tube3"));
            tube4 = new Sprite(Content.Load<Texture2D>("textures/tube4"));
            exploding_tube3 = new Sprite(Content.Load<Texture2D>("textures/exploding_tube3"));
            exploding_tube4 = new Sprite(Content.Load<Texture2D>("textures/exploding_tube4"));
            verre_debris = new Sprite(Content.Load<Texture2D>("textures/verre_debris"));
            BrokenGlass1 = Content.Load<SoundEffect>("broken_glass1");

            flower = new Sprite(Content.Load<Texture2D>("textures/flower"));
            // Bumps play once and hand back to the idle sprite when over.
            FleurBumpSprite = new Sprite(4, 120, 70, 60, Content.Load<Texture2D>("textures/flower_bump"), 1, false);
            potted_flower = new Sprite(Content.Load<Texture2D>("textures/potted_flower"));
            PottedFlowerBump = new Sprite(4, 130, 150, 60, Content.Load<Texture2D>("textures/potted_flower_bump"), 1, false);
            pollen = new Sprite(Content.Load<Texture2D>("textures/pollen"));
            explosive_flower = new Sprite(Content.Load<Texture2D>("textures/explosive_flower"));
            explosive_flower2 = new Sprite(Content.Load<Texture2D>("textures/explosive_flower2"));
            explosive_flower3 = new Sprite(Content.Load<Texture2D>("textures/explosive_flower3"));
            explosive_flower4 = new Sprite(Content.Load<Texture2D>("textures/explosive_flower4"));
            FlowerBump = Content.Load<SoundEffect>("flower_bump");

            JuiceBoxSprite = new Sprite(Content.Load<Texture2D>("textures/juicebox"));
            corrupted_caisse = new Sprite(Content.Load<Texture2D>("textures/corrupted_caisse"));
            caisse_vide = new Sprite(Content.Load<Texture2D>("textures/caisse_vide"));
            broken_caisse = new Sprite(Content.Load<Texture2D>("textures/broken_caisse"));

            bird_idle = new Sprite(2, 48, 36, 400, Content.Load<Texture2D>("textures/bird_idle"), 1, true);
            bird_fly = new Sprite(4, 56, 44, 80, Content.Load<Texture2D>("textures/bird_fly"), 1, true);
            bird_pinata = new Sprite(Content.Load<Texture2D>("textures/bird_pinata"));
            PinataSmashedSprite = new Sprite(4, 140, 90, 100, Content.Load<Texture2D>("textures/pinata_smashed"), 1, false);
            // Stacked every 200 units above the piñata.
            rope = new Sprite(1, 10, 200, 100, Content.Load<Texture2D>("textures/rope"));

            one_tag = new Sprite(Content.Load<Texture2D>("textures/one_tag"));
            two_tag = new Sprite(Content.Load<Texture2D>("textures/two_tag"));
            three_tag = new Sprite(Content.Load<Texture2D>("textures/three_tag"));
            tag_particle = new Sprite(Content.Load<Texture2D>("textures/tag_particle"));

            // The passing train: Car lifts it on frame 4 and removes it when the strip is over.
            train = new Sprite(8, 400, 220, 50, Content.Load<Texture2D>("train"), 1, false);
            train_particle = new Sprite(Content.Load<Texture2D>("train_particle"));
            // TrainStop counts its cycles on frame 3 of this loop.
            train_stop_on = new Sprite(4, 55, 246, 100, Content.Load<Texture2D>("train_stop_on"), 1, true);
            train_stop_off = new Sprite(Content.Load<Texture2D>("train_stop_off"));
            train_sound = Content.Load<SoundEffect>("train_sound");
            trainstop_sound = Content.Load<SoundEffect>("trainstop");

            icebloc = new Sprite(Content.Load<Texture2D>("textures/icebloc"));
            invertedJukebox1 = new Sprite(Content.Load<Texture2D>("textures/inverted_jukebox1"));
            invertedJukebox2 = new Sprite(Content.Load<Texture2D>("textures/inverted_jukebox2"));
            invertedJukebox3 = new Sprite(Content.Load<Texture2D>("textures/inverted_jukebox3"));
            bellblock = new Sprite(Content.Load<Texture2D>("textures/bellblock"));
            pink_box = new Sprite(Content.Load<Texture2D>("textures/pink_box"));
            fissure = new Sprite(Content.Load<Texture2D>("textures/fissure"));
            // Stacked every 300 units under the purgatory entrance.
            black = new Sprite(1, 300, 300, 100, Content.Load<Texture2D>("textures/black"));
            void_sprite = new Sprite(2, 220, 110, 200, Content.Load<Texture2D>("textures/void"), 1, true);
            corrupt_particle = new Sprite(Content.Load<Texture2D>("textures/corrupt_particle"));
            FlagSprite = new Sprite(4, 60, 90, 150, Content.Load<Texture2D>("textures/flag"), 1, true);
            HighScoreMachineSprite = new Sprite(2, 80, 210, 300, Content.Load<Texture2D>("textures/highscore_machine"), 1, true);
            gong = new Sprite(Content.Load<Texture2D>("textures/gong"));

            impact = Content.Load<SoundEffect>("impact");
            RespawnSound = Content.Load<SoundEffect>("respawn");
            victory_sound = Content.Load<SoundEffect>("victory");
            CorruptSound = Content.Load<SoundEffect>("corruption_bit");
        }

        #endregion Methods
    }
}
