/*
 * A harmless enemy that only reacts to being hit: each frame it clears its Hitbox, so it has no
 * attack area, and then defers to the Ennemy physics. GroundFactor is rechecked every frame, 0
 * while idle and 0.96 otherwise, replacing the constructor's 0.95. Hits and death spawn fluff
 * debris, and the sprite is chosen from the enemy state.
 */
using Microsoft.Xna.Framework;

namespace MaskUp.Shared
{
    public class Bear : Ennemy
    {
        /// <summary>
        /// The fifth base argument is the life value, as the named `life:` argument in BigDog's
        /// call shows, so a bear starts with 2.
        /// </summary>
        public Bear(Room SpawnRoom, Vector2 SpawnPos) : base(SpawnRoom, new Vector2(86, 145), SpawnPos, -1, 2, 0, 0)
        {
            idle = new Sprite(bear_idle);
            hit_air = new Sprite(bear_knocked);
            ground = new Sprite(bear_ground);
            hitted = hitted2;
            Gravity = 1.4f;
            GroundFactor = 0.95f;
            WallBounceFactor = 1f;
            life_value = 0.065f;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Cleared before base.Update so no attack rectangle survives into the physics and
            // collision step.
            Hitbox = Rectangle.Empty;
            if (enemyState == EnemyState.idle)
                GroundFactor = 0f;
            else
                GroundFactor = 0.96f;

            // Runs after GroundFactor is chosen so this frame's movement already uses the value
            // for the current state.
            base.Update(gameTime, world, player);
        }

        public override void OnDeath(World world)
        {
            // Death scatters 8 fluff pieces, while each hit in OnHit scatters only 2.
            SpawnDebris(fluff_debris, new Vector2(0f, 0f), 8, 1.1f, 13);
        }

        public override void OnHit(World world, Player player, Vector2 Knockback, int damage = 1)
        {
            SpawnDebris(fluff_debris, new Vector2(0f, 0f), 2, 1.1f, 13);
            base.OnHit(world, player, Knockback, damage);
        }

        public override void DecideSprite(World world)
        {
            switch(enemyState)
            {
                case EnemyState.idle:
                    {
                        CurrentSprite = idle;
                        break;
                    }
                case EnemyState.knocked:
                    {
                        // While knocked, the sprite depends on contact: hit_air in flight, ground
                        // once landed.
                        if (!IsOnGround(world))
                            CurrentSprite = hit_air;
                        else
                            CurrentSprite = ground;
                        break;
                    }

                // Any other state, such as walk, falls back to the idle sprite.
                default:
                    {
                        CurrentSprite = idle;
                        break;
                    }
            }

        }
    }
}
