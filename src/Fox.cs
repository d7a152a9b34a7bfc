/*
 * Drives the shopkeeper fox, whose constructor type picks its role. Type 0 is a boss that blocks
 * the first hits, then teleports and runs a fight loop. Type 4 strums a guitar a few times, and
 * types 1 to 3 only animate. The boss's state is keyed on CurrentSprite: it falls from above the
 * player, lands grounded and hittable, rises to idle, is knocked back by hits that build a combo,
 * and teleports to fall again. BeginFight walls the room with tubes, while EndFight removes them,
 * discounts the room's dispensers and drops a secret mask. The sprites are static, so LoadContent
 * must run before any Fox is constructed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MaskUp.Shared;

public class Fox : PhysicalObject
{

    /// <summary>
    /// Static, so every Fox shares these sprites and their animation state, including frame_event
    /// and frameIndex.
    /// </summary>
    internal static Sprite fox_idle1;
    internal static Sprite fox_idle2;
    internal static Sprite fox_idle3;
    internal static Sprite fox_idle4;
    internal static Sprite fox_idle5;
    internal static Sprite fox_block;
    internal static Sprite fox_knocked;
    internal static Sprite fox_tp;
    internal static Sprite fox_fall;
    internal static Sprite fox_grounded;
    internal static Sprite fox_guitar;

    private static SoundEffect guitar;

    /// <summary>
    /// Compared against ShopKeeperState in Update: 0 runs the boss logic and 4 the singer; any
    /// other value only animates.
    /// </summary>
    public int state;
    /// <summary>
    /// Reset to true in each fight-phase Update after the block check. The tp state and the
    /// defeated grounded state set it false again, which disables blocking on the following frame's
    /// check.
    /// </summary>
    bool blockable = true;
    /// <summary>
    /// Facing. The current sprite is drawn with the opposite sign, and the mask crop is mirrored
    /// when this is 1.
    /// </summary>
    int direction = -1;

    int speed = 3;
    /// <summary>
    /// Incremented when a hit lands while idle, and reset to 0 only when an in-fight teleport
    /// repositions the fox. Above 2, a knocked landing teleports; at 3 the idle wait of speed * (15
    /// - 5 * combo) frames drops to zero. It starts at 3, so the first round after the intro
    /// behaves as if a full combo had been landed.
    /// </summary>
    int current_combo = 3;

    /// <summary>
    /// True while grounded with life left, or idle with a combo below 3. It is cleared on a hit, on
    /// teleport and in the knocked state.
    /// </summary>
    private bool hittable;

    private bool fight_began;

    /// <summary>
    /// Guitar strums left for the singer. While positive, the idle singer switches to the guitar
    /// sprite, and each strum frame event uses one up.
    /// </summary>
    public int guitar_sounds_left;

    /// <summary>
    /// Set at the intro teleport's smoke and cleared when the boss reappears. It keeps BeginFight
    /// from running twice, and Draw hides the fox meanwhile.
    /// </summary>
    private bool disapeared;

    /// <summary>
    /// Makes the attack shout play once per fall; cleared on landing.
    /// </summary>
    private bool shouted_this_fall;

    /// <summary>
    /// Counts the blocked intro contacts; the third contact starts the intro teleport.
    /// </summary>
    private int initial_hits;

    private int life;
    private int base_life;
    /// <summary>
    /// Gravity used while falling after a teleport. It rises at each life threshold, and landing
    /// sets gravity back to 1.4.
    /// </summary>
    private float CurrentFallAcceleration;

    /// <summary>
    /// Tubes made by BeginFight and removed by EndFight; null until BeginFight runs.
    /// </summary>
    List<Tube> battle_walls;

    DarkShop NativeRoom;
    /// <summary>
    /// Selects the harder variant: more life, faster falls, half the teleport range, a shorter
    /// grounded wait, exploding wall tubes, a mask overlay and a different mask drop.
    /// </summary>
    private bool true_fight;

    public Fox(Vector2 Position, DarkShop room, int type = 0,bool true_fight = false) : base(room, new Vector2(50, 150), Position, false)
    {
        state = type;
        is_boxable = false;
        Gravity = 1.4f;
        GroundFactor = 0.9f;
        NativeRoom = room;
        this.XTreshold = 0.01f;
        this.true_fight = true_fight;

        // The boss starts idle. The true fight starts with 25 life and fall gravity 1, the regular
        // fight with 15 life and 0.3.
        if (type == 0)
        {
            CurrentSprite = fox_idle2;
            if (true_fight)
            {
                CurrentFallAcceleration = 1f;
                base_life = 25;
            }
            else
            {
                CurrentFallAcceleration = 0.3f;
                base_life = 15;
            }
            life = base_life;
        }
        else
        {
            if (type == 1)
            {
                CurrentSprite = fox_idle1;
            }
            else
            {
                if (type == 2)
                {
                    CurrentSprite = fox_idle3;
                }
                else
                {
                    if (type == 3)
                    {
                        CurrentSprite = fox_idle4;
                    }
                    else
                    {
                        if (type == 4)
                        {
                            CurrentSprite = fox_idle5;
                            guitar_sounds_left = r.Next(3, 6);
                        }
                    }
                }
            }
        }
    }

    public override void Update(GameTime gameTime, World world, Player player)
    {
        if (state == (int)ShopKeeperState.Basic)
        {
            
            // Every shotgun bullet touching the fox, in any room, is removed even when the fox
            // cannot be hit. The last one found counts as this frame's contact.
            ShotgunBullet shotgunProjectile = null;

            foreach (Room room in world.Rooms)
            {
                foreach (PhysicalObject obj in room.Stuff)
                {
                    if (obj is ShotgunBullet)
                    {
                        if (obj.Hurtbox.Intersects(Hurtbox))
                        {
                            shotgunProjectile = (ShotgunBullet)obj;
                            shotgunProjectile.ObjectRoom.RemovedStuff.Add(shotgunProjectile);
                        }
                    }
                }
            }
            PhysicalObject objectCollision=null;
            // A touching shotgun bullet is the intro contact in place of the player's attack.
            if (shotgunProjectile !=null)
            {
                objectCollision = shotgunProjectile;
            }
            else
            {
                if (player.Hitbox.Intersects(Hurtbox))
                {
                    objectCollision = player;
                }
            }
        if(!fight_began)
        {
            if (CurrentSprite == fox_idle2)
            {
                if (objectCollision != null)
                {
                    // The first two contacts are blocked. The third plays the boss intro sound and
                    // starts the intro teleport.
                    if(initial_hits < 2)
                    {
                        Block(objectCollision);
                        initial_hits++;
                    }
                    else
                    {
                        CurrentSprite = fox_tp;
                        SoundEffectPlayer.Play(boss_intro,1,0);
                    }
                    
                }
            }
            else
            {
                if (CurrentSprite == fox_block)
                {
                    if (player.Hitbox.Intersects(Hurtbox))
                    {
                        player.Bump(new Vector2(Direction(player) * 2, -1));
                    }


                    // Holds the block pose for 25 frames, bumping the player away while they
                    // overlap.
                    if (SpriteFrames > 25)
                    {
                        CurrentSprite = fox_idle2;
                    }
                }
                else
                {
                    if (CurrentSprite == fox_tp)
                    {
                            blockable = false ;
                            // The frame event adds smoke and runs BeginFight once, guarded by
                            // disapeared, while the tp sprite keeps counting frames.
                            if (fox_tp.frame_event == 1&&!disapeared)
                            {
                                ObjectRoom.Particles.Add(new Debris(FeetPosition, ObjectRoom, smoke_animated, Vector2.Zero, 0, 25, false));
                                SoundEffectPlayer.Play(BombExplosionSound, 0.4f, 1);
                                disapeared = true;
                                BeginFight();
                            }
                            if (SpriteFrames > 180)
                            {
                                NativeRoom.boss_music = true;
                                fight_began = true;
                                disapeared = false;
                                // The range is 100 + 50 * speed: 250 at the starting speed of 3,
                                // or 125 in the true fight. If the player is inside the room, X is
                                // random within that range of the player, kept 100 pixels inside
                                // both ends; otherwise the fox uses the room's midpoint. Y is 500
                                // pixels above the entrance.
                                int range = 100 + 50 * speed;
                                if (true_fight)
                                {
                                    range=(int)(range*0.5f);
                                }
                                if (player.FeetPosition.X > NativeRoom.Entrance.X && player.FeetPosition.X < NativeRoom.Exit.X)
                                {
                                    FeetPosition = new Vector2(r.Next((int)Math.Max(NativeRoom.Entrance.X + 100, player.FeetPosition.X - range), (int)Math.Min(NativeRoom.Exit.X - 100, player.FeetPosition.X + range)), NativeRoom.Entrance.Y - 500);
                                }
                                else
                                {
                                    FeetPosition = new Vector2(NativeRoom.Entrance.X + (NativeRoom.Exit.X - NativeRoom.Entrance.X) * 0.5f, NativeRoom.Entrance.Y - 500);
                                }
                                // Refreshes the hurtbox right after the jump, so collisions on
                                // this frame use the new position.
                                UpdateHurtbox();
                                CurrentSprite = fox_fall;
                                Velocity = Vector2.Zero;
                                Gravity = CurrentFallAcceleration;
                            }

                        
                    }
                }
            }
        }
        else
        {
            // A defeated fox is switched to grounded, unless it is already teleporting, so the
            // grounded branch below runs the defeat sequence.
            if (life <= 0 && CurrentSprite != fox_grounded&&CurrentSprite!=fox_tp)
            {
                CurrentSprite = fox_grounded;
            }
            else
            {
                if (hittable)
                {
                    // When both touch, the player's attack takes priority over a bullet. The fox
                    // faces the attacker, bumps the player and is knocked up by 7 and 7 away from
                    // the attacker.
                    if ((player.Hitbox.Intersects(Hurtbox)) || shotgunProjectile != null)
                    {
                        if (player.Hitbox.Intersects(Hurtbox))
                        {
                            direction = Direction(player);
                            player.Bump(new Vector2((float)Direction(player), 0));
                            ApplyForce(new Vector2(-7 * Direction(player), -7));
                        }
                        else
                        {
                            if (shotgunProjectile != null)
                            {
                                direction = Direction(shotgunProjectile);
                                ApplyForce(new Vector2(-7 * Direction(shotgunProjectile), -7));
                            }
                        }

                        // Only hits taken while idle build the combo; hits while grounded do not.
                        if (CurrentSprite == fox_idle2)
                        {
                            current_combo++;
                        }

                        CurrentSprite = fox_knocked;
                        
                        SoundEffectPlayer.Play(hitted_woman, 1, (float)r.NextDouble()*0.2f);
                        life--;
                        // Integer division sets the thresholds: with base_life 15 they are life 10
                        // and 5, with 25 they are 16 and 8. Each one raises fall gravity and
                        // lowers speed, shortening the waits and the teleport range. Regular fall
                        // gravity goes 0.3, 0.6, 1.0; in the true fight it goes 1, 1.3, 1.7.
                        if(life == 2 * base_life/3)
                        {
                            CurrentFallAcceleration += 0.3f;
                            speed = 2;
                        }
                        if (life == 1 * base_life/3)
                        {
                            CurrentFallAcceleration += 0.4f;
                            speed = 1;
                        }
                        hittable = false;
                    }
                    else
                    {
                        // With no attack landing, touching a hittable fox hurts the player only
                        // while the fox stands on the ground with life left.
                        if (player.Hurtbox.Intersects(Hurtbox) && IsOnGround(world) && life>0)
                        {
                            player.Damage(this);
                        }
                    }
                }
                else
                {
                    // While the fox is not hittable, the player's attack is blocked if the fox is
                    // on the ground and blocking was not disabled on the previous frame.
                    if ((player.Hitbox.Intersects(Hurtbox)) && blockable && IsOnGround(world))
                    {
                        Block(player);
                    }
                }
            }
            blockable = true;
            // This second chain advances the state from the sprite, after the hit handling above
            // may already have switched it to knocked or grounded.
            if (CurrentSprite == fox_knocked)
            {
                hittable = false;
                Gravity = 1.4f;
                if (IsOnGround(world))
                {
                    // After a knock, landing teleports once the combo exceeds 2; otherwise the fox
                    // returns to idle.
                    if(current_combo> 2)
                    {
                        Tp();
                    }
                    else
                    {
                        CurrentSprite = fox_idle2;
                    }
                }
            }
            else
            {
                if (CurrentSprite == fox_idle2)
                {
                    if (current_combo < 3)
                    {
                        hittable = true;
                    }

                    // At speed 3 the idle wait is 45 frames with combo 0, 30 with 1, 15 with 2 and
                    // none with 3.
                    if (SpriteFrames > speed * (15 - 5 * current_combo) && IsOnGround(world))
                    {
                        Tp();
                    }

                }
                else
                {
                    if (CurrentSprite == fox_fall)
                    {
                        // The fox reappears exactly at Entrance.Y - 500, so the shout plays on the
                        // first frame it has dropped below that height.
                        if (FeetPosition.Y > ObjectRoom.Entrance.Y - 500 && !shouted_this_fall)
                        {
                            SoundEffectPlayer.Play(attack_woman, 1, (float)r.NextDouble()*0.2f);
                            shouted_this_fall = true;
                        }
                        if (IsOnGround(world))
                        {
                            Gravity = 1.4f;
                            shouted_this_fall = false;
                            CurrentSprite = fox_grounded;
                            Camera.Shake(new Vector2(0, 25));
                        }
                    }
                    else
                    {
                        if (CurrentSprite == fox_grounded)
                        {
                            // A defeated fox stops the boss music and lies unblockable and
                            // unhittable for 60 frames before its final teleport.
                            if (life <= 0)
                            {
                                blockable = false;
                                NativeRoom.boss_music=false;
                                hittable = false;
                                if(SpriteFrames > 60)
                                {
                                    Tp();
                                }
                            }
                            else
                            {
                                hittable = true;
                                // The grounded wait is 40 * speed frames: 120 at speed 3, or 60 in
                                // the true fight.
                                if (SpriteFrames > 40*speed*(true_fight ? 0.5f : 1))
                                {
                                    CurrentSprite = fox_idle2;
                                }
                            }
                        }
                        else
                        {
                            if (CurrentSprite == fox_block)
                            {
                                // The block lasts 8 * speed frames, 24 at speed 3.
                                if (SpriteFrames > 8 * speed)
                                {
                                    CurrentSprite = fox_idle2;
                                }

                            }
                            else
                            {
                                if (CurrentSprite == fox_tp)
                                {
                                    blockable = false;
                                    if (fox_tp.frame_event == 1)
                                    {
                                        ObjectRoom.Particles.Add(new Debris(FeetPosition, ObjectRoom, smoke_animated, Vector2.Zero, 0, 25, false));
                                        // At zero life the teleport's frame event ends the fight
                                        // and changes the player's corruption by 0.1 instead of
                                        // repositioning. EndFight also queues the fox for removal.
                                        if (life<=0)
                                        {
                                            EndFight();
                                            player.ChangeCorruption(0.1f);
                                        }
                                        else
                                        {
                                            // Resetting the combo here makes the next idle wait
                                            // its full length again.
                                            current_combo = 0;
                                            SoundEffectPlayer.Play(BombExplosionSound, 0.4f, 1);
                                            int range = 100 + 50 * speed;
                                            if (true_fight)
                                            {
                                                range = (int)(range * 0.5f);
                                            }
                                            if (player.FeetPosition.X > NativeRoom.Entrance.X && player.FeetPosition.X < NativeRoom.Exit.X)
                                            {
                                                FeetPosition = new Vector2(r.Next((int)Math.Max(NativeRoom.Entrance.X + 100, player.FeetPosition.X - range), (int)Math.Min(NativeRoom.Exit.X - 100, player.FeetPosition.X + range)), NativeRoom.Entrance.Y - 500);
                                            }
                                            else
                                            {
                                                FeetPosition = new Vector2(NativeRoom.Entrance.X + (NativeRoom.Exit.X - NativeRoom.Entrance.X) * 0.5f, NativeRoom.Entrance.Y - 500);
                                            }
                                            UpdateHurtbox();
                                            CurrentSprite = fox_fall;
                                            Velocity = Vector2.Zero;
                                            Gravity = CurrentFallAcceleration;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            }
        }

        }
        else
        {
            // While strums remain, the singer switches from idle to guitar. Each frame event plays
            // the guitar with a random pitch shift and uses one strum, and the singer returns to
            // idle once the count is spent and the animation reports isOver.
            if (state == (int)ShopKeeperState.Singer)
            {
                if (guitar_sounds_left > 0 && CurrentSprite == fox_idle5)
                {
                    CurrentSprite = fox_guitar;
                }
                if (CurrentSprite == fox_guitar && CurrentSprite.frame_event == 1)
                {
                    SoundEffectPlayer.Play(guitar, 1, 0.3f*(float)r.NextDouble());
                    guitar_sounds_left--;
                }
                if (CurrentSprite == fox_guitar && guitar_sounds_left == 0 && CurrentSprite.isOver)
                {
                    CurrentSprite = fox_idle5;
                }
            }
        }

        // The sprites are shared, so facing is set again on every Update of this fox.
        CurrentSprite.direction = -direction;
        // Restarts an animation when the sprite differs from PreviousSprite, so the state's
        // SpriteFrames timers and frame events begin fresh.
        if (CurrentSprite != PreviousSprite)
        {
            CurrentSprite.ResetAnimation();
        }

        CurrentSprite.UpdateFrame(gameTime);
        if (true_fight)
        {
            // The mask overlay's animation advances only here, and only in the true fight.
            Mask.fox2_mask.UpdateFrame(gameTime);
        }
        base.Update(gameTime, world, player);
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
        if (disapeared) return;
        base.Draw(spriteBatch);
        if (true_fight)
        {
            
            // crop is the mask's offset from the sprite's top-left, chosen per sprite. For idle,
            // the Y offset drops by one per frameIndex so the mask follows the body's bob. Sprites
            // not listed leave the offset at zero.
            Vector2 crop =Vector2.Zero;
            if (CurrentSprite == fox_idle2)
            {
                crop =  new Vector2(21, 2-CurrentSprite.frameIndex);
            }
            else
            {
                if (CurrentSprite == fox_knocked)
                {
                    crop =new Vector2(51, 0);
                }
                else
                {
                    if (CurrentSprite == fox_block)
                    {
                        crop =new Vector2(22, 2);
                    }
                    else
                    {
                        if (CurrentSprite == fox_fall)
                        {
                            crop = new Vector2(37, 43);
                        }
                        else
                        {
                            if (CurrentSprite == fox_grounded)
                            {
                                crop = new Vector2(51, 0);
                            }
                            else
                            {
                                if (CurrentSprite == fox_tp)
                                {
                                    if (CurrentSprite.frameIndex == 0)
                                    {
                                        crop = new Vector2(36, 14);
                                    }
                                    else
                                    {
                                        crop = new Vector2(36, 30);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Facing 1 mirrors the X offset across the frame: frameWidth minus the mask's
            // frameWidth minus crop.X.
            if (direction == 1) crop = new Vector2(CurrentSprite.frameWidth - Mask.fox2_mask.frameWidth-crop.X, crop.Y);
            Mask.fox2_mask.direction = direction;
            Mask.fox2_mask.TopLeftDraw(spriteBatch, FeetPosition - new Vector2(CurrentSprite.frameWidth * 0.5f, CurrentSprite.frameHeight) + crop, 1);
        }
    }

    /// <summary>
    /// Builds two columns of 20 tubes, at Entrance.X + 25 and, with i = 1, at Entrance.X + width +
    /// 25 - 50 = Exit.X - 25. Each column is stacked every 250 pixels upward from the entrance
    /// height. In the true fight the even rows, 10 per column, are ExplodingTubes.
    /// </summary>
    void BeginFight()
    {
        NativeRoom.TriggerFight();
        battle_walls = new List<Tube>();

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 20; j++)
            {
                if(j%2 == 0 && true_fight)
                {
                    battle_walls.Add(new ExplodingTube(ObjectRoom.Entrance + new Vector2(i * (ObjectRoom.Exit.X - ObjectRoom.Entrance.X) + 25 - i*50, -j * 250), ObjectRoom, 2));
                }
                else
                {
                    
                    battle_walls.Add(new Tube(ObjectRoom.Entrance + new Vector2(i * (ObjectRoom.Exit.X - ObjectRoom.Entrance.X) + 25 - i * 50, -j * 250), ObjectRoom, 2));
                }
            }
        }

        foreach(Tube tube in battle_walls)
        {
            ObjectRoom.NewStuff.Add(tube);
        }
    }

    /// <summary>
    /// Entering tp turns off hits. The fox_tp branch of Update does the smoke and the move at the
    /// sprite's frame event.
    /// </summary>
    void Tp()
    {
        CurrentSprite = fox_tp;
        hittable = false;
    }

    /// <summary>
    /// Plays the block sound and faces the object. A player is bumped 2 away and 1 up, and the fox
    /// slides 5 back from the object.
    /// </summary>
    void Block(PhysicalObject pobject)
    {
        SoundEffectPlayer.Play(swordblock);
        CurrentSprite = fox_block;
        direction = Direction(pobject);
        if(pobject is Player)
        {
            Player play = (Player)pobject;
            play.Bump(new Vector2(Direction(pobject) * 2, -1));
        }
        ApplyForce(new Vector2(-Direction(pobject) * 5, 0));
    }

    /// <summary>
    /// Only walls still in this room are queued for removal. Every CorruptedDispenser in the boss
    /// room is set to price 0.05. The room's EndFight runs, and a mask, 71 in the true fight and 51
    /// otherwise, is tossed from the fox's center with force (2, -10) before the fox removes
    /// itself.
    /// </summary>
    void EndFight()
    {
        foreach (Tube wall in battle_walls)
        {
            if(wall.ObjectRoom == ObjectRoom)
            {
                wall.ObjectRoom.RemovedStuff.Add(wall);
            }
        }
        SoundEffectPlayer.Play(DispenserSound, 1, 0.5f);
        foreach (PhysicalObject obj in NativeRoom.Stuff)
        {
            if(obj is CorruptedDispenser)
            {
                CorruptedDispenser disp = (CorruptedDispenser)obj;
                disp.Price = 0.05f;
            }
        }
        NativeRoom.EndFight();
        SecretMask mask;

        if (true_fight)
        {
            mask = new SecretMask(71, Hurtbox.Center.ToVector2(), this.ObjectRoom);
        }
        else
        {
            mask = new SecretMask(51, Hurtbox.Center.ToVector2(), this.ObjectRoom);
        }
        mask.ApplyForce(new Vector2(2, -10));
        ObjectRoom.NewStuff.Add(mask);
        ObjectRoom.RemovedStuff.Add(this);
    }

    /// <summary>
    /// The constructor assigns CurrentSprite from these fields, so this must run before any Fox is
    /// constructed.
    /// </summary>
    public static void LoadContent(ContentManager Content)
    {
        fox_idle1 = new Sprite(2, 78, 163, 550, Content.Load<Texture2D>("shopkeeper/fox_idle1"));
        fox_idle2 = new Sprite(3, 92, 179, 330, Content.Load<Texture2D>("shopkeeper/fox_idle2"));
        fox_idle3 = new Sprite(2, 78, 163, 550, Content.Load<Texture2D>("shopkeeper/fox_idle3"));
        fox_idle4 = new Sprite(4, 105, 163, 220, Content.Load<Texture2D>("shopkeeper/fox_idle4"));
        fox_idle5 = new Sprite(2, 159, 179, 550, Content.Load<Texture2D>("shopkeeper/fox_idle5"));
        fox_guitar = new Sprite(2, 159, 179, 200, Content.Load<Texture2D>("shopkeeper/fox_guitar"));
        fox_tp = new Sprite(2, 122, 202, 170, Content.Load<Texture2D>("shopkeeper/fox_tp"));
        fox_knocked = new Sprite(2, 168, 160, 40, Content.Load<Texture2D>("shopkeeper/fox_knocked"), 1 , false);
        fox_block = new Sprite(Content.Load<Texture2D>("shopkeeper/fox_block"));
        fox_fall = new Sprite(Content.Load<Texture2D>("shopkeeper/fox_fall"));
        fox_grounded = new Sprite(Content.Load<Texture2D>("shopkeeper/fox_grounded"));

        guitar = Content.Load<SoundEffect>("shopkeeper/guitar");
    }
}

/// <summary>
/// Fox types: 0 runs the boss logic, 4 is the singer.
/// </summary>
public enum ShopKeeperState
{
    Basic = 0,
    Singer = 4
}
