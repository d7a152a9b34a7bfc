/*
 * Base class for enemies: each update it resolves contact with the player, runs the shared walk
 * and knocked states, picks and animates a sprite, then hands off to PhysicalObject for movement.
 * A player hit goes through OnHit, which sets knockback every update of contact. Damage, juice and
 * the hit sound happen only once per continuous contact, tracked by hit_last_update. OnHit also
 * updates the saber-hit tally, the first-innocent-hit record and the flank record. Die may spawn
 * juice and a corpse, updates kill and corruption totals, and may save a pacifist record. The
 * static sprite and sound templates must be filled by LoadContent before any enemy is constructed,
 * since the constructor reads explosion1.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace MaskUp.Shared
{
    /// <summary>
    /// Subclasses such as EnnemyGuy run their own AI in an overridden Update and then call this
    /// Update, and can override DecideSprite, OnDeath, Knock and PlayHittedSound.
    /// </summary>
    public class Ennemy : PhysicalObject
    {
        #region SPRITES
        /// <summary>
        /// Per-instance sprites set by each subclass; DecideSprite assigns whichever matches the
        /// current state, so a subclass must set every one its states can reach.
        /// </summary>
        internal Sprite idle;
        internal Sprite walk;
        internal Sprite hit_air;
        internal Sprite slide;
        internal Sprite ground;
        internal Sprite attack;
        internal Sprite shoot;
        internal Sprite reload;
        internal Sprite rise;
        internal Sprite top;
        internal Sprite fall;
        #endregion
        #region SOUNDS
        /// <summary>
        /// Shared sounds loaded once by LoadContent; each instance picks its own into hitted and
        /// explosion.
        /// </summary>
        internal static SoundEffect noticed1;
        internal static SoundEffect hitted1;
        internal static SoundEffect hitted2;
        internal static SoundEffect hitted_beast;
        internal static SoundEffect screech;
        internal static SoundEffect charge1;
        internal static SoundEffect explosion1;
        internal static SoundEffect bullet;
        internal static SoundEffect dog_hitted;
        internal static SoundEffect bark1;
        internal static SoundEffect bark2;
        internal static SoundEffect bark3;
        internal static SoundEffect bark_heavy;
        internal static SoundEffect dog_hitted_heavy;
        internal static SoundEffect robot_hitted;
        internal static SoundEffect noticed_robot;
        internal static SoundEffect hitted_beast_true;
        /// <summary>
        /// Played by PlayHittedSound on the first update of each hit; EnnemyGuy sets it to hitted1.
        /// </summary>
        internal SoundEffect hitted;
        /// <summary>
        /// Copied from explosion1 in the constructor and played by Die.
        /// </summary>
        internal SoundEffect explosion;
        #endregion
        #region VARIABLES
        /// <summary>
        /// Sign of the walking force; Update draws the sprite with this value negated.
        /// </summary>
        internal int direction;
        /// <summary>
        /// Compared against the squared horizontal speed in the walk state, not the speed itself:
        /// at 3.5 the base keeps pushing until |Velocity.X| passes about 1.87.
        /// </summary>
        internal float walk_speed;
        /// <summary>
        /// Scales the juice spawned on a hit (5 times) and on death (10 times); zero or less spawns
        /// none.
        /// </summary>
        internal float juice_quantity;
        internal float damage;
        /// <summary>
        /// Corruption given to the player on death, multiplied by Die's CorruptionFactor;
        /// subclasses pick one of the constants below.
        /// </summary>
        internal float life_value;

        /// <summary>
        /// Per-kind corruption amounts for life_value; the beast amount adds nothing.
        /// </summary>
        internal const float HUMAN_VALUE = 0.013f;
        internal const float ROBOT_VALUE = 0.0066f;
        internal const float BEAST_VALUE = 0f;


        /// <summary>
        /// Area that counts as a hit when the player's hitbox touches it; when left empty, the base
        /// Update sets it to the Hurtbox after movement.
        /// </summary>
        public Rectangle Hitbox;

        /// <summary>
        /// Placed by subclasses each update relative to FeetPosition and direction; the base class
        /// only declares them.
        /// </summary>
        public Rectangle ViewField;
        public Rectangle AttackRange;

        internal bool playernoticed;
        /// <summary>
        /// True from a hit until an update with no player contact; OnHit uses it so one sustained
        /// overlap plays one sound and deals damage once.
        /// </summary>
        internal bool hit_last_update;
        /// <summary>
        /// While false, every counted hit raises the world's InnocentHitCount in OnHit.
        /// </summary>
        internal bool player_touched;
        internal bool katana_knocked;//from human state, to know if the enemy was already knocked from a better attack. For mask reveal conditions
        #endregion

        #region ENUM
        /// <summary>
        /// The base Update only acts on walk and knocked; DecideSprite maps every value to a
        /// sprite.
        /// </summary>
        public enum EnemyState
        {
            idle,
            walk,
            knocked,
            attack,
            shoot,
            reload,
            jump,
        }

        #endregion

        /// <summary>
        /// Threshold on CurrentSprite.time that a knocked enemy lying still on the ground must pass
        /// before returning to idle.
        /// </summary>
        internal int getbackup_time = 2000;

        public EnemyState enemyState;
        /// <summary>
        /// EnnemyGuy stores the state here at the start of its Update, to detect what was active
        /// before this update's changes.
        /// </summary>
        public EnemyState previousEnemyState;


        /// <summary>
        /// Remaining hits; OnHit subtracts damage and clamps at zero, and a knocked enemy at zero
        /// dies once it settles or meets a wall.
        /// </summary>
        internal int life;

        #region SPRITE_DEFINITIONS
        /// <summary>
        /// Shared templates filled by LoadContent; EnnemyGuy builds its own Sprite objects from
        /// these instead of animating them directly.
        /// </summary>
        internal static Sprite idle1;
        internal static Sprite walk1;
        internal static Sprite hit_air1;
        internal static Sprite slide1;
        internal static Sprite ground1;
        internal static Sprite attack1;

        internal static Sprite idle4;
        internal static Sprite walk4;
        internal static Sprite knocked4;
        internal static Sprite ground4;
        internal static Sprite attack4;

        internal static Sprite idle5;
        internal static Sprite attack5;
        internal static Sprite knocked5;
        internal static Sprite ground5;
        internal static Sprite knocked_gold5;
        internal static Sprite idle_gold5;


        internal static Sprite idle2;
        internal static Sprite hit_air2;
        internal static Sprite ground2;
        internal static Sprite shoot2;
        internal static Sprite reload2;

        internal static Sprite gun_debris;
        internal static Sprite bullet_sprite;


        internal static Sprite bear_idle;
        internal static Sprite bear_knocked;
        internal static Sprite bear_ground;

        internal static Sprite fluff_debris;

        internal static Sprite dog_idle;
        internal static Sprite dog_knocked;
        internal static Sprite dog_rise;
        internal static Sprite dog_top;
        internal static Sprite dog_fall;
        internal static Sprite dog_run;
        internal static Sprite dog_ground;

        internal static Sprite Bdog_idle;
        internal static Sprite Bdog_knocked;
        internal static Sprite Bdog_rise;
        internal static Sprite Bdog_fall;
        internal static Sprite Bdog_ground;
        internal static Sprite Bdog_dead;

        internal static Sprite bombg_idle;
        internal static Sprite bombg_charge_throw;
        internal static Sprite bombg_throw;
        internal static Sprite knocked7;
        internal static Sprite ground7;
        internal static Sprite bombg_run;

        internal static Sprite beast_idle;
        internal static Sprite beast_run;
        internal static Sprite charge_jump8;
        internal static Sprite rise8;
        internal static Sprite top8;
        internal static Sprite fall8;
        internal static Sprite knocked8;
        internal static Sprite ground8;
        #endregion



        // METHODS
        #region METHODS

        public Ennemy(Room SpawnRoom, Vector2 HurtboxSize, Vector2 FeetPosition, int facing_direction, int life = 2, float damage = 35f, float JuiceQuantity = 1f) : base(SpawnRoom, HurtboxSize, FeetPosition, false)
        {
            this.life = life;
            direction = facing_direction;
            juice_quantity = JuiceQuantity;
            this.damage = damage;
            push_player = true;
            player_touched = false;
            katana_knocked = false;
            Hitbox = Rectangle.Empty;
            // explosion1 is static, so LoadContent must have run before construction or explosion
            // is null.
            explosion = explosion1;
        }
        /// <summary>
        /// Order matters: contact is resolved before the state machine, the sprite is chosen before
        /// base.Update moves the body, and the Hitbox fallback comes last.
        /// </summary>
        public override void Update(GameTime gameTime, World world, Player player)
        {
            #region DEAL_DAMAGE
            // The player's hitbox on this enemy's body or on this enemy's hitbox counts as a hit.
            if (player.Hitbox.Intersects(Hurtbox) || player.Hitbox.Intersects(Hitbox))
            {
                // Horizontal part points from the player to the enemy; the vertical part is zero
                // or upward. E.g. enemy centre (100,50), player centre (70,80) gives (30,-30),
                // normalized and scaled to about (10.6,-10.6); the player is bumped by (-3.5,3.5)
                // and the enemy receives (10.6,-15.6).
                Vector2 knockback = new Vector2(Hurtbox.Center.X - player.Hurtbox.Center.X, Math.Min(Hurtbox.Center.Y, player.Hurtbox.Center.Y) - player.Hurtbox.Center.Y);
                // Normalizing a zero vector would give NaN, so exactly overlapping centres knock
                // straight up.
                if (knockback == new Vector2(0f, 0f))
                {
                    knockback = new Vector2(0f, -1f);
                }
                knockback.Normalize();
                knockback *= 15f;
                // The player is exempt from the bump only for a clean human-form saber attack:
                // attacking, its hitbox on this body, and its own hurtbox clear of this enemy's
                // hitbox.
                if (!(player.has_saber == true && player.CurrentForm == Player.PlayerForm.human && player.Hitbox.Intersects(Hurtbox) && player.Hurtbox.Intersects(Hitbox) == false && player.CurrentState == Player.PlayerState.attack))
                {
                    player.Bump(-knockback / 3f);
                }
                // Turns the enemy so its drawn sprite direction, set to -direction below, equals
                // the player's sprite direction.
                direction = -1 * player.CurrentSprite.direction;
                // Extra upward lift for the enemy only; the player's bump was already taken from
                // the unlifted vector.
                knockback += new Vector2(0f, -5f);
                this.OnHit(world, player, knockback, 1);
            }
            else if (player.Hurtbox.Intersects(Hurtbox))
            {
                // Body contact without a hit: the enemy alone is pushed apart at speed 5,
                // replacing its velocity, and takes no damage.
                Vector2 knockback = new Vector2(Hurtbox.Center.X - player.Hurtbox.Center.X, Math.Min(Hurtbox.Center.Y, player.Hurtbox.Center.Y) - player.Hurtbox.Center.Y);
                if (knockback == new Vector2(0f, 0f))
                {
                    knockback = new Vector2(0f, -1f);
                }
                knockback.Normalize();
                knockback *= 5f;
                Velocity = new Vector2(0f, 0f);
                Velocity = knockback;
            }
            else
            {
                // Cleared only when there is neither a hit nor a body overlap, so the next contact
                // counts as a new hit.
                hit_last_update = false;
            }
            #endregion

            // State machine
            switch (enemyState)
            {
                case EnemyState.walk:
                    // A unit force each update until the squared horizontal speed reaches
                    // walk_speed.
                    if ((Velocity.X * Velocity.X) < walk_speed)
                    {
                        ApplyForce(new Vector2(direction, 0f));
                    }
                    break;
                case EnemyState.knocked:
                    if (life == 0)
                    {
                        // Parsed as wallcollision || (slow && on ground): at zero life a wall
                        // impact kills at once, otherwise the body must be on the ground with
                        // |Velocity.X| under 2.
                        if (wallcollision || (Velocity.X * Velocity.X) < 4f && this.IsOnGround(world))
                        {
                            Die(world, player);
                            break;
                        }
                    }
                    // Recovery needs the body grounded, |Velocity.X| under 1 and getbackup_time
                    // passed; clearing katana_knocked lets the next saber hit count again.
                    if (this.IsOnGround(world) && (Velocity.X * Velocity.X) < 1f && CurrentSprite.time > getbackup_time)
                    {
                        enemyState = EnemyState.idle;
                        katana_knocked = false;
                    }
                    break;
            }
            


            DecideSprite(world);
            CurrentSprite.direction = (-1 * direction);
            // Only a changed sprite restarts from its first frame; keeping the same sprite lets
            // its animation continue.
            if (CurrentSprite != PreviousSprite)
            {
                CurrentSprite.ResetAnimation();
            }
            CurrentSprite.UpdateFrame(gameTime);
            base.Update(gameTime, world, player);
            if (Hitbox == Rectangle.Empty)
            {
                Hitbox = Hurtbox;
            }
        }

        /// <summary>
        /// Every kill path ends here; callers can scale corruption with CorruptionFactor and skip
        /// the corpse with spawn_corpse.
        /// </summary>
        public virtual void Die(World world, Player player, float CorruptionFactor = 1f,  bool spawn_corpse = true)
        {
            if (juice_quantity > 0f)
            {
                SpawnJuice(10f * juice_quantity, new Vector2(0f, 0f));
            }
            SoundEffectPlayer.Play(explosion, 1f, 0f);
            OnDeath(world);
            // Pacifist record: KillCount is still zero here, so this is the world's first kill.
            // The room index is saved if it beats HighPacificScore and is past 4; e.g. a first
            // kill in room 9 with a stored 6 saves 9.
            if(world.KillCount == 0 && player.ObjectRoom.index > MaskGame.Save.Instance.HighPacificScore && player.ObjectRoom.index > 4)
            {
                MenuManager.HighPacificScoreThisRun = true;
                MaskGame.Save.Instance.HighPacificScore = player.ObjectRoom.index;
                MaskGame.Save.SaveGame();
                SoundEffectPlayer.Play(MenuManager.fail_sound, 1f, 0f);
                Game1.Service.SubmitScore(player.ObjectRoom.index, World.RunType.pacifist);
            }
            // Counted after the record check, so that check sees the count from before this kill.
            world.KillCount += 1;
            player.ChangeCorruption(life_value * CorruptionFactor);
            // Removal goes through the room's RemovedStuff list and the corpse through NewStuff;
            // the Corpse is built from this enemy.
            ObjectRoom.RemovedStuff.Add(this);
            if (spawn_corpse)
            {
                ObjectRoom.NewStuff.Add(new Corpse(this));
            }
        }

        /// <summary>
        /// The default knock kills outright; subclasses may override it.
        /// </summary>
        public virtual void Knock(Rectangle r, World world, Player player)
        {
            Die(world, player);
        }

        /// <summary>
        /// Called by the base Update before animating; the result is compared with PreviousSprite
        /// to decide on an animation reset.
        /// </summary>
        public virtual void DecideSprite(World world)
        {
            switch (enemyState)
            {
                case EnemyState.idle:
                    CurrentSprite = idle;
                    break;
                case EnemyState.walk:
                    CurrentSprite = walk;
                    break;
                case EnemyState.attack:
                    CurrentSprite = attack;
                    break;
                case EnemyState.knocked:
                    // A knocked enemy shows hit_air while airborne and ground once landed.
                    if (!this.IsOnGround(world))
                    {
                        CurrentSprite = hit_air;
                        break;
                    }
                    CurrentSprite = ground;
                    break;
                case EnemyState.shoot:
                    CurrentSprite = shoot;
                    break;
                case EnemyState.reload:
                    CurrentSprite = reload;
                    break;
                case EnemyState.jump:
                    // Chooses the jump sprite from vertical speed with a dead band of ±3:
                    // Velocity.Y -5 gives rise, 5 gives fall, 1 gives top.
                    if (Velocity.Y < -3f)
                    {
                        CurrentSprite = rise;
                        break;
                    }
                    if (Velocity.Y > 3f)
                    {
                        CurrentSprite = fall;
                        break;
                    }
                    CurrentSprite = top;
                    break;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition, 0f, 1f);
        }

        /// <summary>
        /// Hook called by Die before the kill count and corruption change; the base does nothing.
        /// </summary>
        public virtual void OnDeath(World world)
        {
        }

        /// <summary>
        /// Called from Update on every update of hit contact, with knockback that already includes
        /// the upward lift.
        /// </summary>
        public virtual void OnHit(World world, Player player, Vector2 Knockback, int damage = 1)
        {
            // Flank record, checked only while the player faces direction 1. The value stored is
            // room index plus 2 and is compared after subtracting 2; e.g. a stored 9 blocks rooms
            // up to 7, and room 8 stores 10. Any such hit ends flanking.
            if (player.PlayerDirection == 1)
            {
                if (player.flanking && player.ObjectRoom.index > MaskGame.Save.Instance.SaveVersion - 2f && player.ObjectRoom.index > 4)
                {
                    MenuManager.HighFlankScoreThisRun = true;
                    MaskGame.Save.Instance.SaveVersion = player.ObjectRoom.index + 2;
                    MaskGame.Save.SaveGame();
                    SoundEffectPlayer.Play(MenuManager.fail_sound, 1f, 0f);
                    Game1.Service.SubmitScore(player.ObjectRoom.index, World.RunType.flank);
                }
                player.flanking = false;
            }
            // Saber tally: at most one count per enemy per knock cycle, since katana_knocked
            // clears when it gets up, and only on the first update of a hit.
            if (!hit_last_update && player.has_saber && player.CurrentState == Player.PlayerState.attack && player.CurrentForm == Player.PlayerForm.human && !katana_knocked)
            {
                player.KatanaEnemiesHit += 1;
                katana_knocked = true;
                // Only the exact third counted hit spawns mask 44 at the enemy's centre, tossed up
                // and toward the player's facing.
                if (player.KatanaEnemiesHit == 3)
                {
                    SecretMask mask = new SecretMask(44, Hurtbox.Center.ToVector2(), ObjectRoom);
                    mask.ApplyForce(new Vector2((float)(player.PlayerDirection * 2), -8f));
                    ObjectRoom.NewStuff.Add(mask);
                }

            }
            if (!player_touched)
            {
                // Neutral record: saved on the world's first counted innocent hit if the room
                // index beats HighNeutralScore and is past 4.
                if (world.InnocentHitCount == 0 && player.ObjectRoom.index > MaskGame.Save.Instance.HighNeutralScore && player.ObjectRoom.index > 4)
                {
                    MenuManager.HighNeutralScoreThisRun = true;
                    MaskGame.Save.Instance.HighNeutralScore = player.ObjectRoom.index;
                    MaskGame.Save.SaveGame();
                    SoundEffectPlayer.Play(MenuManager.fail_sound, 1f, 0f);
                    Game1.Service.SubmitScore(player.ObjectRoom.index, World.RunType.neutral);
                }
                world.InnocentHitCount += 1;
            }
            if (!hit_last_update)
            {
                PlayHittedSound();
            }
            // State and velocity are overwritten on every update of contact; sound, juice and
            // damage come only on the first.
            enemyState = EnemyState.knocked;
            Velocity = Knockback;
            if (life > 0 && !hit_last_update)
            {
                if (juice_quantity > 0f)
                {
                    // Juice is thrown along twice the knockback.
                    SpawnJuice(5f * juice_quantity, 2f * Knockback);
                }
                life -= damage;
                // The clamp keeps life at exactly zero, so the knocked branch's life == 0 check
                // still triggers death when damage exceeds the remaining life.
                if (life < 0) { life = 0; }
                // A BigDog finished by a human-form saber attack drops mask 45, thrown almost
                // straight up.
                if (this is BigDog && life == 0 && player.CurrentForm == Player.PlayerForm.human && player.CurrentState == Player.PlayerState.attack && player.has_saber)
                {
                    SecretMask mask = new SecretMask(45, Hurtbox.Center.ToVector2(), ObjectRoom);
                    mask.ApplyForce(new Vector2(1f, -20f));
                    ObjectRoom.NewStuff.Add(mask);
                }
            }
            // Stays true until the base Update sees an update with no contact.
            hit_last_update = true;
        }
        public virtual void PlayHittedSound()
        {
            // dog_hitted plays at half volume; every other hit sound plays at full.
            SoundEffectPlayer.Play(hitted, (hitted == dog_hitted ? 0.5f : 1f), 0f);
        }

        /// <summary>
        /// Must run before any enemy is constructed. Animated templates load one texture each; the
        /// single-frame ones are cut from the shared ennemies texture by pixel rectangle.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            idle1 = new Sprite(4, 120, 129, 250, Content.Load<Texture2D>("ennemies/1_idle"), 1f, true, false, 1, 0, 0);
            walk1 = new Sprite(4, 120, 129, 100, Content.Load<Texture2D>("ennemies/1_walk"), 1f, true, false, 1, 0, 0);
            attack1 = new Sprite(5, 120, 129, 250, Content.Load<Texture2D>("ennemies/1_attack"), 1f, false, false, 1, 0, 0);
            idle2 = new Sprite(4, 120, 129, 250, Content.Load<Texture2D>("ennemies/2_idle"), 1f, true, false, 1, 0, 0);
            shoot2 = new Sprite(2, 120, 129, 65, Content.Load<Texture2D>("ennemies/2_shoot"), 1f, true, false, 1, 0, 0);
            reload2 = new Sprite(18, 120, 129, 125, Content.Load<Texture2D>("ennemies/2_reload"), 1f, true, false, 1, 0, 0);
            Bdog_idle = new Sprite(2, 152, 118, 400, Content.Load<Texture2D>("ennemies/6_idle"), 1f, true, false, 1, 0, 0);
            idle4 = new Sprite(4, 130, 137, 250, Content.Load<Texture2D>("ennemies/4_idle"), 1f, true, false, 1, 0, 0);
            walk4 = new Sprite(6, 230, 171, 200, Content.Load<Texture2D>("ennemies/4_walk"), 1f, true, false, 1, 0, 0);
            attack4 = new Sprite(3, 300, 171, 280, Content.Load<Texture2D>("ennemies/4_attack"), 1f, false, false, 1, 0, 0);
            idle5 = new Sprite(2, 74, 131, 120, Content.Load<Texture2D>("ennemies/5_idle"), 1f, true, false, 1, 0, 0);
            attack5 = new Sprite(2, 74, 131, 120, Content.Load<Texture2D>("ennemies/5_aspiring"), 1f, true, false, 1, 0, 0);
            idle_gold5 = new Sprite(2, 74, 131, 120, Content.Load<Texture2D>("ennemies/5_aspiring_gold"), 1f, true, false, 1, 0, 0);
            bombg_idle = new Sprite(2, 65, 124, 250, Content.Load<Texture2D>("ennemies/7_idle"), 1f, true, false, 1, 0, 0);
            bombg_charge_throw = new Sprite(2, 185, 139, 250, Content.Load<Texture2D>("ennemies/7_charge_throw"), 1f, false, false, 1, 0, 0);
            bombg_throw = new Sprite(2, 186, 139, 150, Content.Load<Texture2D>("ennemies/7_throw"), 1f, false, false, 1, 0, 0);
            bombg_run = new Sprite(3, 103, 139, 150, Content.Load<Texture2D>("ennemies/7_run"), 1f, true, false, 1, 0, 0);
            beast_idle = new Sprite(2, 99, 135, 450, Content.Load<Texture2D>("ennemies/8_idle"), 1f, true, false, 1, 0, 0);
            beast_run = new Sprite(2, 161, 137, 140, Content.Load<Texture2D>("ennemies/8_run"), 1f, true, false, 1, 0, 0);

            noticed1 = Content.Load<SoundEffect>("ennemies/noticed");
            hitted1 = Content.Load<SoundEffect>("ennemies/hitted");
            hitted2 = Content.Load<SoundEffect>("ennemies/hitted2");
            hitted_beast = Content.Load<SoundEffect>("ennemies/hitted_beast");
            screech = Content.Load<SoundEffect>("ennemies/screech");
            charge1 = Content.Load<SoundEffect>("ennemies/charge");
            bullet = Content.Load<SoundEffect>("ennemies/shoot");
            explosion1 = Content.Load<SoundEffect>("ennemies/explosion");
            bark1 = Content.Load<SoundEffect>("ennemies/bark1");
            bark2 = Content.Load<SoundEffect>("ennemies/bark2");
            bark3 = Content.Load<SoundEffect>("ennemies/bark3");
            bark_heavy = Content.Load<SoundEffect>("ennemies/bark_heavy");
            dog_hitted_heavy = Content.Load<SoundEffect>("ennemies/hitted_dog_heavy");
            robot_hitted = Content.Load<SoundEffect>("ennemies/hitted_robot");
            noticed_robot = Content.Load<SoundEffect>("ennemies/noticed_robot");
            dog_hitted = Content.Load<SoundEffect>("ennemies/hitted_dog");
            hitted_beast_true = Content.Load<SoundEffect>("ennemies/hitted_beast_true");
            Texture2D ennemiesSpritesheet = Content.Load<Texture2D>("ennemies");

            Bdog_dead = new Sprite(ennemiesSpritesheet, new Rectangle(1, 1, 224, 87));
            Bdog_knocked = new Sprite(ennemiesSpritesheet, new Rectangle(1, 90, 158, 191));
            bear_ground = new Sprite(ennemiesSpritesheet, new Rectangle(227, 1, 184, 70));
            rise8 = new Sprite(ennemiesSpritesheet, new Rectangle(161, 90, 89, 182));
            Bdog_rise = new Sprite(ennemiesSpritesheet, new Rectangle(1, 283, 164, 180));
            Bdog_ground = new Sprite(ennemiesSpritesheet, new Rectangle(167, 274, 176, 114));
            knocked4 = new Sprite(ennemiesSpritesheet, new Rectangle(413, 1, 176, 154));
            Bdog_fall = new Sprite(ennemiesSpritesheet, new Rectangle(345, 157, 176, 170));
            bear_knocked = new Sprite(ennemiesSpritesheet, new Rectangle(1, 465, 164, 168));
            top8 = new Sprite(ennemiesSpritesheet, new Rectangle(167, 390, 93, 165));
            ground7 = new Sprite(ennemiesSpritesheet, new Rectangle(252, 73, 159, 41));
            ground2 = new Sprite(ennemiesSpritesheet, new Rectangle(167, 557, 151, 52));
            ground1 = new Sprite(ennemiesSpritesheet, new Rectangle(345, 329, 151, 47));
            bear_idle = new Sprite(ennemiesSpritesheet, new Rectangle(262, 390, 126, 148));
            fall8 = new Sprite(ennemiesSpritesheet, new Rectangle(390, 378, 113, 146));
            knocked8 = new Sprite(ennemiesSpritesheet, new Rectangle(591, 1, 139, 130));
            knocked_gold5 = new Sprite(ennemiesSpritesheet, new Rectangle(591, 133, 137, 76));
            knocked5 = new Sprite(ennemiesSpritesheet, new Rectangle(320, 540, 137, 76));
            ground5 = new Sprite(ennemiesSpritesheet, new Rectangle(498, 329, 137, 47));
            hit_air2 = new Sprite(ennemiesSpritesheet, new Rectangle(505, 378, 120, 129));
            ground8 = new Sprite(ennemiesSpritesheet, new Rectangle(459, 526, 127, 101));
            ground4 = new Sprite(ennemiesSpritesheet, new Rectangle(523, 211, 126, 101));
            slide1 = new Sprite(ennemiesSpritesheet, new Rectangle(588, 509, 125, 51));
            dog_ground = new Sprite(ennemiesSpritesheet, new Rectangle(588, 562, 122, 44));
            dog_top = new Sprite(ennemiesSpritesheet, new Rectangle(1, 635, 120, 93));
            dog_fall = new Sprite(ennemiesSpritesheet, new Rectangle(123, 635, 118, 80));
            hit_air1 = new Sprite(ennemiesSpritesheet, new Rectangle(243, 618, 118, 109));
            dog_run = new Sprite(ennemiesSpritesheet, new Rectangle(588, 608, 116, 68));
            knocked7 = new Sprite(ennemiesSpritesheet, new Rectangle(627, 378, 99, 114));
            charge_jump8 = new Sprite(ennemiesSpritesheet, new Rectangle(1, 730, 103, 107));
            dog_rise = new Sprite(ennemiesSpritesheet, new Rectangle(106, 730, 102, 92));
            dog_knocked = new Sprite(ennemiesSpritesheet, new Rectangle(252, 116, 90, 100));
            dog_idle = new Sprite(ennemiesSpritesheet, new Rectangle(363, 618, 86, 74));
            gun_debris = new Sprite(ennemiesSpritesheet, new Rectangle(523, 157, 44, 46));
            fluff_debris = new Sprite(ennemiesSpritesheet, new Rectangle(344, 116, 33, 35));
            bullet_sprite = new Sprite(ennemiesSpritesheet, new Rectangle(390, 526, 14, 12));
        }
#endregion

        }
}
