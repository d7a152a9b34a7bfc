/*
 * A sign piece of furniture whose sprite follows the room theme and which writes a distance number
 * over itself, tilted by a small fixed angle. The constructor picks the sprite and measures the
 * number once; Draw draws the base sprite, then the text placed in screen space from the camera.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace MaskUp.Shared
{
    public class Panneau : Furniture
    {

        int distance;

        /// <summary>
        /// Subtracted from FeetPosition, so (-4,48) anchors the text 4 units right of and 48 above
        /// the feet.
        /// </summary>
        Vector2 TextCenter;
        Vector2 MeasureStringResult;
        float Angle;

        public Panneau(Room.Theme theme, Vector2 Position, int Distance) : base(Position)
        {
            distance = Distance;

            if(theme == Room.Theme.pipe)
            {
                sprite = pano_pipe;
            }
            else if(theme == Room.Theme.lab)
            {
                sprite = pano_lab;
            }
            else if (theme == Room.Theme.plant)
            {
                sprite = pano_plant;
            }
            else if (theme == Room.Theme.car)
            {
                sprite = pano_car;
            }
            else
            {
                sprite = pano_1;
            }

            TextCenter = new Vector2(-4,48);
            // One fiftieth of a full turn, about 7.2 degrees.
            Angle = (float)Math.PI * 2 / 50;

            // Measured at scale 0.36, the same factor Draw uses before zoom, so the offset matches
            // the drawn text.
            MeasureStringResult = ElnevoFont.MeasureString(distance.ToString())*0.18f*2;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // Mixes width and height through the angle's cosine and sine to get the extent of the
            // tilted text; half of it is subtracted below to center the number on the anchor.
            Vector2 CornerVector = new Vector2((float)Math.Cos(Angle) * MeasureStringResult.X + (float)Math.Sin(Angle) * MeasureStringResult.Y, (float)Math.Cos(Angle) * MeasureStringResult.Y + (float)Math.Sin(Angle) * MeasureStringResult.X);

            // World position minus the camera's top-left, times zoom, gives screen pixels,
            // matching the zoomed text scale.
            Vector2 Pos = (FeetPosition - TextCenter - 0.5f*CornerVector - Camera.TopLeftCameraPosition) * Camera.Zoom;
            spriteBatch.DrawString(ElnevoFont,distance.ToString(), Pos , Color.Black*0.35f, Angle, Vector2.Zero, 0.18f * Camera.Zoom*2, SpriteEffects.None, 0);
        }
    }
}
