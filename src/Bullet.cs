/*
 * A 5-by-5 projectile under light gravity that removes itself once a collision flag is set, and
 * records the enemy that fired it in Owner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Bullet : PhysicalObject
    {
        public Ennemy Owner;

        public Bullet(Room SpawnRoom, Vector2 SpawnPosition, Vector2 Speed, Ennemy Owner) : base(SpawnRoom, new Vector2(5, 5), SpawnPosition, false)
        {
            this.Owner = Owner;
            Velocity = Speed;
            FeetPosition = SpawnPosition;
            Gravity = 0.3f;
            XTreshold = 0.1f;
            CurrentSprite = bullet_sprite;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Read before base.Update, so the bullet reacts to the flags left by the previous
            // update's movement.
            if (wallcollision || groundcollision)
            {
                ObjectRoom.RemovedStuff.Add(this);
            }

            base.Update(gameTime, world, player);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition, 0f, 1f);
        }
    }
}
