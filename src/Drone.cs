/*
 * Runs a flying enemy that patrols at a set height above whatever lies below it, sucks up loose
 * juice particles, lifts juice boxes and drains the player standing beneath it. Each Update
 * rebuilds a vertical FlyingRange column under the hurtbox and a wider ViewField, measures the gap
 * to the nearest ground or solid object, and sets upward speed from that gap. The enemy state set
 * during Update picks the sprite in DecideSprite and the overlay in Draw. After absorbing more
 * than 120 particles it turns gold, stops seeing the player and drops a SecretMask on death.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Drone : Ennemy
    {
        Rectangle FlyingRange;
        Sprite aspiration;
        int AspirationCD;
        int DistanceBelowFeet;
        int FloatDistance;
        int AspiredJuice;
        bool player_noticed;
        bool gold;

        /// <summary>
        /// FloatDistance is the hover height aimed for above the ground. For example, the default
        /// of 230 makes FlyingRange 300 pixels tall.
        /// </summary>
        public Drone(Vector2 Spawn, Room SpawnRoom, int FloatDistance = 230) : base(SpawnRoom, new Vector2(70, 70), Spawn, -1, 1, 15f, 1)
        {
            World.drones_created++;
            this.FloatDistance = FloatDistance;
            this.direction = -1;
            this.Velocity = Vector2.Zero;
            idle = new Sprite(idle5);
            attack = new Sprite(attack5);
            hit_air = new Sprite(knocked5);
            ground = new Sprite(ground5);
            Gravity = 0.4f;
            CurrentSprite = attack;
            hitted = robot_hitted;
            GroundFactor = 0.95f;
            WallBounceFactor = 1f;
            enemyState = EnemyState.idle;
            aspiration = new Sprite(AspirationSprite);
            XTreshold = 0.001f;
            AspiredJuice = 0;
            life_value = ROBOT_VALUE;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // The Hitbox is cleared every frame, so the player is hurt only through the aspiration
            // branch below.
            Hitbox = Rectangle.Empty;
            WallBounceFactor = 1f;
            //Set ennemy view rectangle
            FlyingRange = Hurtbox;
            FlyingRange.Height = 70 + FloatDistance;
            ViewField = FlyingRange;
            // ViewField is 400 wide and reaches 70 pixels behind the back edge of the hurtbox.
            // Facing right, it runs from X-70 to X+330. Facing left, it is mirrored to end 70 past
            // the right edge.
            if (direction == 1)
            {
                ViewField.X += -direction * 70;
            }
            else
            {
                ViewField.X -= -direction * (330 - (Hurtbox.Width));
            }
            ViewField.Width = 400;
            //Set them color (from juice sucked up)
            if (gold)
            { //Gold drones no longer look for the player
                // Gold drones ignore the player. The switch to gold happens after ViewField is
                // built, so the empty field only takes effect from the next frame.
                ViewField = Rectangle.Empty;
            }
            else if (AspiredJuice > 120)
            { //gold Drone
                // This triggers on the 121st absorbed particle. FloatDistance is capped at 120, so
                // a gold drone flies lower.
                gold = true;
                idle = new Sprite(idle_gold5);
                attack = new Sprite(idle_gold5);
                hit_air = new Sprite(knocked_gold5);
                if (FloatDistance > 120)
                    FloatDistance = 120;
            }
            // Flight logic runs only while idle or attacking. Any other state, such as knocked,
            // falls with Gravity 1.4.
            if (enemyState == EnemyState.idle || enemyState == EnemyState.attack)
            {
                Gravity = 0.5f;
                //Set New Velocity :
                //Move smoothly
                if ((enemyState == EnemyState.idle && direction * Math.Sign(Velocity.X) != 1)
                    || (enemyState == EnemyState.attack && direction * Math.Sign(Velocity.X) != 1)
                    || Math.Abs(Velocity.X) < Math.Abs(direction * (enemyState == EnemyState.idle ? 1 : 2)) - 0.05)
                {
                    ApplyForce(new Vector2(0.5f * direction, 0));
                }
                else if (Math.Abs(Velocity.X) > Math.Abs(direction * (enemyState == EnemyState.idle ? 1 : 2)))
                {
                    Velocity.X *= 0.95f;
                }
                if (enemyState == EnemyState.attack)
                {
                    // Attack is dropped here and set again below only if a juice particle, a juice
                    // box or the player triggers it this frame. The state therefore shows only
                    // current activity.
                    enemyState = EnemyState.idle;
                }
                //set y Velocity with math.log
                //Measure distance above ground
                DistanceBelowFeet = 999;
                // The hurtbox is stepped down one pixel at a time until it meets level geometry,
                // so the gap is measured in pixels. 999 means nothing lies within the column.
                if (world.CheckCollision(FlyingRange, Vector2.Zero))
                {
                    DistanceBelowFeet = 0;
                    while (!world.CheckCollision(this.Hurtbox, DistanceBelowFeet * new Vector2(0, 1)))
                    {
                        DistanceBelowFeet++;
                    }
                }
                //Interact with objects even if we don't currently track the player
                foreach (var room in world.Rooms)
                {
                    foreach (var o in room.Stuff)
                    {
                        switch (o)
                        {
                            case JuiceParticle juice:
                                if (!juice.Loss && FlyingRange.Intersects(o.Hurtbox))
                                {
                                    enemyState = EnemyState.attack;
                                    o.Velocity /= 3;
                                    juice.Aspired = true;
                                    // The particle is pulled toward a point 450 pixels above the
                                    // drone's feet, plus a unit sideways push toward the drone.
                                    o.ApplyForce(6 * Vector2.Normalize(FeetPosition - new Vector2(0, 450) - o.FeetPosition) + new Vector2(-1 * Math.Sign(juice.FeetPosition.X - FeetPosition.X), 0));
                                    if (Hurtbox.Contains(o.Hurtbox.Center.ToVector2()))
                                    {
                                        // Removal is queued in RemovedStuff instead of changing
                                        // room.Stuff while it is being looped over.
                                        o.ObjectRoom.RemovedStuff.Add(o);
                                        SoundEffectPlayer.Play(Player.getbit, 1f, 0.5f);
                                        AspiredJuice++;
                                    }
                                }
                                break;
                            case Drone drone when drone != this && o.Hurtbox.Intersects(Hurtbox):
                                //push other drone a little
                                if (o.Hurtbox.Center != Hurtbox.Center)
                                {
                                    o.ApplyForce(2.2f * Vector2.Normalize(o.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2()));
                                }
                                break;
                            case JuiceBox belt:
                                if (FlyingRange.Contains(o.Hurtbox.Center.ToVector2()) && belt.Quantity > 0)
                                {//if above belt, 
                                    //attack
                                    enemyState = EnemyState.attack;
                                    //slow down
                                    Velocity.X *= 0.2f;
                                    //if belt is well below and not rising, lift it
                                    if (o.Velocity.Y > -1 && o.FeetPosition.Y - this.FeetPosition.Y > 100)
                                    {
                                        o.ApplyForce(new Vector2(0, -2));
                                    }
                                }
                                break;
                            default:
                                if (o.is_solid && o.Hurtbox.Intersects(FlyingRange))
                                {
                                    int CurrentDistance = 0;
                                    // The object overlaps FlyingRange, which shares the hurtbox's
                                    // columns, so the hurtbox moved down meets it within the range.
                                    while (!o.CheckCollision(this.Hurtbox, CurrentDistance * new Vector2(0, 1)))
                                    {
                                        CurrentDistance++;
                                    }
                                    // Solid objects count as 30% nearer than they are, for example
                                    // 100 pixels becomes 70. This raises the lift they cause.
                                    if (CurrentDistance * 0.7f < DistanceBelowFeet)
                                        DistanceBelowFeet = (int)(CurrentDistance * 0.7f);
                                }
                                break;
                        }
                    }
                }
                if (DistanceBelowFeet != 999)
                {
                    // The upward speed grows with how far the drone sits below its hover height.
                    // With FloatDistance 230 and a gap of 30, it is -0.5·ln(200) ≈ -2.65. At or
                    // above hover height it floors at -0.5·ln(3) ≈ -0.55, so this value is never
                    // downward. When nothing lies below, Velocity.Y is left to the base update.
                    Velocity.Y = (float)-(0.5f * Math.Log(Math.Max(3, FloatDistance - DistanceBelowFeet)));
                }

                if (ViewField.Contains(player.Hurtbox.Center.ToVector2()))
                {//If player in my view rectangle, 
                    //follow it
                    if (!player_noticed)
                        SoundEffectPlayer.Play(noticed_robot);
                    player_noticed = true;
                    WallBounceFactor = 0;
                    enemyState = EnemyState.attack;
                    if (FlyingRange.Contains(player.Hurtbox.Center.ToVector2()))
                    {
                        //Attacks : 
                        if (AspirationCD > 0)
                            AspirationCD -= 1;
                        //slow down movements
                        Velocity.X *= 0.4f;
                        // The first drain happens as soon as the player enters the column, because
                        // the cooldown was zeroed while the player was outside it. After that a
                        // drain comes every 5 frames: the cooldown goes 5, 4, 3, 2, 1, 0.
                        if (AspirationCD == 0)
                        {//inflict damage, 
                            //and pull a juice particle out of the player
                            if (!player.death)
                                ObjectRoom.NewStuff.Add(new JuiceParticle(player.Hurtbox.Center.ToVector2(), this));
                            // Juice is drained even from a dead player, but no particle is spawned
                            // then.
                            player.LoseJuicePublic(1);
                            AspirationCD = 5;
                        }
                    }
                    else
                    {
                        direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
                        // The cooldown is reset so that the next entry into the column drains at
                        // once.
                        AspirationCD = 0;
                    }
                }
                else
                {
                    // Clearing this lets the notice sound play again the next time the player is
                    // seen.
                    player_noticed = false;
                    //if wall in front of it, 
                    //turn its direction
                    if (world.CheckCollision(Hurtbox, new Vector2(direction * 10, 0)))
                    {
                        direction *= -1;
                    }

                }
            }
            else
            {
                Gravity = 1.4f;
            }
            CurrentSprite.UpdateFrame(gameTime);
            aspiration.UpdateFrame(gameTime);
            // The base update runs last so it sees the velocity and state set above.
            base.Update(gameTime, world, player);
        }
        public override void OnDeath(World world)
        {
            // Gold drones give back 55% of the absorbed juice, others 45%. For example, 121
            // particles gives 66.55.
            if (gold)
                SpawnJuice(0.55f * AspiredJuice, new Vector2(0, 0));
            else
                SpawnJuice(0.45f * AspiredJuice, new Vector2(0, 0));
            if (gold)
            {//That's a wallrun item
                var mask = new SecretMask(56, FeetPosition, ObjectRoom);
                // The mask is thrown upward at speed 8 with a random horizontal speed from -7 to
                // 7.
                mask.Velocity = new Vector2(r.Next(-7, 8), -8);
                ObjectRoom.NewStuff.Add(mask);
            }
            world.EnnemiesKilled[4] += 1;
        }
        public override void DecideSprite(World world)
        {
            switch (enemyState)
            {
                default:
                    break;
                case EnemyState.idle:
                    CurrentSprite = idle;
                    break;
                case EnemyState.attack:
                    CurrentSprite = attack;
                    break;
                case EnemyState.knocked:
                    // A knocked drone shows hit_air while airborne and ground once landed. States
                    // without a case keep their current sprite.
                    if (!IsOnGround(world))
                    {
                        CurrentSprite = hit_air;
                    }
                    else
                        CurrentSprite = ground;
                    break;
            }


        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Flying states are drawn 25 pixels below the feet. The aspiration overlay is anchored
            // at the bottom of the FlyingRange computed in the last Update.
            if (enemyState == EnemyState.idle || enemyState == EnemyState.attack)
                CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(0, 25), 0);
            else
                base.Draw(spriteBatch);
            if (enemyState == EnemyState.attack)
                aspiration.DrawFromFeet(spriteBatch, new Vector2(FeetPosition.X, FlyingRange.Bottom), 0);
        }
    }
}
