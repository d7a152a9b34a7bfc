/*
 * A furniture piece that draws localized text instead of a sprite. It looks its key up through
 * Translator on every Draw, so a language change shows without rebuilding the object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class TutorialText : Furniture
    {
        public static Sprite OsefSprite;

        private string key;

        private float scale;

        public TutorialText(string str, Vector2 Position) : base(OsefSprite, Position)
        {
            this.key = str;
            scale = 0.4f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // World position to screen: subtract the camera's top-left corner, then multiply by
            // zoom; the text scale is also multiplied by zoom so it tracks the world.
            Vector2 ScreenSpawn = (FeetPosition - Camera.TopLeftCameraPosition) * Camera.Zoom;

            spriteBatch.DrawString(ElnevoFont, Translator.Translate(key), ScreenSpawn, Color.Black, (float)0, new Vector2(0, 0), (scale * Camera.Zoom), SpriteEffects.None, 0);
            

        }

    }
}
