/*
 * Implements a horizontal touch slider whose knob position stores a value from 0 to 1 in fullness.
 * Only the first touch point is used, converted to 720-scale coordinates. A press on the knob
 * grabs it, and a release or no touch at all lets it go. While the knob is grabbed, the value
 * follows the touch X along the track.
 */
using MaskGame;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Linq;

namespace MaskUp.Shared
{
    public class Slider : Button
    {
        public float fullness;
        Vector2 Length;
        Vector2 init_grab_position;
        bool grabed;
        public Slider(Sprite SliderSprite, Vector2 Position, Vector2 Length
            ) : base(SliderSprite, Position, 1f)
        {
            this.Length = Length;
            this.Position = Position;
            this.fullness = 0;
        }

        public override void Update(GameTime gameTime, TouchCollection tc)
        {
            // The knob hitbox is centred on Position.X + fullness * Length.X and is computed from
            // the value before this update's touch.
            hitbox = new Rectangle((int)(Position.X - button_sprite.frameWidth / 2 + fullness * Length.X), (int)Position.Y - button_sprite.frameHeight / 2, button_sprite.frameWidth, button_sprite.frameHeight);

            if (tc.Count > 0)
            {
                var Pos = GameInput.To720(tc[0].Position);
                if (hitbox.Contains(Pos) && tc[0].State == TouchLocationState.Pressed)
                {
                    grabed = true;
                    init_grab_position = Pos;
                }
                else
                    if (tc[0].State == TouchLocationState.Released)
                    {
                        grabed = false;
                    }
                if (grabed)
                {
                    // For example, Position.X 400, Length.X 200 and a touch at 450 give 0.25; the
                    // result is then clamped to 0..1.
                    fullness = (Pos.X - Position.X) / (float)Length.X;
                }
                if (fullness > 1)
                    fullness = 1;
                if (fullness < 0)
                    fullness = 0;
            }
            else
            {
                grabed = false;
            }

            base.Update(gameTime, tc);
        }

        public override void Draw(SpriteBatch spritebatch)
        {
            Game1.DrawRectangleScreen(spritebatch, new Rectangle((int)Position.X, (int)(Position.Y), (int)Length.X, 3), new Color(110, 62, 155));
            // The track is a 3-pixel bar Length.X long starting at Position; the knob is placed
            // using the whole Length vector.
            button_sprite.ScreenCenterDraw(spritebatch, Position + fullness * Length);
        }
        public float GetVal()
        {
            return fullness;
        }

        /// <summary>
        /// The value is stored as given, without the clamp that Update applies.
        /// </summary>
        public void SetValue(float f)
        {
            this.fullness = f;
        }
    }
}
