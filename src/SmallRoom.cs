/*
 * A Room subclass whose constructor and overrides only forward to Room. It behaves like a plain
 * Room of the given theme.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MaskUp.Shared
{
    class SmallRoom : Room
    {
        public SmallRoom(int ID, Theme theme) : base(ID, theme)
        {

        }
        public override void Update(GameTime gameTime, World world, Player player)
        {
            base.Update(gameTime, world, player);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void DrawBG(SpriteBatch spriteBatch)
        {
            base.DrawBG(spriteBatch);
        }
    }
}
