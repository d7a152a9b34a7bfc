/*
 * A solid wall with no gravity that shatters when a buff-form player's attack Hitbox overlaps it.
 * Breaking it removes the wall, scatters debris across its width, vibrates the device and shakes
 * the camera. Drawing fills the rectangle with its texture and adds a dark right edge and a
 * fissure sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class BreakableWall : PhysicalObject
    {
        Texture2D texture;

        /// <summary>
        /// The feet are placed at the bottom centre of Size, so the Hurtbox ends up covering
        /// exactly that rectangle.
        /// </summary>
        public BreakableWall(Rectangle Size, Texture2D texture, Room ObjectRoom) : base(ObjectRoom, new Vector2(Size.Width, Size.Height), new Vector2(Size.X + Size.Width / 2, Size.Y + Size.Height), false)
        {
            is_solid = true;
            this.texture = texture;
            Gravity = 0;
            is_boxable = false;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            if(player.CurrentForm == Player.PlayerForm.buff && player.Hitbox.Intersects(Hurtbox))
            {
                ObjectRoom.RemovedStuff.Add(this);
                // One debris piece every 5 px of width, each at a random height in the upper half.
                // A 100-wide wall gives 20 pieces.
                for(int i = Hurtbox.X; i < Hurtbox.X + Hurtbox.Width; i+= 5)
                {
                    ObjectRoom.Particles.Add(new Debris(new Vector2(i, r.Next(Hurtbox.Y, Hurtbox.Y + Hurtbox.Height/2)), ObjectRoom, texture, new Vector2(0, 0), 1, 200, true));
                }
                Game1.Vibrator.Vibrate(150);
                Camera.ScreenShake = new Vector2(0, 10);
            }

            base.Update(gameTime, world, player);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The fill reaches 2 px above and 4 px below the Hurtbox.
            Game1.DrawRectangle(spriteBatch, new Rectangle(Hurtbox.X, Hurtbox.Y - 2, Hurtbox.Width, Hurtbox.Height + 6), Color.White, texture);
            // A 3-px black strip straddles the right edge.
            Game1.DrawRectangle(spriteBatch, new Rectangle(Hurtbox.X + Hurtbox.Width - 1, Hurtbox.Y, 3, Hurtbox.Height), Color.Black, texture);
            fissure.TopLeftDraw(spriteBatch, new Vector2(Hurtbox.X + Hurtbox.Width - fissure.frameWidth, Hurtbox.Y + Hurtbox.Height / 2 + 25), 1);
        }
    }
}
