/*
 * A solid 150-pixel box that falls under gravity and, on the frame it lands, shakes the camera and
 * plays an impact sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    internal class PinkBox : PhysicalObject
    {
        Vector2 PreviousVelocity;
        public PinkBox(Vector2 Position, Room ObjectRoom) : base(ObjectRoom, new Vector2(150, 150), Position, false)
        {
            is_solid = true;
            this.Gravity = 1.4f;
            CurrentSprite = pink_box;
            PreviousVelocity = Velocity;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            base.Update(gameTime, world, player);
            // PreviousVelocity is saved after base.Update, so on the landing frame it still holds
            // last frame's downward speed, and the effect fires once per landing. The probe one
            // Gravity step down confirms the box rests on something.
            if(PreviousVelocity.Y > 0&&groundcollision &&world.CheckCollision(Hurtbox,new Vector2 (0,Gravity), false))
            {
                Camera.Shake(new Vector2(0, 20));
                SoundEffectPlayer.Play(impact);
            }
            PreviousVelocity = Velocity;
        }
    }
}
