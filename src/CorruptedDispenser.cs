/*
 * A vending machine paid in corruption. While the player's centre is in the detection zone, the
 * machine pulls them in and spawns corruption particles at a quickening pace, each adding 0.005
 * toward Price. Once Price is reached, it releases the detached DispensedObject into its room,
 * tossing it out beside the machine if the machine has left its shop room. It also sets Fox guitar
 * sounds and, for a Flower, reduces the player's corruption. CheckCollisions uses a Hurtbox
 * extended 230 px downward, and Update derives the detection zone from it on the next frame.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Shared
{
    public class CorruptedDispenser : PhysicalObject
    {
        /// <summary>
        /// Kept out of any room (ObjectRoom null) until it is dispensed, unless the machine was
        /// built with already_gave.
        /// </summary>
        public PhysicalObject DispensedObject;
        private Rectangle JuiceAspiration;
        /// <summary>
        /// The Hurtbox with 230 px added below the feet. It is used for collisions and as the base
        /// of JuiceDetection.
        /// </summary>
        private Rectangle ActualCollisionRectangle;
        private Rectangle JuiceDetection;
        // Value between 0-1 to display in percentage !

        public float Price;

        /// <summary>
        /// Rises by 0.005 per particle until it reaches Price.
        /// </summary>
        private float DispensedCorruption;
        /// <summary>
        /// The offset of the last particle; each new one must differ from it by at least 20.
        /// </summary>
        private float LastParticleSpawn;

        public bool enable_attraction = true;
        public Sprite ObjectIcon;
        /// <summary>
        /// Frames left before the next particle. CurrentCD holds the current interval, which
        /// shrinks toward 3.
        /// </summary>
        private int AspirationCD;
        private int CurrentCD;
        public bool aspiring;
        public bool gave_object;
        /// <summary>
        /// Set once the machine moves to another room, and changes where the dispensed object
        /// appears.
        /// </summary>
        public bool outside_of_shop;

        /// <summary>
        /// Added to the room's Entrance to place the object when the machine is still in its shop.
        /// </summary>
        public Vector2 StuffSpawn;

        public CorruptedDispenser(Room SpawnRoom, Vector2 Position, PhysicalObject Object, float Price, Vector2 StuffSpawn, Sprite ObjectIcon = null, bool already_gave = false) : base(SpawnRoom, new Vector2(93, 170), Position, false)
        {
            this.StuffSpawn = StuffSpawn;
            CurrentSprite = corrupt_dispenser;
            DispensedObject = Object;
            gave_object = already_gave;
            if(!gave_object)
                DispensedObject.ObjectRoom = null;
            if (ObjectIcon == null)
                this.ObjectIcon = Dispenser.GetIcon(Object);
            else
                this.ObjectIcon = ObjectIcon;
            if(!(DispensedObject is SecretMask))
                this.ObjectIcon.UpdateScale(1f);


            DispensedCorruption = 0;
            // Prices are given in percent: 30 becomes 0.3, which takes 60 particles to pay.
            this.Price = Price / 100;
            Gravity = 1;
            AspirationCD = 0;
            JuiceAspiration = Hurtbox;
            JuiceAspiration.Height = 60;
            JuiceAspiration.Y += 0;

            aspiring = false;
            LastParticleSpawn = 0;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // The zone runs from 100 px below the top of the machine down to 230 px below its
            // feet.
            JuiceDetection = ActualCollisionRectangle;
            JuiceDetection.Y += 100;
            JuiceDetection.Height -= 100;
            aspiring = false;

            // Corrupt the player
            if (AspirationCD > 0)
                --AspirationCD;

            // Suction only happens while the price is unpaid and attraction is enabled.
            if(DispensedCorruption < Price && enable_attraction)
            {
               if(JuiceDetection.Contains(player.Hurtbox.Center.ToVector2()))
                {
                    // A slow player (under 3) gets a one-unit pull toward X−10, a player between 3
                    // and 6 is damped by 0.88, and a faster player is left alone.
                    if(Math.Abs(player.Velocity.X) < 3)
                        player.ApplyForce(new Vector2((-1) * Math.Sign(player.FeetPosition.X - (FeetPosition.X - 10)), 0));
                    else if (Math.Abs(player.Velocity.X) < 6)
                        player.Velocity *= 0.88f;
                    aspiring = true;
                    if (AspirationCD == 0)
                    {
                        // The offset is drawn from [−30, 12] and redrawn until it is at least 20
                        // from the last one. From the initial 0, only values of −20 or lower
                        // qualify.
                        float side = r.Next(-30, 13);
                        while (Math.Abs(side - LastParticleSpawn) < 20)
                            side = r.Next(-30, 13);
                        LastParticleSpawn = side;
                        // A dead player spawns no particle, but the payment still advances.
                        if(!player.death)
                            ObjectRoom.NewStuff.Add(new CorruptionParticle(ObjectRoom, FeetPosition - new Vector2(30 + LastParticleSpawn, 30), 0.005f, true));
                        DispensedCorruption += 0.005f;
                        // After a reset the gaps run 15, 14, … 4, then stay at 3.
                        AspirationCD = CurrentCD;
                        if (CurrentCD > 3)
                            --CurrentCD;
                    }
                }
                else
                {
                    // Leaving the zone resets the pacing to a 15-frame gap.
                    CurrentCD = 15;
                    AspirationCD = 15;
                }
            }

            // gave_object makes the payout happen only once.
            if (DispensedCorruption >= Price && !gave_object)
            {
                gave_object = true;
                if (outside_of_shop)
                {
                    // Outside the shop, the object appears at the machine and is tossed up and to
                    // the left at (−5, −15).
                    DispensedObject.FeetPosition = FeetPosition;
                    DispensedObject.Velocity = new Vector2(-5, -15);
                }
                else
                    DispensedObject.FeetPosition = ObjectRoom.Entrance + StuffSpawn;
                DispensedObject.ObjectRoom = ObjectRoom;
                ObjectRoom.NewStuff.Add(DispensedObject);
                // Every Fox in this room gets 4 to 6 guitar sounds, since the upper bound of Next
                // is exclusive.
                foreach (PhysicalObject stu in ObjectRoom.Stuff)
                {
                    if (stu is Fox)
                        ((Fox)stu).guitar_sounds_left = r.Next(4, 7);
                }

                SoundEffectPlayer.Play(CorruptedDispenserSound, 1, 0);

                if(DispensedObject is Flower)
                {
                    player.ChangeCorruption(-0.15f);
                }
            }

            if (aspiring)
                CurrentSprite = corrupted_dispenser_on;
            else
                CurrentSprite = corrupt_dispenser;

            CurrentSprite.UpdateFrame(gameTime);
            base.Update(gameTime, world, player);
            JuiceAspiration = Hurtbox;
            JuiceAspiration.Height = 150;
            JuiceAspiration.Y += 0;

        }

        public override bool CheckForRoomChange()
        {
            // Any room change marks the machine as being outside its shop.
            bool change_occured = base.CheckForRoomChange();
            if (change_occured)
                outside_of_shop = true;
            return change_occured;
        }

        public override void CheckCollisions(World world)
        {
            ActualCollisionRectangle = Hurtbox;
            ActualCollisionRectangle.Height += 230;
            // Velocity is rounded away from zero, so a fractional move still tests at least one
            // pixel. For example, 0.3 becomes 1 and −0.3 becomes −1.
            Vector2 ceiledvelocity = Velocity;
            if (ceiledvelocity.Y > 0)
                ceiledvelocity.Y = (float)Math.Ceiling(ceiledvelocity.Y);
            if (ceiledvelocity.X > 0)
                ceiledvelocity.X = (float)Math.Ceiling(ceiledvelocity.X);
            if (ceiledvelocity.Y < 0)
                ceiledvelocity.Y = (float)Math.Floor(ceiledvelocity.Y);
            if (ceiledvelocity.X < 0)
                ceiledvelocity.X = (float)Math.Floor(ceiledvelocity.X);

            groundcollision = false;
            foreach (Room r in world.Rooms)
            {
                // physical object collision
                foreach(PhysicalObject stuff in r.Stuff)
                {
                    // After the first hit, the `!groundcollision` guard skips further checks.
                    if (!groundcollision && stuff.is_solid && !ReferenceEquals(stuff, this) && stuff.CheckCollision(ActualCollisionRectangle, new Vector2(0, ceiledvelocity.Y)))
                    {
                        groundcollision = true;
                    }
                }
            }

                // Ground Collision - world collision
                if (!groundcollision && world.CheckCollision(ActualCollisionRectangle, new Vector2(0, ceiledvelocity.Y), false))
                groundcollision = true;

            if (groundcollision)
            {
                Velocity.Y = -GroundBounceFactor * Velocity.Y;
            }

            // The move uses the real velocity, not the rounded one used for testing.
            FeetPosition.Y += Velocity.Y;
            Hurtbox.Y = (int)Math.Floor(FeetPosition.Y - HurtboxSize.Y);
            Hurtbox.Height = (int)Math.Floor(HurtboxSize.Y);
            // Realigned after the vertical move so the horizontal test starts from the new height,
            // keeping the extra 230 px.
            ActualCollisionRectangle.Y = Hurtbox.Y;


            wallcollision = false;

            foreach (Room r in world.Rooms)
            {
                // physical object collision
                foreach (PhysicalObject stuff in r.Stuff)
                {
                    if (!wallcollision && stuff.is_solid && !ReferenceEquals(stuff, this) && stuff.CheckCollision(ActualCollisionRectangle, new Vector2(ceiledvelocity.X, 0)))
                    {
                        wallcollision = true;
                    }
                }
            }

                if (!wallcollision && world.CheckCollision(ActualCollisionRectangle, new Vector2(ceiledvelocity.X, 0), false))
                wallcollision = true;

            if (wallcollision)
            {
                Velocity.X = -1 * WallBounceFactor * Velocity.X;
            }

            FeetPosition.X += Velocity.X;
            Hurtbox.X = (int)Math.Floor(FeetPosition.X - HurtboxSize.X / 2);
            Hurtbox.Width = (int)Math.Floor(HurtboxSize.X);

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // This is 1 when nothing has been paid and 0 when the price is reached.
            float energyleft = (Price - DispensedCorruption) / (float)(Price);
            Vector2 shaker = new Vector2(0, 0);
            // The filling's top moves down by 81 × (1 − energyleft) while its source height is 81
            // × energyleft, so the bar drains from the top. Half paid shows 40 rows, starting 40.5
            // lower.
            Vector2 drawpos = ((FeetPosition + new Vector2(0, 230) - new Vector2(DispenserSprite.frameWidth / 2f, DispenserSprite.frameHeight - 15 + 230) + new Vector2(0, 81 * (1f - energyleft)) + 1f * shaker) - Camera.TopLeftCameraPosition) * Camera.Zoom;

            corrupt_dispenser_back.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(42, -75), 0, 1);
            spriteBatch.Draw(corrupt_dispenser_filling.Texture, drawpos, new Rectangle(0, 0, 125, (int)(81 * energyleft)), Color.White, 0, new Vector2(0, 0), Camera.Zoom, SpriteEffects.None, 1);
            CurrentSprite.DrawFromFeet(spriteBatch, new Vector2(FeetPosition.X, FeetPosition.Y + 1), 0f, 1f);


            float rotation = -0.03f * (float)Math.PI;
            // The price is shown as a whole percent at scale 0.36.
            Vector2 stringsize = Furniture.ElnevoFont.MeasureString(Math.Round(Price * 100).ToString()) * 0.18f * 2;

            Vector2 TextDisplayOffset = new Vector2(23f, 84f);

            // The text size is projected through the tilt so that its centre lands at offset (23,
            // 84) above and left of the feet.
            Vector2 newmeasure = new Vector2((float)Math.Cos(rotation) * stringsize.X + (float)Math.Sin(rotation) * stringsize.Y, (float)Math.Cos(rotation) * stringsize.Y + (float)Math.Sin(rotation) * stringsize.X );

            Vector2 pos = ((FeetPosition - TextDisplayOffset - 0.5f * newmeasure) - Camera.TopLeftCameraPosition)*Camera.Zoom;
            spriteBatch.DrawString(Furniture.ElnevoFont, Math.Round(Price * 100).ToString(), pos, Color.Black, rotation, Vector2.Zero, 0.18f * Camera.Zoom * 2, SpriteEffects.None, 0f);

            ObjectIcon.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(-19, -107), 0f, 1f);
        }
    }
}
