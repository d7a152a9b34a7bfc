/*
 * A short-lived hazard whose type picks the sprites and hurtbox: 200x130 for type 1 and 200x180
 * for other types. Each Update advances the animation, pushes the car up at frame event 4 and
 * damages the player on overlap. It also knocks enemies, breaks juice boxes and breaks tubes that
 * it touches in any room. When the animation is over, the car queues itself for removal and drops
 * a debris particle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Car : PhysicalObject
    {
        int type; //1 : "taxi jump". 2: "train"
        int direction;

        Sprite particle;

        /// <summary>
        /// The hurtbox height depends on type.
        /// </summary>
        public Car(Vector2 Position, Room SpawnRoom, int type=1, int direction=1) : base(SpawnRoom, type == 1 ? new Vector2(200, 130) : new Vector2(200, 180), Position)
        {
            this.type= type;
            this.direction= direction;

            if (type == 1)
            {
                CurrentSprite = new Sprite(StopLight.car_jump);
                particle = new Sprite(StopLight.car_particle);
            }
            else
            {
                CurrentSprite = new Sprite(train);
                particle = new Sprite(train_particle);
            }

            CurrentSprite.direction = direction;
            particle.direction= direction;

            CurrentSprite.ResetAnimation();
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            CurrentSprite.UpdateFrame(gameTime);
            // Each frame that reports event 4 adds an upward force of 5.
            if(CurrentSprite.frame_event == 4)
            {
                ApplyForce(new Vector2(0, -5));
            }

            if (player.Hurtbox.Intersects(Hurtbox))
            {
                player.Damage(this);
            }

            // Every room's Stuff is scanned, not only the car's own room.
            foreach (Room r in world.Rooms)
            {
                foreach (PhysicalObject po in r.Stuff)
                {
                    if (po.Hurtbox.Intersects(Hurtbox))
                    {
                        if (po as Ennemy != null)
                        {
                            (po as Ennemy).Knock(this.Hurtbox, world, player);
                        }
                        else if(po as JuiceBox != null)
                        {
                            (po as JuiceBox).Break(world);
                        }
                        else if (po as Tube != null)
                        {
                            (po as Tube).Break(new Vector2(0, -2));
                        }
                    }
                }
            }
            if (CurrentSprite.isOver)
            {
                // Removal is queued through RemovedStuff. The debris starts 30 ahead of and 40
                // below the feet and is thrown in the facing direction.
                ObjectRoom.RemovedStuff.Add(this);
                ObjectRoom.Particles.Add(new Debris(FeetPosition + new Vector2(direction*30, 40), ObjectRoom, particle, new Vector2(direction * 2, 4), 0.5f, 200));
            }

            // base.Update still runs on the frame the removal is queued.
            base.Update(gameTime, world, player);
        }
    }
}
