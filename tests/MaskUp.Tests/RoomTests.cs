/*
 * Checks how World builds, links and loads rooms, and the layout rules that pool, tutorial and
 * shop rooms keep. Most tests build a run by hand with NewRun, apart from the fixture's game, and
 * move it with CrossExit, which JobTests also uses. StandsOnGround and AssertWalkable are the
 * shared geometric checks: a person-sized box that is free of ground yet touches it just below,
 * and a floor with no gaps between the doors. Only the last test reads the fixture's running game.
 * The tutorial test changes Translator's language and sets it back at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
using Xunit;

namespace MaskUp.Tests
{
    /// <summary>
    /// In the "game" collection, so these tests don't run in parallel with other classes that
    /// change statics such as Translator.
    /// </summary>
    [Collection("game")]
    public class RoomTests
    {
        readonly GameFixture fixture;

        public RoomTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A run started the way Game1.InitGame starts one.
        /// </summary>
        static (Player player, World world) NewRun()
        {
            // The player starts in a bedrock room with ID 0. Constructing the World with it moves
            // the player into room 1 and builds the rooms around it, as the first test checks.
            var player = new Player(new Room(0, Room.Theme.bedrock));
            return (player, new World(player, false));
        }

        /// <summary>
        /// Moves the player just past the current room's Exit and lets the world react.
        /// </summary>
        internal static void CrossExit(Player player, World world)
        {
            // One unit right of the Exit and one up, so the feet are past the door and above the
            // floor's top edge. A single update lets World switch rooms and load or unload ground.
            player.FeetPosition = player.ObjectRoom.Exit + new Vector2(1, -1);
            world.Update(new GameTime(), player);
        }

        /// <summary>
        /// A human-sized box standing at feet, and whether loaded ground lies right under it.
        /// </summary>
        static bool StandsOnGround(World world, Vector2 feet)
        {
            // 60 wide and 110 tall, centred on the feet and reaching up from them. Feet at (300,
            // -10) give x 270 to 330 and y -120 to -10.
            var box = new Rectangle((int)feet.X - 30, (int)feet.Y - 110, 60, 110);
            // Free where it stands but colliding when shifted 2 down, meaning ground lies within 2
            // units under the feet.
            return !world.CheckCollision(box, Vector2.Zero) && world.CheckCollision(box, new Vector2(0, 2));
        }

        /// <summary>
        /// The floor (walls aside) runs without a hole from the Entrance to the Exit, and both doors
        /// sit on it.
        /// </summary>
        static void AssertWalkable(Room room)
        {
            // Keeps ground pieces whose top is less than 1000 above the Entrance. Tall pieces
            // starting higher, such as walls reaching up 3000, are dropped, and the rest are
            // sorted left to right for the gap check.
            var floor = room.Ground.Where(r => r.Top > room.Entrance.Y - 1000).OrderBy(r => r.Left).ToList();
            // The Entrance must lie on a piece's top with the left edge inclusive, and the Exit
            // with the right edge inclusive, so a door at a piece's very end still counts.
            Assert.Contains(floor, r => r.Top == (int)room.Entrance.Y && r.Left <= room.Entrance.X && room.Entrance.X < r.Right);
            Assert.Contains(floor, r => r.Top == (int)room.Exit.Y && r.Left < room.Exit.X && room.Exit.X <= r.Right);
            Assert.True(room.Exit.X > room.Entrance.X, $"room {room.ID}: Exit is not right of the Entrance");
            // Each piece must start at or before the previous one's right edge. Pieces spanning 0
            // to 2000 and 2000 to 3000 touch and pass, while one starting at 2001 reports a hole
            // at x 2000.
            for (int i = 1; i < floor.Count; i++)
                Assert.True(floor[i].Left <= floor[i - 1].Right, $"room {room.ID}: hole in the floor at x {floor[i - 1].Right}");
            Assert.NotEmpty(room.CameraAnchors);
            // Comparing with a sorted copy checks that the anchors are already in ascending X
            // order without changing the list.
            Assert.Equal(room.CameraAnchors.OrderBy(a => a.X).ToList(), room.CameraAnchors);
        }

        [Fact]
        public void WorldBuildsTheFirstRoomsAndLinksThemEntranceToExit()
        {
            var (player, world) = NewRun();
            Room first = player.ObjectRoom;

            // The first room has ID and index 1 and no enemies. The white room with ID 96 comes
            // before it, and their shared door puts the player on ground.
            Assert.Equal(1, first.ID);
            Assert.Equal(1, first.index);
            Assert.DoesNotContain(first.Stuff, o => o is Ennemy);
            Assert.Equal(96, first.PreviousRoom.ID);
            Assert.Equal(first.Entrance, first.PreviousRoom.Exit);
            Assert.True(StandsOnGround(world, player.FeetPosition));

            // Before each of eight crossings, the room ahead is checked for two-way links, a
            // shared door position, an index one higher and a walkable floor. This shows rooms are
            // always built at least one ahead of the player.
            for (int i = 0; i < 8; i++)
            {
                Room room = player.ObjectRoom;
                Room next = room.NextRoom;
                Assert.Same(room, next.PreviousRoom);
                Assert.Equal(room.Exit, next.Entrance);
                Assert.Equal(room.index + 1, next.index);
                AssertWalkable(next);

                CrossExit(player, world);
                Assert.Same(next, player.ObjectRoom);
            }
        }

        [Fact]
        public void GroundLoadsAsThePlayerCrossesIntoARoom()
        {
            // Right after NewRun only one room ahead exists: the second has no next room yet, and
            // the ground of both rooms is loaded.
            var (player, world) = NewRun();
            Room first = player.ObjectRoom;
            Room second = first.NextRoom;
            Assert.Null(second.NextRoom);
            Assert.All(first.Ground, r => Assert.Contains(r, world.LoadedWorldHitbox));
            Assert.All(second.Ground, r => Assert.Contains(r, world.LoadedWorldHitbox));

            // Crossing into the second room builds the third and loads its ground.
            CrossExit(player, world);

            Assert.Same(second, player.ObjectRoom);
            Room third = second.NextRoom;
            Assert.NotNull(third);
            Assert.All(third.Ground, r => Assert.Contains(r, world.LoadedWorldHitbox));
            Assert.True(StandsOnGround(world, second.Entrance));
            Assert.True(StandsOnGround(world, third.Entrance));

            // One more crossing drops the ground two rooms back and loads the room ahead of the
            // third.
            CrossExit(player, world);

            Assert.Same(third, player.ObjectRoom);
            Assert.All(first.Ground, r => Assert.DoesNotContain(r, world.LoadedWorldHitbox));
            Assert.All(third.NextRoom.Ground, r => Assert.Contains(r, world.LoadedWorldHitbox));

            // Walking back through the Entrance loads the room behind again.
            player.FeetPosition = third.Entrance - new Vector2(1, 1);
            // One update moves the player back into the second room and reloads the first room's
            // ground.
            world.Update(new GameTime(), player);
            Assert.Same(second, player.ObjectRoom);
            Assert.All(first.Ground, r => Assert.Contains(r, world.LoadedWorldHitbox));
        }

        /// <summary>
        /// Each tutorial number comes with the prefix its text keys must start with.
        /// </summary>
        [Theory]
        [InlineData(1, "S_")]
        [InlineData(2, "H_")]
        [InlineData(3, "B_")]
        [InlineData(4, "C_")]
        [InlineData(5, "BB_")]
        public void TutorialRoomPutsThePlayerOnItsFloorAndEndsInItsFlag(int n, string keys)
        {
            var (player, world) = NewRun();

            // LoadTuto replaces the player's room; its ID is 1000 plus the tutorial number.
            world.LoadTuto(n);

            Room room = player.ObjectRoom;
            Assert.Equal(1000 + n, room.ID);
            // The same box as StandsOnGround, but the probe reaches 100 down, so the floor only
            // has to be within 100 units of the feet.
            var box = new Rectangle((int)player.FeetPosition.X - 30, (int)player.FeetPosition.Y - 110, 60, 110);
            Assert.False(world.CheckCollision(box, Vector2.Zero));
            Assert.True(world.CheckCollision(box, new Vector2(0, 100)));

            // Exactly one flag, whose private TutorialID is the tutorial number. No object stands
            // right of it, and it sits on a ground piece's top.
            Flag flag = Assert.Single(room.Stuff.OfType<Flag>());
            Assert.Equal(n, typeof(Flag).GetField("TutorialID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(flag));
            Assert.All(room.Stuff, o => Assert.True(o.FeetPosition.X <= flag.FeetPosition.X));
            Assert.Contains(room.Ground, r => r.Top == (int)flag.FeetPosition.Y && r.Left <= flag.FeetPosition.X && flag.FeetPosition.X < r.Right);

            var texts = room.furniture.OfType<TutorialText>().ToList();
            Assert.NotEmpty(texts);
            FieldInfo key = typeof(TutorialText).GetField("key", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.All(texts, t =>
            {
                Assert.StartsWith(keys, (string)key.GetValue(t));
                Assert.True(t.FeetPosition.X < flag.FeetPosition.X);
            });

            // No text runs into the next in any language, at the size TutorialText draws them.
            string language = Translator.Game_Language;
            foreach (string l in new[] { "English", "français", "Türkçe" })
            {
                Translator.Game_Language = l;
                Translator.InitDicts();
                for (int i = 1; i < texts.Count; i++)
                {
                    // Each text is compared with the one before it in furniture order. Its end is
                    // its x plus its translated width at scale 0.4: a 500-wide string at x 1000
                    // ends at 1200, so the next text must start beyond 1200.
                    float end = texts[i - 1].FeetPosition.X + 0.4f * Furniture.ElnevoFont.MeasureString(Translator.Translate((string)key.GetValue(texts[i - 1]))).X;
                    Assert.True(end < texts[i].FeetPosition.X, $"{l}: {key.GetValue(texts[i - 1])} runs into {key.GetValue(texts[i])}");
                }
            }
            Translator.Game_Language = language;
            Translator.InitDicts();
        }

        [Fact]
        public void JuiceThePlayerShedsFadesWithinItsRoom()
        {
            var (player, world) = NewRun();
            // LoseJuice is private, so it is called by reflection with an amount of 0 and a
            // direction of (0, -5). The test only needs it to shed JuiceParticles.
            typeof(Player).GetMethod("LoseJuice", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(player, new object[] { 0f, new Vector2(0, -5), false, 0.5f, 0.5f, false });
            var juice = player.ObjectRoom.Particles.OfType<JuiceParticle>().ToList();
            Assert.NotEmpty(juice);

            // After 35 world updates, none of those particles remains in any room's particles,
            // objects or pending new objects.
            for (int i = 0; i < 35; i++)
                world.Update(new GameTime(), player);

            Assert.All(world.Rooms, r => Assert.Empty(r.Particles.Intersect(juice)));
            Assert.All(world.Rooms, r => Assert.Empty(r.Stuff.Concat(r.NewStuff).Intersect(juice)));
        }

        /// <summary>
        /// Pool room IDs with a theme World's pools give them.
        /// </summary>
        static IEnumerable<(int id, Room.Theme theme)> PoolRooms()
        {
            Room.Theme[] biomes = { Room.Theme.pipe, Room.Theme.lab, Room.Theme.plant, Room.Theme.car };
            // IDs 1 to 77 cycle the biomes by id mod 4: id 1 gets lab, 2 plant, 3 car, 4 pipe.
            for (int id = 1; id <= 77; id++)
                yield return (id, biomes[id % 4]);
            for (int id = 130; id <= 172; id++)
                yield return (id, Room.Theme.lab);
            for (int id = 250; id <= 289; id++)
                yield return (id, Room.Theme.plant);
            for (int id = 300; id <= 333; id++)
                yield return (id, Room.Theme.car);
            for (int id = 401; id <= 426; id++)
                yield return (id, Room.Theme.mess);
            for (int id = 2400; id <= 2424; id++)
                yield return (id, Room.Theme.mess);
        }

        [Fact]
        public void PoolRoomsAreWalkableAndHoldEveryEnemyAndWhatCorruptionSwaps()
        {
            // Each pool room is built from its ID and theme alone, without a World.
            var rooms = PoolRooms().Select(t => new Room(t.id, t.theme)).ToList();

            foreach (Room room in rooms)
                AssertWalkable(room);

            // GetType gives exact runtime types, so each listed enemy type must itself be placed
            // in some pool room; a subclass doesn't count for its base.
            var placed = rooms.SelectMany(r => r.Stuff).Select(o => o.GetType()).ToHashSet();
            foreach (Type enemy in new[] { typeof(Dog), typeof(BigDog), typeof(Bear), typeof(BombGuy), typeof(Drone), typeof(ShootGuy), typeof(EnnemyGuy), typeof(HeartGuy) })
                Assert.Contains(enemy, placed);

            Assert.Contains(rooms, r => r.theme == Room.Theme.lab && r.Stuff.Any(o => o is Tube));
            Assert.Contains(rooms, r => r.theme == Room.Theme.plant && r.Stuff.Any(o => o is Flower));
            Assert.Contains(rooms, r => r.theme == Room.Theme.car && r.Stuff.Any(o => o is StopLight));

            // Corrupting a lab room swaps its tubes; uncorrupting swaps them back.
            Room lab = rooms.First(r => r.theme == Room.Theme.lab && r.Stuff.Any(o => o is Tube));
            // For this lab room, Corrupt puts ExplodingTubes straight into Stuff, while Uncorrupt
            // queues their removal in RemovedStuff and a plain Tube in NewStuff.
            lab.Corrupt();
            Assert.Contains(lab.Stuff, o => o is ExplodingTube);
            lab.Uncorrupt();
            Assert.All(lab.Stuff.OfType<ExplodingTube>(), t => Assert.Contains(t, lab.RemovedStuff));
            Assert.Contains(lab.NewStuff, o => o is Tube && !(o is ExplodingTube));
        }

        [Fact]
        public void ShopDispensersLandOnItsFloor()
        {
            var shop = new Shop(false);

            Assert.Single(shop.Stuff.OfType<Shopkeeper>());
            Assert.Equal(2, shop.Stuff.OfType<Dispenser>().Count());
            // The shop's floor piece has its top at 0 and covers x 600 through 850 and x 1070.
            Assert.Contains(shop.Ground, r => r.Top == 0 && r.Left <= 600 && 850 < r.Right && r.Left <= 1070 && 1070 < r.Right);
        }

        [Fact]
        public void AShopCorruptedAndUncorruptedGetsItsDispensersPricesBack()
        {
            var shop = new Shop(false);
            var dispensers = shop.Stuff.OfType<Dispenser>().ToList();
            (dispensers[0].Price, dispensers[1].Price) = (105, 30);

            // Corrupt(true) queues two CorruptedDispensers in NewStuff. The test moves them into
            // Stuff itself so Uncorrupt finds them, then expects new Dispensers in NewStuff with
            // the prices in the same order.
            shop.Corrupt(true);
            var corrupted = shop.NewStuff.OfType<CorruptedDispenser>().ToList();
            Assert.Equal(2, corrupted.Count);
            shop.Stuff = corrupted.Cast<PhysicalObject>().ToList();
            shop.Uncorrupt();
            Assert.Equal(new[] { 105, 30 }, shop.NewStuff.OfType<Dispenser>().Select(d => d.Price));
        }

        [Fact]
        public void SpreadFurnitureCanPutSeveralPiecesOnAFloor()
        {
            // Five white rooms get tutorial furniture. At least one must end with more pieces than
            // ground rectangles, showing a single floor can hold several.
            var rooms = Enumerable.Range(0, 5).Select(i => new Room(96, Room.Theme.white)).ToList();
            foreach (Room room in rooms)
                room.GetFurniture(Room.Theme.tuto, 1000, true);
            Assert.Contains(rooms, r => r.furniture.Count > r.Ground.Count);
        }

        [Fact]
        public void StartedGameStandsThePlayerOnAFloor()
        {
            // After sixty frames of the fixture's running game, its player's hurtbox shifted 3
            // down must meet ground.
            fixture.Step(60);

            Game1 game = fixture.Game;
            var world = fixture.World;
            Assert.True(world.CheckCollision(game.player.Hurtbox, new Vector2(0, 3)));
        }
    }
}
