/*
 * A decorative bird that sits at a fixed landing point with no gravity, flies off when disturbed,
 * then removes itself. While perched, every Update checks four disturbances: leaving its perch, a
 * nearby fast-moving room object, a nearby fast player, or the referal object no longer being in
 * the room. Any one of these starts a 250-frame flight up and to the side, after which the bird is
 * queued for removal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Bird : PhysicalObject
    {
        PhysicalObject referal;
        Vector2 land_position;
        Sprite idle;
        Sprite fly;

        int direction;
        int fly_away_frames;


        public Bird(Room SpawnRoom, Vector2 SpawnPosition, PhysicalObject referal, Vector2 LandPosition) : base(SpawnRoom, new Vector2(40, 30), SpawnPosition, false)
        {
            this.referal = referal;
            idle = new Sprite(bird_idle);
            fly = new Sprite(bird_fly);

            CurrentSprite = idle;
            direction = -1;
            land_position = LandPosition;
            fly_away_frames = 0;
            CurrentSprite = idle;
            // Overrides the spawn position passed to the base constructor, so the bird always
            // starts on its landing point.
            FeetPosition = land_position;
            Gravity = 0;

        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            if (fly_away_frames > 0)
            {
                // During flight the velocity is forced to (direction, -5) every frame, and removal
                // is queued on the last counted frame, when the counter is 1.
                Velocity = new Vector2(direction, -5);
                if (fly_away_frames == 1)
                {
                    ObjectRoom.RemovedStuff.Add(this);
                }
                fly_away_frames -= 1;
            }
            else
            {
                // The perch is compared against land_position offset by the room's Entrance.
                if (!IsOnGround(world) & FeetPosition != land_position + ObjectRoom.Entrance)
                {
                    FlyAway();
                }
                bool referal_present = false;
                foreach (PhysicalObject p in ObjectRoom.Stuff)
                {
                    if (p == referal)
                    {
                        referal_present = true;
                    }

                    if (!(p is JuiceParticle)) // PREVENTS JUICES PARTICLES FROM MAKING BIRDS FLY AWAYS
                    {
                        // Any non-juice object within 300 px moving faster than 6 scares the bird;
                        // the player needs a speed above 10 at the same range.
                        if ((p.FeetPosition - FeetPosition).Length() < 300 && p.Velocity.Length() > 6)
                        {
                            FlyAway();
                        }
                    }
                }
                if ((player.FeetPosition - FeetPosition).Length() < 300 && player.Velocity.Length() > 10)
                {
                    FlyAway();
                }
                // The referal must appear in the room's Stuff on every frame; once it leaves that
                // list, the bird flies away.
                if (!referal_present)
                {
                    FlyAway();
                }
            }
            CurrentSprite.direction = direction;
            CurrentSprite.UpdateFrame(gameTime);
            base.Update(gameTime, world, player);
        }

        private void FlyAway()
        {
            CurrentSprite = fly;
            // Calling this again during flight restarts the 250-frame count.
            fly_away_frames = 250;
        }
    }
}
