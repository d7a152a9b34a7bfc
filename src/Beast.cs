/*
 * Drives a ground enemy through an idle, walk and jump state machine, then hands the resulting
 * velocities to the Ennemy base update. Idle waits until the player enters a view rectangle, then
 * screeches and starts walking toward them. Walking re-aims at intervals, hops when it hits a wall
 * (every third hop is higher), and jumps over or away from a player who closes in while facing it
 * or rolling. The jump state returns to idle on landing. Three countdown fields throttle
 * re-aiming, jumping and the screech sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    class Beast : Ennemy
    {
        Sprite charge_jump;

        int jump_count;
        int direction_change_cd;
        /// <summary>
        /// Set to 4 by Jump and lowered once at the top of each Update, so the next jump can happen
        /// at the earliest four frames later.
        /// </summary>
        int jump_cd;
        int screech_cd;

        public Beast(Vector2 Spawn, Room SpawnRoom) : base (SpawnRoom,new Vector2(64,100),Spawn,1,2,40,0)
        {

            idle = new Sprite(beast_idle);
            walk = new Sprite(beast_run);
            hit_air = new Sprite(knocked8);
            ground = new Sprite(ground8);
            charge_jump = new Sprite(charge_jump8);
            rise = new Sprite(rise8);
            top = new Sprite(top8);
            fall = new Sprite(fall8);

            CurrentSprite = idle;
            GroundFactor = 0.8f;
            Gravity = 0.8f;
            walk_speed = 15;
            jump_count = 0;
            direction_change_cd = 0;
            screech_cd = 0;

            hitted = hitted_beast_true;
            explosion = hitted_beast;
            getbackup_time = 700;
            life_value = 0;
            jump_cd = 0;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Reset to the bouncing value every frame; the jump and wall-hop paths below set it to
            // zero for that frame only.
            WallBounceFactor = 0.65f;

            Hitbox = Hurtbox;
            // An 800 by 600 box centred horizontally on the feet, reaching 300 px above and 300 px
            // below them.
            ViewField = new Rectangle((int)FeetPosition.X - 400, (int)FeetPosition.Y - 300, 800, 600);
            if (jump_cd > 0)
            {
                jump_cd--;
            }
            if (screech_cd > 0)
            {
                screech_cd --;
            }


            switch (enemyState)
            {
                case EnemyState.idle:
                    if (player.Hurtbox.Intersects(ViewField))
                    {
                        if (screech_cd == 0)
                        {
                            SoundEffectPlayer.Play(screech,1f,0f);
                            // Once the screech plays, it cannot replay for 55 frames, even if the
                            // player leaves and re-enters view.
                            screech_cd = 55;
                        }
                        direction = Direction(player);
                        enemyState = EnemyState.walk;
                    }
                    break;
                case EnemyState.jump:
                    WallBounceFactor = 0;
                    if (IsOnGround(world))
                    {
                        enemyState = EnemyState.idle;
                    } else
                    {
                        // While airborne with no horizontal speed, the beast is nudged along its
                        // current direction each frame.
                        if (Velocity.X == 0)
                        {
                            ApplyForce(new Vector2(direction,0));
                        }
                    }
                    break;
                case EnemyState.walk:
                    // Re-aims when the counter reaches 0, then waits 20 frames, so direction is
                    // refreshed once every 21 walking frames.
                    if (direction_change_cd == 0)
                    {
                        direction = Direction(player);
                        direction_change_cd = 20;
                    } else
                    direction_change_cd -= 1;
                    if (wallcollision)
                    {
                        WallBounceFactor = 0;
                        // Hop height cycles with jump_count. Counts 0 and 1 give a -15 hop and
                        // increment it; count 2 gives a -20 hop and resets it, so every third wall
                        // contact is the tall one. The count advances even when Jump refuses
                        // because the beast is airborne or cooling down.
                        if (jump_count > 1)
                        {
                            Jump(world, new Vector2(0, -20));
                            jump_count = 0;
                        }
                        else
                        {
                            Jump(world, new Vector2(0, -15));
                            jump_count++;
                        }
                        // Cleared whether or not the hop fired, so the beast stops pushing into
                        // the wall.
                        Velocity.X = 0;
                    }
                    else if ((player.Hitbox != Rectangle.Empty && Math.Sign(player.Velocity.X) == -Direction(player) && Math.Abs(player.FeetPosition.X - FeetPosition.X) < 400 && Math.Abs(player.FeetPosition.Y - FeetPosition.Y) < 120))
                    {
                        // Reached only when the player has a non-empty hitbox, is moving toward
                        // the beast, and is within 400 px horizontally and 120 px vertically. The
                        // player must also be facing it or rolling.
                        if (player.PlayerDirection == -Direction(player) || player.CurrentState == Player.PlayerState.roll)
                        {                            
                            // Within 200 px, the hop also gets a horizontal speed of 4 opposite to
                            // Direction(player). Farther out, it is a straight -17 hop.
                            if (Math.Abs(player.FeetPosition.X - FeetPosition.X) < 200)
                            {
                                Jump(world, new Vector2(-4 * Direction(player), -15));
                            } else
                            {
                                Jump(world, new Vector2(0, -17));
                            }
                        }
                    }
                    break;
            }

            // Runs after the state logic, so the velocities and WallBounceFactor set above are the
            // ones passed on this frame.
            base.Update(gameTime, world, player);
        }

        private void Jump(World world, Vector2 jump_direction)
        {
            
            // Requests made while airborne or during jump_cd are dropped silently, and the caller
            // is not told whether the jump happened.
            if (IsOnGround(world) && jump_cd == 0)
            {
                jump_cd = 4;
                WallBounceFactor = 0;
                enemyState = EnemyState.jump;
                Velocity.X = jump_direction.X;
                Velocity.Y = jump_direction.Y;
            }
        }
    }
}
