/*
 * A button that flips a stored boolean whenever the first touch point is released inside its
 * hitbox. Each frame it shows one of two sprites for the current value and then hands control to
 * Button.Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Linq;

namespace MaskUp.Shared
{
    public class Toggle : Button
    {
        private bool value;


        private Sprite TrueSprite;
        private Sprite FalseSprite;
        /// <summary>
        /// The base button is given FalseSprite so the initial image matches value's default of
        /// false.
        /// </summary>
        public Toggle(Sprite TrueSprite, Sprite FalseSprite, Vector2 Position) : base(FalseSprite, Position, 1f)
        {
            this.TrueSprite = TrueSprite;
            this.FalseSprite = FalseSprite;
        }

        public override void Update(GameTime gameTime, TouchCollection tc)
        {

            // The sprite is chosen before this frame's touch is read, so after a flip the new
            // sprite appears on the next Update.
            if (value)
            {
                button_sprite = TrueSprite;
            }
            else
            {
                button_sprite = FalseSprite;
            }
            // Only the first touch point counts, and its position is converted by GameInput.To720
            // before the hitbox test.
            if (tc.Count > 0)
            {

                Vector2 ScreenTouchPos = GameInput.To720(tc[0].Position);
                if (hitbox.Contains(ScreenTouchPos))
                {
                    // Flipping on Released rather than Pressed means a held finger changes the
                    // value once, when it is lifted.
                    if (tc[0].State == TouchLocationState.Released)
                    {
                        value = !value;
                    }

                }
            }

            base.Update(gameTime, tc);
        }

        public bool GetValue()
        {
            return value;
        }

        public void SetValue(bool b)
        {
            value = b;
        }

    }
}
