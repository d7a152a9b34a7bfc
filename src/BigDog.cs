/*
 * A heavy dog enemy that waits in place and then leaps at the player. While idle it counts down
 * JumpCD and checks whether the player's Hurtbox overlaps its view field. After the first sighting
 * it stays aggroed and jumps every time the cooldown reaches zero. Landing shakes the camera and
 * returns it to idle, so JumpCD only counts down between jumps. On death it drops its own corpse
 * and adds to the world's kill tally.
 */
using System;

using Microsoft.Xna.Framework;

namespace MaskUp.Shared
{
    public class BigDog : Ennemy
    {
        /// <summary>
        /// Latches to true on the first sighting and is never cleared here, so the dog keeps
        /// jumping even after the player leaves the view field.
        /// </summary>
        private bool PlayerAggroed;
        /// <summary>
        /// JumpCD counts down only in the idle state, so the dog waits 25 idle frames after each
        /// landing before it jumps again.
        /// </summary>
        private int JumpCD;

        public BigDog(Vector2 Spawn, Room ObjectRoom) : base(ObjectRoom, new Vector2(90, 110), Spawn, -1, life: 6, 20, 1)
        {
            idle = new Sprite(Bdog_idle);
            rise = new Sprite(Bdog_rise);
            top = new Sprite(Bdog_fall);
            fall = top;
            hit_air = new Sprite(Bdog_knocked);
            ground = new Sprite(Bdog_ground);
            walk = ground;
            hitted = dog_hitted_heavy;
            Gravity = 1.1f;
            XTreshold = 0.01f;
            GroundFactor = 0.8f;
            getbackup_time = 200;

            PlayerAggroed = false;
            JumpCD = 25;
            life_value = ROBOT_VALUE;
            WallBounceFactor = 0f;

            CurrentSprite = idle;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            Hitbox = Rectangle.Empty;
            // The box is 800 wide and centred on the feet. It reaches 400 above them but only 100
            // below.
            ViewField = new Rectangle((int)FeetPosition.X - 400, (int)FeetPosition.Y - 400, 800, 500);
            // The field widens to 1200 by 1000 while the player idles in human form on every third
            // idle count value, where the remainder is 2.
            if (player.CurrentForm == Player.PlayerForm.human && player.CurrentState == Player.PlayerState.idle && player.human_idle_count % 3 == 2)
            {
                ViewField = new Rectangle((int)FeetPosition.X - 600, (int)FeetPosition.Y - 600, 1200, 1000);
            }

            switch (enemyState)
            {
                case EnemyState.idle:
                    {
                        if (JumpCD > 0)
                            JumpCD--;

                        if (player.Hurtbox.Intersects(ViewField) || PlayerAggroed)
                        {
                            PlayerAggroed = true;

                            if (JumpCD == 0)
                                Jump(player);
                        }

                        break;
                    }

                case EnemyState.jump:
                    {
                        if (IsOnGround(world))
                        {
                            Camera.ScreenShake = new Vector2(0, 10);
                            enemyState = EnemyState.idle;
                            break;
                        }

                        // A zero horizontal speed in mid-air gets a one-unit push along
                        // `direction` each frame, so the dog keeps moving toward the player.
                        if (Velocity.X == 0)
                            ApplyForce(new Vector2(direction, 0));
                        break;
                    }
            }
            base.Update(gameTime, world, player);
        }

        private void Jump(Player player)
        {
            Bark();
            JumpCD = 25;

            // A unit vector toward the player. Both components lie in [-1, 1] before the Y scaling
            // below.
            Vector2 projection = Vector2.Normalize(player.FeetPosition - FeetPosition);

            enemyState = EnemyState.jump;

            if (projection.X > 8)
                projection.X = 8;
            if (projection.X < -8)
                projection.X = -8;

            // Downward aims are flattened to 0. Upward ones become gap/12 only when 12 × 2.2 × ny
            // falls below the gap dy. Because ny = dy/distance, that happens only when the player
            // is closer than 26.4 units.
            projection.Y *= 2.2f;
            if (projection.Y > 0f)
                projection.Y = 0f;
            else if (12f * projection.Y < player.FeetPosition.Y - FeetPosition.Y)
                projection.Y = -(FeetPosition.Y - player.FeetPosition.Y) / 12f;


            // The leap always carries an extra 15 upward. Example: a player level and to the right
            // gives projection (1, 0), so the force is (12, -15).
            ApplyForce(12f * projection + new Vector2(0f, -15));
            // The dog faces the player, and the sign is 0 when both share the same X.
            direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
        }

        private void Bark()
        {
            SoundEffectPlayer.Play(bark_heavy, 1, 0);
        }

        public override void Die(World world, Player player, float CorruptionFactor = 1, bool spawn_corpse = false)
        {
            // The corpse is added here, so spawn_corpse is always passed as false to the base
            // call.
            ObjectRoom.NewStuff.Add(new Corpse(this, Bdog_dead));
            base.Die(world, player, CorruptionFactor, false);
        }

        public override void OnDeath(World world)
        {
            world.EnnemiesKilled[5 /*big dog id*/]++;
        }
    }
}
