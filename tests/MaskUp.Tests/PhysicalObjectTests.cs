using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
using Xunit;

namespace MaskUp.Tests
{
    /// <summary>
    /// PhysicalObject's movement in a real room: the white room the game puts before the first
    /// room, its floor's top at y 0 from x 0 to 2000, loaded into a World the way the game loads a
    /// room (its ground in LoadedWorldHitbox, the room in Rooms). No content or window is needed.
    /// </summary>
    public class PhysicalObjectTests
    {
        readonly Room room = new Room(96, Room.Theme.white);
        readonly World world = (World)RuntimeHelpers.GetUninitializedObject(typeof(World));

        void Load()
        {
            world.LoadedWorldHitbox = new List<Rectangle>(room.Ground);
            world.Rooms = new List<Room> { room };
        }

        void Run(int updates)
        {
            for (int i = 0; i < updates; i++)
                room.Update(new GameTime(), world, null);
        }

        [Fact]
        public void AnObjectFallsUnderGravityAndStopsOnTheGround()
        {
            Load();
            var box = new PhysicalObject(room, new Vector2(40, 40), new Vector2(1000, -300)) { Gravity = 1.1f };
            room.Stuff.Add(box);

            // Each update adds Gravity to the speed, then moves: 1.1 + 2.2 + ... + 11 after ten.
            Run(10);
            Assert.Equal(-300 + 1.1f * 55, box.FeetPosition.Y, 3);
            Assert.False(box.IsOnGround(world));

            Run(100);
            Assert.Equal(Vector2.Zero, box.Velocity);
            Assert.True(box.groundcollision);
            Assert.True(box.IsOnGround(world));
            // It stops short of the floor rather than in it, within the next gravity step.
            Assert.InRange(box.Hurtbox.Bottom, -1, 0);
            Assert.Equal(1000, box.FeetPosition.X);
        }

        [Fact]
        public void AnObjectBouncesOffAWallByItsFactor()
        {
            // A wall at the Exit, as the tutorial rooms close theirs.
            room.Ground.Add(new Rectangle((int)room.Exit.X, -3000, 300, 4000));
            Load();
            var ball = new PhysicalObject(room, new Vector2(40, 40), new Vector2(1900, -100))
            {
                Velocity = new Vector2(10, 0),
                WallBounceFactor = 0.5f,
            };
            room.Stuff.Add(ball);

            int updates = 0;
            while (!ball.wallcollision && updates < 50)
            {
                Run(1);
                updates++;
            }
            // It touched the wall at x 2000, turned back at half its speed and already moved by it.
            Assert.True(ball.wallcollision);
            Assert.Equal(-5f, ball.Velocity.X);
            Assert.Equal(1995, ball.Hurtbox.Right);

            float x = ball.FeetPosition.X;
            Run(1);
            Assert.Equal(x - 5, ball.FeetPosition.X);
            Assert.False(ball.wallcollision);
        }

        [Fact]
        public void TheHurtboxFollowsFeetPosition()
        {
            // Centred on the feet and reaching up from them.
            var thing = new PhysicalObject(room, new Vector2(50, 70), new Vector2(300, -10));
            Assert.Equal(new Rectangle(275, -80, 50, 70), thing.Hurtbox);

            // Attaching the room after another moves its objects onto the new place.
            var next = new Room(100, Room.Theme.white);
            var crate = new PhysicalObject(next, new Vector2(50, 70), new Vector2(300, -10));
            next.Stuff.Add(crate);
            next.PreviousRoom = room;
            next.SetEntrance();
            Assert.Equal(new Vector2(2300, -10), crate.FeetPosition);
            Assert.Equal(new Rectangle(2275, -80, 50, 70), crate.Hurtbox);

            // Set directly, the feet carry the hurtbox along on the next update.
            Load();
            room.Stuff.Add(thing);
            thing.FeetPosition = new Vector2(600.5f, -20);
            Run(1);
            Assert.Equal(new Rectangle(575, -90, 50, 70), thing.Hurtbox);
        }
    }
}
