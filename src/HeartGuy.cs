/*
 * Defines a melee enemy that spots the player inside a view box ahead of it, walks toward them and
 * charges into a lunging attack that also breaks Tube objects. Update runs a state machine over
 * idle, walk and attack, driven by playernoticed and the frames_since_change timer, and rebuilds
 * its view, attack and hit boxes from FeetPosition and direction every frame before the base
 * Ennemy update. Its death adds one to a world kill counter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class HeartGuy : Ennemy
    {
        public HeartGuy(Vector2 SpawnPosition, Room SpawnRoom, int direction = -1) : base(SpawnRoom, new Vector2(100, 110), SpawnPosition, direction, 3, 20 + 10, 1f)
        {
            getbackup_time = 40;
            base.walk_speed = 7;
            idle = new Sprite(Ennemy.idle4);
            walk = new Sprite(Ennemy.walk4);
            slide = new Sprite(Ennemy.ground4);
            ground = new Sprite(Ennemy.ground4);
            attack = new Sprite(Ennemy.attack4);
            hit_air = new Sprite(Ennemy.knocked4);
            hitted = Ennemy.hitted1;
            Gravity = 1.3f;
            life_value = HUMAN_VALUE;
            GroundFactor = 0.93f;
            WallBounceFactor = 1f;
            CurrentSprite = idle;
            enemyState = EnemyState.idle;
        }

        /// <summary>
        /// Frames since the last notice, loss of sight or idle turn; the walk-to-idle and
        /// turn-around delays compare against it.
        /// </summary>
        int frames_since_change = 0;
        public override void Update(GameTime gameTime, World world, Player player)
        {
            frames_since_change += 1;
            previousEnemyState = enemyState;
            // Cleared each frame so the enemy can hit only while the attack branch below rebuilds
            // it.
            Hitbox = new Rectangle();
            // The view box reaches 450 units ahead, from 225 above the feet to 35 below. If
            // Math.Sign gives 0 because the player shares its X, the else branches place the boxes
            // to the right.
            if (direction == -1)
            {
                ViewField = new Rectangle((int)FeetPosition.X + direction * 450, (int)FeetPosition.Y - 225, 450, 225 + 35);
            }
            else
            {
                ViewField = new Rectangle((int)FeetPosition.X, (int)FeetPosition.Y - 225, 450, 225 + 35);
            }
            if (direction == -1)
            {
                AttackRange = new Rectangle((int)FeetPosition.X + direction * 150, (int)FeetPosition.Y - 100, 150, 90);
            }
            else
            {
                AttackRange = new Rectangle((int)FeetPosition.X, (int)FeetPosition.Y - 100, 150, 90);
            }
            // Outside an attack the enemy turns toward a visible player and keeps facing them
            // while walking.
            if ((player.Hurtbox.Intersects(ViewField)) && (enemyState != EnemyState.attack))
            {
                direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
            }
            else if (enemyState == EnemyState.walk)
            {
                direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
            }

            if (((int)enemyState == (int)EnemyState.idle || enemyState == EnemyState.walk))
            {
                if ((player.Hurtbox.Intersects(ViewField)) && (!playernoticed))
                {
                    // The notice sound plays only when the enemy was idle, not when it was already
                    // walking.
                    if (enemyState != EnemyState.walk)
                        SoundEffectPlayer.Play(Ennemy.noticed1, 1f, 0);
                    playernoticed = true;
                    frames_since_change = 0;
                }

                if ((player.Hurtbox.Intersects(ViewField)))
                {
                    enemyState = EnemyState.walk;
                    direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
                }

                // Losing sight clears the notice and restarts the timer for the 60-frame walk
                // timeout.
                if (!(player.Hurtbox.Intersects(ViewField)) && (playernoticed))
                {
                    playernoticed = false;
                    frames_since_change = 0;
                }

                if (playernoticed)
                {
                    // A noticed player also lets any Tube inside the attack range start an attack.
                    foreach (Room roomobject in world.Rooms)
                    {
                        foreach (PhysicalObject PhysicalObject in roomobject.Stuff)
                        {
                            if (PhysicalObject is Tube && ((Tube)PhysicalObject).Hurtbox.Intersects(AttackRange))
                            {
                                enemyState = EnemyState.attack;
                            }
                        }
                    }
                    if ((player.Hurtbox.Intersects(AttackRange)))
                    {
                        // A small backward push as the attack winds up; the lunge comes later at
                        // the animation's event frame.
                        ApplyForce(new Vector2(-5 * direction, 0));
                        enemyState = EnemyState.attack;
                        SoundEffectPlayer.Play(Ennemy.charge1);
                    }
                }
            }


            // When the attack animation reaches event frame 1, the enemy lunges forward with a
            // force of 17 in its facing direction.
            if ((previousEnemyState == EnemyState.attack) && (CurrentSprite.frame_event == 1))
            {
                //noise
                SoundEffectPlayer.Play(Ennemy.hitted1);
                ApplyForce(new Vector2(direction * 17, 0));
            }

            if (enemyState == EnemyState.attack)
            {
                // The 120×100 hitbox is live only on attack frames after the first.
                if (CurrentSprite.frameIndex > 0 && CurrentSprite == attack)
                {
                    if (direction == -1)
                    {
                        Hitbox = new Rectangle((int)FeetPosition.X + direction * 120, (int)FeetPosition.Y - 100, 120, 100);
                    }
                    else
                    {
                        Hitbox = new Rectangle((int)FeetPosition.X, (int)FeetPosition.Y - 100, 120, 100);
                    }
                    foreach (Room roomobject in world.Rooms)
                    {
                        foreach (PhysicalObject PhysicalObject in roomobject.Stuff)
                        {
                            if (PhysicalObject is Tube)
                            {
                                Tube tube = (Tube)PhysicalObject;
                                if (tube.Hurtbox.Intersects(Hitbox))
                                {
                                    tube.Break(new Vector2(direction * 15, 5));
                                    // Each broken tube sets a small recoil opposite the facing
                                    // direction.
                                    Velocity.X = -2 * direction;
                                }
                            }
                        }
                    }
                }
                // The attack ends with the animation and returns to idle.
                if (CurrentSprite.isOver)
                {
                    enemyState = EnemyState.idle;
                }
            }

            // After losing the player, walking gives way to idle once more than 60 frames pass.
            if (enemyState == EnemyState.walk && !playernoticed && frames_since_change > 60)
            {
                enemyState = EnemyState.idle;
                frames_since_change = 0;
            }

            // An idle enemy with no target turns around every 150 frames.
            if (((int)enemyState == (int)EnemyState.idle))
            {
                if (!playernoticed && frames_since_change > 150)
                {
                    frames_since_change = 0;
                    direction = -direction;
                }
            }

            base.Update(gameTime, world, player);
        }
        public override void OnDeath(World world)
        {
            // Adds one to the kill counter at index 3.
            world.EnnemiesKilled[3] += 1;
        }
    }
}
