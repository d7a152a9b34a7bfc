/*
 * A Button that draws a text label centred on its position over the base sprite, dimmed when the
 * button is disabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class TextButton : Button
    {
        private string text;
        private float text_scale;
        public TextButton(Sprite button_sprite, Vector2 Position, string text, float scale = 1, float text_scale = 1) : base(button_sprite, Position, scale)
        {
            this.text = text;
            this.text_scale = text_scale;
		}
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
            // The origin is half the measured string size, which centres the text on Position.
            // Size follows the sprite scale times text_scale, and alpha drops to 0.3 when
            // disabled.
            spritebatch.DrawString(Furniture.ElnevoFont, text, Position, Color.Black * (disabled ? 0.3f : 1f), 0f, 0.5f * Furniture.ElnevoFont.MeasureString(text), button_sprite.scale * text_scale, SpriteEffects.None, 0f);


        }
        /// <summary>
        /// Replaces the label; the next Draw measures and centres the new text.
        /// </summary>
        public void UpdateText(string new_text)
        {
            text = new_text;
        }
    }
}
