/*
 * A pickup that homes on the player and adds corruption when collected. It moves itself by adding
 * Velocity to FeetPosition and does not call base.Update. Particles from a dispenser chase at once
 * with a capped speed. Others first slow down for cd frames, then steer toward the player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace MaskUp.Shared
{
    public class CorruptionParticle : PhysicalObject
    {
        float amount;
        float speed;
        float acceleration;
        bool out_of_dispenser;
        int cd;

        public CorruptionParticle(Room SpawnRoom, Vector2 Spawn, float amount = 0.005f, bool out_of_dispenser = false) : base(SpawnRoom, Vector2.Zero, Spawn, false)
        {
            this.out_of_dispenser = out_of_dispenser;
            is_boxable = false;
            this.amount = amount;
            speed = 1;
            acceleration = 0.1f;
            CurrentSprite = corrupt_particle;
            // The settle delay cd comes from r.Next(27, 35).
            cd = r.Next(27, 35);
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {

            Vector2 direction = player.FeetPosition - FeetPosition;
            direction.Normalize();
            direction *= speed;
            // speed grows by an acceleration that itself rises by 0.1 per frame, until speed
            // reaches 20. Starting from 1, it goes 1.1, 1.3, 1.6, 2.0.
            if (speed < 20)
            {
                speed += acceleration;
            }
            acceleration += 0.1f;
            if (out_of_dispenser) {
                // Dispenser particles multiply by speed a second time, so their velocity magnitude
                // is speed squared, capped at 30.
                direction *= speed;
                Velocity = direction;
                if (Velocity.Length() > 30)
                {
                    Velocity.Normalize();
                    Velocity *= 30;
                }
            }
            else if (lifetime < cd)
            {
                // Until lifetime reaches cd, the starting velocity loses 10% per frame.
                // Afterwards, a tenth of the homing vector is added each frame, with the total
                // capped at 20.
                Velocity *= 0.9f;
            } else
            {
                Velocity += direction * 0.1f;
                if(Velocity.Length() > 20)
                {
                    Velocity.Normalize();
                    Velocity *= 20;
                }
            }

            FeetPosition += Velocity;
            Hurtbox = new Rectangle((int)FeetPosition.X - 5, (int)FeetPosition.Y - 10, 10, 10);


            // Non-dispenser particles must have a lifetime above 10 before they can be collected.
            if (player.Hurtbox.Intersects(Hurtbox) && (out_of_dispenser || lifetime > 10)) //IMMUNITY FRAMES TO COLLECT AT DISPENSER
            {
                SoundEffectPlayer.Play(CorruptSound, 1f,0f);
                player.ChangeCorruption(amount);
                ObjectRoom.RemovedStuff.Add(this);
            }

            CheckForRoomChange();


            lifetime += 1;
        }
    }
}
