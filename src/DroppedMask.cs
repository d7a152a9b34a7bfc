/*
 * Shows a thrown mask as a 25×25 physics object that starts at Launch velocity, falls with gravity
 * 1.3 and is drawn at its feet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    class DroppedMask : PhysicalObject
    {
        internal Sprite MaskSprite;
        internal float Angle;
        public DroppedMask(Vector2 Spawn, Vector2 Launch, Sprite sprite, Room SpawnRoom) : base(SpawnRoom, new Vector2(25, 25), Spawn, false)
        {
            MaskSprite = sprite;
            FeetPosition = Spawn;
            Gravity = 1.3f;
            // With GroundFactor 0 and both bounce factors at 0.5, each bounce keeps half the
            // speed.
            GroundFactor = 0;
            WallBounceFactor = 0.5f;
            GroundBounceFactor = 0.5f;
            Velocity = Launch;
            Angle = 0f;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            MaskSprite.DrawFromFeet(spriteBatch, FeetPosition, Angle);
        }
    }
}
