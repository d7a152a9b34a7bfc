/*
 * A roadside stop that turns on after a random delay. While on, it sends a train Car in its
 * direction when the player or an enemy moving that way passes it. The stored direction is the
 * negated constructor argument. Update counts the cooldown down, switches on with four animation
 * cycles, and counts a cycle at each frame event 3. WaitNext switches the stop off and picks a new
 * delay, either after four cycles with no train or right after SpawnTrain queues a type-2 Car 150
 * ahead.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    class TrainStop : PhysicalObject
    {
        bool On;
        public int direction;
        /// <summary>
        /// Frames until the stop switches on. While on, it keeps counting down from 20.
        /// </summary>
        public int cooldown;
        /// <summary>
        /// Animation cycles left before the stop gives up. It is decremented at frame event 3.
        /// </summary>
        public int anim_cycles_left;

        Sprite onSprite;
        Sprite offSprite;

        public TrainStop(Vector2 Spawn, Room ObjectRoom, int direction = -1) : base(ObjectRoom, new Vector2(43, 235), Spawn)
        {
            // The stop faces and fires opposite to the direction argument.
            this.direction = -direction;
            onSprite = new Sprite(train_stop_on);
            onSprite.direction = this.direction;

            offSprite = new Sprite(train_stop_off);
            offSprite.direction = this.direction;

            CurrentSprite= offSprite;
            CurrentSprite.ResetAnimation();

            Gravity = 1;
            // Stops start after a random delay, so they do not all light up together.
            cooldown = r.Next(80, r.Next(150, 400));
            On = false;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            if (cooldown > 0)
            {
                cooldown--;
            }

            if (!On)
            {
                if (cooldown == 0)
                {
                    On = true;
                    anim_cycles_left = 4;
                    cooldown = 20;
                }
            }
            else
            {
                // The sound plays on the first frame of a cycle, and only with the player within
                // 700 horizontally.
                if(CurrentSprite.firstFrame && Math.Abs(player.FeetPosition.X - FeetPosition.X) < 700)
                {
                    SoundEffectPlayer.Play(trainstop_sound, 0.4f, 0.0f);
                }
                if (CurrentSprite.frame_event == 3)
                {
                    anim_cycles_left--;
                }

                if (anim_cycles_left == 0)
                {
                    WaitNext();
                }
                else if(cooldown < 147)
                {
                    bool spawned_for_player = false;
                    // The player must face the stop's direction or be rolling, and must be moving
                    // that way.
                    if (player.PlayerDirection == direction || player.CurrentState == Player.PlayerState.roll)
                    {
                        if(player.Velocity.X * direction> 0)
                        {
                            // The player's centre is inside the stop, or it crossed the stop's X
                            // this frame. Example: stop X 500, centre 505 and velocity 10 give
                            // signs +1 and -1, whose product is -1.
                            if (Hurtbox.Contains(player.Hurtbox.Center.ToVector2()) || ((Math.Sign(player.Hurtbox.Center.X - FeetPosition.X) * Math.Sign(player.Hurtbox.Center.X - player.Velocity.X - FeetPosition.X) == -1)))
                            {
                                // The vertical test uses the stop's X with the player's centre
                                // height.
                                if(Hurtbox.Contains(new Vector2(FeetPosition.X, player.Hurtbox.Center.Y)))
                                {
                                    SpawnTrain();
                                    WaitNext();
                                    spawned_for_player = true;
                                }

                            }
                        }                      
                    }

                    // Enemies are checked only when the player did not already fire a train, and
                    // every room's Stuff is scanned.
                    if (!spawned_for_player)
                    {
                        foreach(Room room in world.Rooms)
                        {
                            foreach(PhysicalObject obj in room.Stuff)
                            {
                                if (obj as Ennemy != null)
                                {
                                    // WaitNext switches the stop off, so the first such enemy fires
                                    // the only train.
                                    if(On && obj.Velocity.X * direction > 0 && Hurtbox.Contains(obj.Hurtbox.Center))
                                    {
                                        SpawnTrain();
                                        WaitNext();
                                    }

                                }
                            }
                        }
                    }
                }


            }
            // The sprite is picked after the state logic, so a switch shows on this same frame.
            if (On) { CurrentSprite = onSprite; } else { CurrentSprite = offSprite; }

            CurrentSprite.UpdateFrame(gameTime);

            base.Update(gameTime, world, player);
        }

        void WaitNext()
        {
            On= false;
            cooldown = r.Next(100, r.Next(120, 330));
        }
        void SpawnTrain()
        {
            SoundEffectPlayer.Play(train_sound, 1, 0);
            // The train spawns 150 ahead of the feet as type 2, moving in the stop's direction.
            ObjectRoom.NewStuff.Add(new Car(FeetPosition + new Vector2(150 * direction, 0), ObjectRoom, 2, direction));
        }
    }
}
