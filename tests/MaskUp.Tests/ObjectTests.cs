using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace MaskUp.Tests
{
    /// <summary>
    /// Objects of the game in the white room, loaded into a World as in PhysicalObjectTests, with
    /// a player standing far off. The content the objects draw with comes from the fixture.
    /// </summary>
    [Collection("game")]
    public class ObjectTests
    {
        readonly GameFixture fixture;
        readonly Room room = new Room(96, Room.Theme.white);
        readonly World world = (World)RuntimeHelpers.GetUninitializedObject(typeof(World));
        readonly Player player = new Player(new Room(0, Room.Theme.bedrock));

        public ObjectTests(GameFixture fixture)
        {
            this.fixture = fixture;
            world.LoadedWorldHitbox = new List<Rectangle>(room.Ground);
            world.Rooms = new List<Room> { room };
            player.FeetPosition = new Vector2(-5000, -5000);
            player.UpdateHurtbox();
        }

        [Fact]
        public void AThrownBombsExplosionKnowsItsThrower()
        {
            var thrower = new BombGuy(new Vector2(500, 0), room);
            var bomb = new Bomb(new Vector2(1000, 0), room, Vector2.Zero, thrower);
            bomb.Explose();

            Assert.Same(thrower, room.NewStuff.OfType<Explosion>().Single().owner);
        }

        [Fact]
        public void ABlastThrowsATubesGlassAwayFromItself()
        {
            var tube = new Tube(new Vector2(1000, 0), room);
            room.Stuff.Add(tube);
            var blast = new Explosion(room, new Vector2(120, 120), new Vector2(940, 0), null);
            int before = room.Particles.Count;
            blast.Update(new GameTime(), world, player);

            // A fifth of the 60 from the blast to the tube, plus at most 13 of scatter each way.
            var glass = room.Particles.Skip(before).ToList();
            Assert.Equal(7, glass.Count);
            Assert.All(glass, d => Assert.InRange(d.Velocity.X, 12 - 13, 12 + 13));
            Assert.Contains(tube, room.RemovedStuff);
        }

        [Fact]
        public void DebrisFromATextureLastsItsDisplayFrames()
        {
            var debris = new Debris(new Vector2(1000, -500), room, new Texture2D(fixture.Game.GraphicsDevice, 4, 4), Vector2.Zero, 0, 40, false);
            room.Particles.Add(debris);
            for (int i = 0; i < 25; i++)
                room.Update(new GameTime(), world, null);
            Assert.Contains(debris, room.Particles);

            for (int i = 0; i < 20; i++)
                room.Update(new GameTime(), world, null);
            Assert.DoesNotContain(debris, room.Particles);
        }

        [Fact]
        public void ADroneOverAPitHoversOverASolidObjectBelowIt()
        {
            // Past the white room's floor, which ends at x 2000, there is no ground at all.
            var drone = new Drone(new Vector2(3000, -300), room);
            var block = new PhysicalObject(room, new Vector2(100, 40), new Vector2(3000, -100)) { is_solid = true };
            room.Stuff.AddRange(new PhysicalObject[] { drone, block });

            var update = Task.Run(() => drone.Update(new GameTime(), world, player));
            Assert.True(update.Wait(TimeSpan.FromSeconds(10)), "the drone's update did not end");
            // The block's top is 160 below the drone's feet: the hurtbox meets it 161 lower, counted at 70%.
            Assert.Equal(112, typeof(Drone).GetField("DistanceBelowFeet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(drone));
        }
    }
}
