/*
 * A touch button built from a sprite, a draw centre and a hit rectangle in 720-space coordinates.
 * Each frame the caller runs Update and IsPressed with the same touches. IsPressed grows the
 * sprite while the first touch moves over the hitbox, and it reports a press when that touch is
 * released inside the hitbox. Update shrinks the enlarged sprite back when the touch leaves the
 * hitbox or there is no touch. Trigger sets a flag that lets IsPressed succeed without any touch
 * until the next Update clears it. Disable and Enable switch both the flag and the opacity that
 * IsPressed checks.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Shared
{
    public class Button
    {
        public Sprite button_sprite;
        public Vector2 Position;
        public Rectangle hitbox;

        /// <summary>
        /// The resting scale. Hover growth stops once the scale reaches 1.2 times this value, and
        /// Update shrinks the sprite back toward it.
        /// </summary>
        float RegularScale;

        public bool disabled;
        public bool trigger;

        public bool IsPressed(GameTime gameTime, TouchCollection tc)
        {
            // An opacity under 0.6 counts as inactive. Disable sets the opacity to 0.5, so a
            // disabled button already fails here.
            if(button_sprite.opacity < 0.6f)
            {
                return false;
            }
            // With no touch, only a pending trigger can succeed, and disabled overrides a trigger.
            if((tc.Count == 0 && !trigger) || disabled)
            {
                return false;
            }
            if(trigger)
            {
                return true;
            }
            // Only the first touch is read, converted to the 720 coordinates that the hitbox uses.
            Vector2 touchPos = GameInput.To720(tc[0].Position);
            // The sprite grows 0.08 per frame while the touch moves over the hitbox. With
            // RegularScale 1 the scale goes 1, 1.08, 1.16, 1.24 and then stops, because 1.24 is
            // not below 1.2.
            if (tc[0].State == TouchLocationState.Moved && hitbox.Contains(touchPos) && button_sprite.scale < RegularScale*1.2f)
            {
                button_sprite.scale += 0.08f;
            }
            // A press counts on release inside the hitbox, not on touch-down.
            if (tc[0].State == TouchLocationState.Released && hitbox.Contains(touchPos))
            {
                SoundEffectPlayer.Play(MenuManager.goutte_sound, 1, 0.0f);
                return true;
            }
            return false;
        }

        public Button(Sprite button_sprite, Vector2 Position, float scale = 1)
        {
            RegularScale = scale;
            this.button_sprite = new Sprite(button_sprite);
            // The hitbox's top-left corner is the given Position, sized by the scaled frame.
            // Position is then moved to the centre for ScreenCenterDraw. Example: a 100x50 frame
            // at scale 2 from (10,20) gives hitbox (10,20,200,100) and centre (110,70).
            hitbox = new Rectangle((int)Position.X, (int)Position.Y, (int)(RegularScale*button_sprite.frameWidth), (int)(RegularScale* button_sprite.frameHeight));
            this.Position = Position + 0.5f * RegularScale * new Vector2(button_sprite.frameWidth, button_sprite.frameHeight);
            this.button_sprite.scale = scale;
        }
        public Button(Sprite button_sprite, Vector2 Position, Vector2 Size)
        {
            RegularScale = 1;
            this.button_sprite = new Sprite(button_sprite);
            // Here the hitbox takes the explicit Size, while the sprite stays at scale 1 whatever
            // Size is.
            hitbox = new Rectangle((int)Position.X, (int)Position.Y, (int)Size.X, (int)Size.Y);
            this.Position = Position + 0.5f * Size;
            this.button_sprite.scale = 1;
        }

        public virtual void Update(GameTime gameTime, TouchCollection tc)
        {
            if (trigger)
            {
                trigger = false;
            }
            // The sprite shrinks by 0.08 times RegularScale per frame, but only while the touch is
            // outside the hitbox or absent. A touch held inside keeps the grown scale.
            if(button_sprite.scale > RegularScale)
            {
                if (tc.Count > 0)
                {
                    Vector2 touchPos = GameInput.To720(tc[0].Position);
                    if (button_sprite.scale > RegularScale && !hitbox.Contains(touchPos))
                    {
                        button_sprite.scale -= RegularScale * 0.08f;
                    }
                }
                else
                {
                    button_sprite.scale -= RegularScale * 0.08f;
                }
            }
            
        }

        public virtual void Draw(SpriteBatch spritebatch)
        {
            button_sprite.ScreenCenterDraw(spritebatch, Position);
        }

        /// <summary>
        /// Rebuilds the hitbox centred on the current Position, for use after Position changes.
        /// This reverses the constructor's corner-to-centre shift.
        /// </summary>
        public void UpdateHitbox()
        {
            hitbox = new Rectangle((int)Position.X - (int)(RegularScale * button_sprite.frameWidth)/2, (int)Position.Y - (int)(RegularScale * button_sprite.frameHeight) / 2, (int)(RegularScale * button_sprite.frameWidth), (int)(RegularScale * button_sprite.frameHeight));
        }

        public void Disable()
        {
            button_sprite.opacity = 0.5f;
            disabled = true;
            // Drops any hover growth.
            button_sprite.scale = RegularScale;
        }

        public void Enable()
        {
            button_sprite.opacity = 1f;
            disabled= false;
        }

        public void Trigger()
        {
            trigger= true;
        }
    }
}
