/*
 * A bomb-throwing enemy with a small state machine. While idle it watches a 450-wide field on its
 * facing side; when the player enters and cooldown is zero it winds up (reload), throws a Bomb,
 * plays the throw animation (shoot) and returns to idle. A player inside RunRange makes it flee
 * the other way in the walk state. It stops after a timeout or at a wall and then turns back. The
 * cooldown ticks down in every state and is set to 85 after each throw.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class BombGuy : Ennemy
    {
        /// <summary>
        /// Set to the side the player was on, which is the opposite of the flight direction.
        /// </summary>
        private int PreviousEnemySeenDirection = -1;
        private Rectangle RunRange;
        private int cooldown;
        private Bomb throwed_bomb;

        /// <summary>
        /// The fifth base argument is life, as BigDog's named call shows, so it starts with 2.
        /// </summary>
        public BombGuy(Vector2 FeetPosition, Room SpawnRoom, int direction = -1)
            : base(SpawnRoom, new Vector2(64, 100), FeetPosition, -1, 2, 35f, 1f)
        {
            idle = new Sprite(bombg_idle);
            walk = new Sprite(bombg_run);
            shoot = new Sprite(bombg_throw);
            reload = new Sprite(bombg_charge_throw);
            hit_air = new Sprite(knocked7);
            ground = new Sprite(ground7);
            CurrentSprite = idle;

            Gravity = 1.3f;
            GroundFactor = 0.95f;
            WallBounceFactor = 1f;
            getbackup_time = 1200;
            cooldown = 0;
            life_value = HUMAN_VALUE;

            this.direction = direction;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Restored each frame because the walk state sets it to 0, which keeps a fleeing guy
            // from bouncing back off walls.
            WallBounceFactor = 1f;
            Hitbox = Rectangle.Empty;

            // Facing left, the field spans X−450 to X; otherwise it spans X to X+450. Vertically
            // it covers 275 above and below the feet.
            if (direction == -1)
                ViewField = new Rectangle((int)FeetPosition.X + direction * 450, (int)FeetPosition.Y - 275, 450, 550);
            else
                ViewField = new Rectangle((int)FeetPosition.X, (int)FeetPosition.Y - 275, 450, 550);
            // A 240-wide band centred on the feet and as tall as the Hurtbox. This close range
            // triggers fleeing.
            RunRange = new Rectangle((int)FeetPosition.X - 120, Hurtbox.Top, 240, Hurtbox.Height);

            if (cooldown > 0)
                cooldown--;

            switch(enemyState)
            {
                case EnemyState.idle:
                    {
                        // Fleeing takes priority over starting a throw.
                        if(player.Hurtbox.Intersects(RunRange))
                        {
                            RunAway(player);
                            break;
                        }

                        if(player.Hurtbox.Intersects(ViewField) && cooldown == 0)
                        {
                            enemyState = EnemyState.reload;
                            SoundEffectPlayer.Play(noticed1, 1f, 0.5f);
                            break;
                        }

                        break;
                    }
                case EnemyState.reload:
                    {
                        // The bomb starts 16 px ahead of and 32 px above the centre. With Gravity
                        // 1.3, its speed is (±8, −13.4).
                        if (CurrentSprite.isOver)
                        {
                            enemyState = EnemyState.shoot;
                            cooldown = 85;
                            SoundEffectPlayer.Play(hitted1, 1f, 0.3f);
                            throwed_bomb = new Bomb(Hurtbox.Center.ToVector2() + new Vector2(direction * 8 * 2, -32), ObjectRoom, new Vector2(8 * direction, -16 + Gravity * 2), this);
                            ObjectRoom.NewStuff.Add(throwed_bomb);
                            break;
                        }
                        // The wind-up can only be abandoned for fleeing while its first frame is
                        // showing; after that the throw always completes.
                        if (player.Hurtbox.Intersects(RunRange) && CurrentSprite.frameIndex == 0)
                        {
                            RunAway(player);
                            break;
                        }

                        break;
                    }
                case EnemyState.shoot:
                    {
                        if (CurrentSprite.isOver)
                        {
                            enemyState = EnemyState.idle;
                            break;
                        }

                        break;
                    }
                case EnemyState.walk:
                    {
                        // This overrides RunAway's 500 from the first walk update onward, so 13 is
                        // the speed actually kept during flight.
                        walk_speed = 13f;
                        WallBounceFactor = 0;

                        // While the player stays close, SpriteFrames is reset to 0, which extends
                        // the flight, and the direction is recomputed away from the player.
                        if (player.Hurtbox.Intersects(RunRange))
                        {
                            SpriteFrames = 0;
                            direction = -(1 * Math.Sign(player.FeetPosition.X - FeetPosition.X));
                            if (direction == 0)
                                direction = 1;
                            PreviousEnemySeenDirection = -direction;
                        }

                        // Flight ends after 60 frames, or after 15 frames against a wall once the
                        // player is out of range. The direction then flips back toward where it
                        // fled from.
                        if (SpriteFrames > 60 || (SpriteFrames > 15 && wallcollision && !player.Hurtbox.Intersects(RunRange)))
                        {
                            enemyState = EnemyState.idle;
                            PreviousEnemySeenDirection = direction = -direction;
                        }

                        break;
                    }
            }

            base.Update(gameTime, world, player);
        }

        public override void PlayHittedSound()
        {
            SoundEffectPlayer.Play(hitted1, 1f, 0.5f);
        }

        public override void OnHit(World world, Player player, Vector2 Knockback, int damage = 1)
        {
            base.OnHit(world, player, Knockback, damage);
        }

        /// <summary>
        /// Enters walk facing away from the player. When both share the same X, the sign is 0 and
        /// the direction defaults to 1.
        /// </summary>
        private void RunAway(Player player)
        {
            SoundEffectPlayer.Play(noticed1, 1f, 0.7f);
            enemyState = EnemyState.walk;
            walk_speed = 500f;

            direction = -(1 * Math.Sign(player.FeetPosition.X - FeetPosition.X));
            if (direction == 0)
                direction = 1;
            PreviousEnemySeenDirection = -direction;
        }
    }
}
