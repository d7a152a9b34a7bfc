/*
 * A faded physics body with opacity 0.3 that falls under gravity after an enemy or object is gone.
 * Once it rests on world ground with exactly zero velocity, it is swapped for Furniture in the
 * room's theme colour. The three constructors differ in where the size, feet position and sprite
 * come from.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    class Corpse : PhysicalObject
    {
        Sprite sprite;

        public Corpse(Ennemy ennemy) : base(ennemy.ObjectRoom, ennemy.HurtboxSize, ennemy.FeetPosition, false)
        {
            Gravity = 1;
            // This enemy-based corpse uses GroundFactor 0.99, while the other constructors use
            // 0.96.
            GroundFactor = 0.99f;
            sprite = new Sprite(ennemy.ground);
            sprite.opacity = 0.3f;
        }

        public Corpse(PhysicalObject game_object, Sprite sprite) : base(game_object.ObjectRoom, game_object.HurtboxSize, game_object.FeetPosition, false)
        {
            Gravity = 1;
            GroundFactor = 0.96f;

            this.sprite = new Sprite(sprite);
            this.sprite.opacity = 0.3f;

            if (game_object as Ennemy != null)
            {
                // An enemy's corpse keeps the enemy's facing.
                this.sprite.direction = (game_object as Ennemy).direction;
            }
        }

        /// <summary>
        /// A fixed 10x10 box at the spawn point.
        /// </summary>
        public Corpse(Vector2 Spawn, Sprite sprite, Room SpawnRoom) : base(SpawnRoom, new Vector2(10, 10), Spawn, false)
        {
            Gravity = 1;
            GroundFactor = 0.96f;
            
            this.sprite = new Sprite(sprite);
            this.sprite.opacity = 0.3f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            sprite.DrawFromFeet(spriteBatch, FeetPosition);
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // base.Update runs first, so the rest check sees this frame's physics.
            base.Update(gameTime, world, player);
            if(Velocity == new Vector2(0, 0) && IsOnWorldGround(world))
            {
                ObjectRoom.RemovedStuff.Add(this);
                ObjectRoom.furniture.Add(new Furniture(sprite, FeetPosition, ObjectRoom.GetThemeColor()));
            }
        }
    }
}
