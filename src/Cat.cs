/*
 * A shop cat that sleeps until the player carries cat food. It then follows the player, jumping
 * whenever it is grounded and more than 250 away. It is delivered once its hurtbox lies fully
 * inside a Shopkeeper's. Its per-instance sprites are built from static templates set by
 * LoadContent, which therefore must run before any Cat is constructed. Update steps through states
 * held in CurrentSprite: idle, charge_jump, rise, fall. JumpCD gates the jumps. Delivery queues
 * the cat for removal, throws a secret mask from above the shopkeeper, removes cat furniture and
 * lowers the player's corruption.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace MaskUp.Shared
{
    public class Cat : PhysicalObject
    {
        Sprite idle;
        Sprite sleep;
        Sprite charge_jump;
        Sprite rise;
        Sprite fall;

        static Sprite cat_idle;
        static Sprite cat_sleep;
        static Sprite cat_sleep2;
        static Sprite cat_charge_jump;
        static Sprite cat_rise;
        static Sprite cat_fall;
        static SoundEffect meow;

        /// <summary>
        /// Frames left before the cat may act on a jump. It is counted down once per Update and
        /// starts at 25.
        /// </summary>
        int JumpCD = 25;

        public Cat(Room ObjectRoom, Vector2 Spawn, bool pinata_present = false) : base(ObjectRoom, new Vector2(60, 50), Spawn)
        {
            idle = new Sprite(cat_idle);
            // A pinata changes which sleeping sprite is used.
            if (pinata_present)
            {
                sleep = new Sprite(cat_sleep2);
            }
            else
            {
                sleep = new Sprite(cat_sleep);
            }
            charge_jump = new Sprite(cat_charge_jump);
            rise = new Sprite(cat_rise);
            fall = new Sprite(cat_fall);

            CurrentSprite = idle;

            Gravity = 1;
        }
        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            cat_idle = new Sprite(Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shopkeeper/cat_idle"), 1, 1);
            cat_sleep= new Sprite(2, 85, 45, 500, Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shopkeeper/cat_sleep"), 1, true, false, 1, 0, 0);
            cat_sleep2 = new Sprite(2, 97, 84, 500, Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shopkeeper/cat_sleep2"), 1, true, false, 1, 0, 0);
            cat_charge_jump = new Sprite(Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shopkeeper/cat_charge"), 1, 1);
            cat_rise = new Sprite(Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shopkeeper/cat_rise"), 1, 1);
            cat_fall = new Sprite(Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shopkeeper/cat_fall"), 1, 1);
            meow = Content.Load<SoundEffect>("shopkeeper/meow");
        }


        public override void Update(GameTime gameTime, World world, Player player)
        {
            if(JumpCD > 0)
            {
                JumpCD--;
            }

            if (player.has_catfood)
            {
                // A charge ends in a jump once the 40-frame cooldown runs out. A grounded cat with
                // no cooldown otherwise returns to idle.
                if (CurrentSprite == charge_jump && JumpCD == 0)
                {
                    Jump(player.FeetPosition);
                }
                else if (IsOnGround(world) && JumpCD == 0)
                {
                    CurrentSprite = idle;
                }
                if (IsOnGround(world) && CurrentSprite == idle)
                {
                    // The cat only winds up a jump when the player is more than 250 away.
                    if ((player.FeetPosition - FeetPosition).Length() > 250)
                    {
                        JumpCD = 40;
                        CurrentSprite = charge_jump;
                    }



                }

                if (IsOnGround(world))
                {
                    // While grounded the cat faces the player. In the air with no horizontal
                    // speed, it gets a push of 1 toward where it faces.
                    CurrentSprite.direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
                }
                else
                {
                    if (Velocity.X== 0)
                    {
                        ApplyForce(new Vector2(CurrentSprite.direction, 0));
                    }
                }
            }
            else
            {
                // Without cat food the cat sleeps every frame, overriding any other state.
                CurrentSprite = sleep;
            }
            // Rise and fall swap by the sign of the vertical velocity, and the cat turns toward
            // the player each time.
            if(CurrentSprite == rise && Velocity.Y > 0)
            {
                CurrentSprite = fall;
                CurrentSprite.direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
            }
            if(CurrentSprite == fall && Velocity.Y < 0)
            {
                CurrentSprite = rise;
                CurrentSprite.direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
            }

            foreach (Room room in world.Rooms)
            {
                foreach (PhysicalObject obj in room.Stuff)
                {
                    // Every shopkeeper in the world is switched to cheer unless it is hiding or
                    // already cheering.
                    if (obj is Shopkeeper)
                    {
                        Shopkeeper shopkeeper = (Shopkeeper)obj;
                        if (shopkeeper.CurrentSprite != Shopkeeper.cheer && shopkeeper.CurrentSprite != Shopkeeper.hide)
                        {
                            shopkeeper.CurrentSprite = Shopkeeper.cheer;
                        }
                        // Contains requires the cat's whole hurtbox inside the shopkeeper's
                        // hurtbox, not just an overlap.
                        if (obj.Hurtbox.Contains(Hurtbox))
                        {
                            shopkeeper.CurrentSprite = Shopkeeper.hug;
                            ObjectRoom.RemovedStuff.Add(this);
                            SecretMask mask = new SecretMask(24, shopkeeper.Hurtbox.Center.ToVector2() + new Vector2(0, -110), ObjectRoom);
                            ObjectRoom.NewStuff.Add(mask);
                            mask.ApplyForce(new Vector2(-3, -13));
                            Room.RemoveMissingCatFurniture();
                            player.ChangeCorruption(-0.3f);
                        }
                    }
                    // With a pinata in the same room, the grounded cat jumps at a point 100 above
                    // the pinata's feet.
                    if(obj as BirdPinata !=null)
                    {
                        if(obj.ObjectRoom == ObjectRoom && IsOnGround(world))
                        {
                            Jump(obj.FeetPosition - new Vector2(0, 100));
                        }
                    }
                }
            }
            // The frame is advanced after all state changes, so a newly chosen sprite animates
            // this frame.
            CurrentSprite.UpdateFrame(gameTime);
            base.Update(gameTime, world, player);
        }

        void Jump(Vector2 Goal)
        { 
            // The third argument is 0.05 times r.Next(0, 10).
            SoundEffectPlayer.Play(meow, 1, 0.05f * r.Next(0, 10));
            // Push is a unit direction toward the goal.
            Vector2 Push = Vector2.Normalize(Goal - FeetPosition);
            CurrentSprite = rise;
            CurrentSprite.direction = Math.Sign(Goal.X - FeetPosition.X);
            if(Push.X > 8)
            {
                Push.X = 8;
            }
            if (Push.X < -8)
            {
                Push.X = -8;
            }
            // The vertical part is scaled by 2.2 and never points down.
            Push.Y *= 2.2f;
            if(Push.Y > 0)
            {
                Push.Y = 0;
            }
            else if(Push.Y * 12 < Goal.Y - FeetPosition.Y)
            {
                Push.Y = -(FeetPosition.Y - Goal.Y) / 12;
            }
            if(Push.Y < -25)
            {
                Push.Y = -25;
            }
            // A fixed 15 of upward push is added on top.
            ApplyForce(12f * Push + new Vector2(0, -15));
        }
        
    }
}
