/*
 * Drives player-facing behaviour through the shared GameFixture's running game: each test taps
 * screen points, steps frames, then reads the game's static state (MenuManager, Save, Game1) and
 * the current Player and World. The constructor swaps Game1.Service for a RecordingService, so
 * opened links and submitted scores land in lists the tests can check. Dispose puts back the
 * service captured when the instance was built. Because the game, menu state and save are
 * process-wide statics, the class sits in the "game" collection, so xUnit never runs it alongside
 * the other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MaskGame;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
using Xunit;

namespace MaskUp.Tests
{
    /// <summary>
    /// What the player does and sees change, through the game the fixture runs.
    /// </summary>
    [Collection("game")]
    public class JobTests : IDisposable
    {
        readonly GameFixture fixture;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds whatever service was
        /// installed before this test replaced it.
        /// </summary>
        readonly IGameService service = Game1.Service;
        readonly RecordingService recorder = new RecordingService();

        /// <summary>
        /// Each test starts a new run from the main menu, with its own record of the game service.
        /// </summary>
        public JobTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // The service is swapped before InitGame, so anything the new run reports is recorded.
            Game1.Service = recorder;
            fixture.Game.InitGame();
            // Forcing the main menu and rebuilding its components means the tap below is handled
            // by the main menu, not by a state a previous test left behind.
            MenuManager.State = MenuManager.MenuState.main;
            MenuManager.GetMenuComponents(MenuManager.State);
            fixture.Tap(new Vector2(640, 360));
        }

        /// <summary>
        /// Restores the earlier service, so tests outside this class don't record into this
        /// instance's lists.
        /// </summary>
        public void Dispose()
        {
            Game1.Service = service;
        }

        /// <summary>
        /// Re-implementing IGameService explicitly maps only OpenLink and SubmitScore to this class
        /// when called through the interface. Every other interface member keeps FakeGameService's
        /// implementation.
        /// </summary>
        class RecordingService : FakeGameService, IGameService
        {
            public readonly List<string> Links = new List<string>();
            public readonly List<(int, World.RunType)> Scores = new List<(int, World.RunType)>();

            void IGameService.OpenLink(string s) => Links.Add(s);
            void IGameService.SubmitScore(int score, World.RunType run_type) => Scores.Add((score, run_type));
        }

        /// <summary>
        /// Read anew on each use because starting a run or choosing a mask replaces the game's
        /// player, which the tests check with NotSame.
        /// </summary>
        Player Player => fixture.Game.player;

        /// <summary>Steps until the condition holds, at most a few seconds of play.</summary>
        void StepUntil(Func<bool> condition)
        {
            // The condition is checked before each frame, so one that already holds costs no step.
            // After 600 single steps the final assert re-checks it, so a timeout fails the test
            // instead of passing through.
            for (int i = 0; i < 600 && !condition(); i++)
                fixture.Step(1);
            Assert.True(condition());
        }

        [Fact]
        public void TheLoadingScreensButtonsOpenTheirAddresses()
        {
            Game1 game = fixture.Game;
            // With ContentLoaded false the taps reach the loading screen's buttons. The flag is
            // set back before the assert, so a failing comparison still leaves it true. The
            // expected list must follow the button order in the array.
            Game1.ContentLoaded = false;
            foreach (Button b in new[] { game.twitter, game.itch, game.telegram, game.discord })
                fixture.Tap(b.Position);
            Game1.ContentLoaded = true;

            Assert.Equal(new[] { "https://twitter.com/example_studio", "https://studio.example", "https://t.me/example_channel", "https://discord.gg/example" }, recorder.Links);
        }

        [Fact]
        public void ADoubleTapTakesAnEnemysLifeAndCountsTheKill()
        {
            var world = fixture.World;
            // Waits until the player has a form other than unhabited and is idle before placing
            // the enemy and tapping.
            StepUntil(() => Player.CurrentForm != Player.PlayerForm.unhabited && Player.CurrentState == Player.PlayerState.idle);
            // Placed 150 to the right of and 1 above the player's feet, with one life, so a single
            // hit brings life to 0.
            var guy = new EnnemyGuy(Player.FeetPosition + new Vector2(150, -1), Player.ObjectRoom, true) { life = 1 };
            Player.ObjectRoom.Stuff.Add(guy);

            // Two taps at the same point make the double tap the test is named for.
            fixture.Tap(new Vector2(1000, 400));
            fixture.Tap(new Vector2(1000, 400));
            StepUntil(() => world.KillCount == 1);

            // The kill is checked four ways: life at zero, the first entry of EnnemiesKilled, the
            // enemy gone from the room's Stuff, and a Corpse in the room.
            Assert.Equal(0, guy.life);
            Assert.Equal(1, world.EnnemiesKilled[0]);
            Assert.DoesNotContain(guy, Player.ObjectRoom.Stuff);
            Assert.Contains(Player.ObjectRoom.Stuff, o => o is Corpse);
        }

        [Fact]
        public void ATouchedMaskIsUnlockedAndChosenInTheMaskMenuStartsARunWearingIt()
        {
            // Mask 13 is locked and notifications cleared first, because the save and menu are
            // shared; the assertions then prove the touch caused the unlock and the single
            // notification.
            Save.Instance.MasksUnlock[13] = false;
            MenuManager.Notifications.Clear();
            var mask = new SecretMask(13, Player.FeetPosition, Player.ObjectRoom);
            Player.ObjectRoom.Stuff.Add(mask);
            // The mask sits at the player's feet, and two frames are enough in this test for it to
            // be collected and removed.
            fixture.Step(2);

            Assert.True(Save.Instance.MasksUnlock[13]);
            Assert.Single(MenuManager.Notifications);
            Assert.DoesNotContain(mask, Player.ObjectRoom.Stuff);

            // Switching to mask 0 first makes the later sprite check reflect the menu's choice
            // rather than a mask already worn.
            Player.ChangeMask(0);
            Player before = Player;
            MenuManager.State = MenuManager.MenuState.masks;
            MenuManager.GetMenuComponents(MenuManager.State);
            // DisplayedMasks and ButtonList are private statics read by reflection. The button
            // tapped is the one at mask 13's index in DisplayedMasks, so the test relies on the
            // two lists being parallel.
            var shown = (List<Mask>)typeof(MenuManager).GetField("DisplayedMasks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var buttons = (List<Button>)typeof(MenuManager).GetField("ButtonList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            fixture.Tap(buttons[shown.FindIndex(m => m.ID == 13)].Position);

            // Choosing the mask closes the menu and starts a new run: a different Player instance
            // wearing mask 13's sprite.
            Assert.Equal(MenuManager.MenuState.closed, MenuManager.State);
            Assert.NotSame(before, Player);
            Assert.Same(Mask.GetMask(13).sprite, Player.MaskSprite);
        }

        [Fact]
        public void ADispenserDrawsThePlayersJuiceUpToItsPriceThenReleasesItsObjectOnce()
        {
            Room room = Player.ObjectRoom;
            // Juice is read after the 30 frames and just before the dispenser appears, so only the
            // dispenser's draw accounts for the difference of 5.
            fixture.Step(30);
            var flower = new Flower(room, Vector2.Zero);
            // The flower is handed to the dispenser but not added to the room; only its release
            // should add it.
            var dispenser = new Dispenser(room, Player.FeetPosition, flower, 5, new Vector2(500, -1));
            room.Stuff.Add(dispenser);
            float juice = Player.juice;

            StepUntil(() => dispenser.gave_object);
            // After 120 more frames, Single shows the flower was added once and not again on later
            // updates. The juice comparison is rounded to one decimal place.
            fixture.Step(120);

            Assert.Equal(juice - 5, Player.juice, 1);
            Assert.Single(room.Stuff, o => o == flower);
        }

        [Fact]
        public void TagsTriggeredInOrderPutADarkShopAfterTheThirdTagsRoom()
        {
            var world = fixture.World;
            // next is kept so the test can show the shop is spliced between room and next.
            Room room = Player.ObjectRoom, next = room.NextRoom;
            // Each tag takes the one before it as its predecessor, making the chain t1, t2, t3,
            // spaced 400 apart.
            var t1 = new Tag(room, new Vector2(400, 0));
            var t2 = new Tag(room, new Vector2(800, 0), t1);
            var t3 = new Tag(room, new Vector2(1200, 0), t2);
            room.Stuff.AddRange(new[] { t1, t2, t3 });

            // Moves the feet onto the tag, refreshes the hurtbox that collisions read, then runs
            // one world update.
            void Touch(Tag tag)
            {
                Player.FeetPosition = tag.FeetPosition;
                Player.UpdateHurtbox();
                world.Update(new GameTime(), Player);
            }
            // Touching the last tag alone, out of order, leaves the room's next room unchanged.
            Touch(t3);
            Assert.Same(next, room.NextRoom);

            Touch(t1);
            Touch(t2);
            Touch(t3);
            // In order, the third touch inserts a DarkShop. It is linked both ways on each side,
            // and next's Entrance now matches the shop's Exit.
            DarkShop shop = Assert.IsType<DarkShop>(room.NextRoom);
            Assert.Same(room, shop.PreviousRoom);
            Assert.Same(next, shop.NextRoom);
            Assert.Same(shop, next.PreviousRoom);
            Assert.Equal(shop.Exit, next.Entrance);
        }

        [Fact]
        public void WithHighCorruptionNewRoomsComeCorrupted()
        {
            var world = fixture.World;
            // Corruption is set before any further room is made. Each crossing generates a new
            // next room, collected right after it.
            Player.ChangeCorruption(1);
            var rooms = new List<Room>();
            for (int i = 0; i < 8; i++)
            {
                RoomTests.CrossExit(Player, world);
                rooms.Add(Player.ObjectRoom.NextRoom);
            }

            // Shops, small rooms and japan-themed rooms are left out of the corruption check. The
            // message names the failing room's ID.
            Assert.All(rooms.Where(r => !(r is Shop) && !(r is SmallRoom) && r.theme != Room.Theme.japan), r => Assert.True(r.is_corrupted, $"room {r.ID}"));
            Assert.Contains(rooms, r => r.Stuff.Any(o => o is Beast || o is ExplodingTube || o is ExplosiveFlower || o is TrainStop));
            Assert.DoesNotContain(rooms, r => r.theme == Room.Theme.pipe && r.Stuff.Any(o => o is Ennemy) && !r.Stuff.Any(o => o is Beast));
        }

        [Fact]
        public void GameOverKeepsTheBestScoreOfItsRunTypeAndOkStartsANewRun()
        {
            var world = fixture.World;
            // The stored best is 5. With room index 9 the run's score comes out as 9, so it
            // replaces the 5 and is the one score submitted, with the neutral run type.
            Save.Instance.HighNeutralScore = 5;
            world.KillCount = 1;
            Player.ObjectRoom.index = 9;
            // Losing 999 juice ends the run and leads to the game-over menu.
            Player.LoseJuicePublic(999);
            StepUntil(() => MenuManager.State == MenuManager.MenuState.gameover);

            Assert.Equal(9, Save.Instance.HighNeutralScore);
            Assert.Equal(new[] { (9, World.RunType.neutral) }, recorder.Scores);
            // Dropping the instance and reading again proves the new best was written to the save
            // file, not only held in memory.
            Save.Instance = null;
            Save.GetSave();
            Assert.Equal(9, Save.Instance.HighNeutralScore);

            Player before = Player;
            // The tap comes after a 60-frame wait. The asserts expect it to have started a new
            // run: main menu, a new player, room index 1 and kill count 0.
            fixture.Step(60);
            fixture.Tap(new Vector2(810, 560));
            Assert.Equal(MenuManager.MenuState.main, MenuManager.State);
            Assert.NotSame(before, Player);
            Assert.Equal(1, Player.ObjectRoom.index);
            Assert.Equal(0, fixture.World.KillCount);
        }

        [Fact]
        public void LeavingTheSettingsSavesThemAndTheNextStartReadsThemBack()
        {
            // Starts from the main menu so the tap is handled there, and it is expected to open
            // settings.
            MenuManager.State = MenuManager.MenuState.main;
            MenuManager.GetMenuComponents(MenuManager.State);
            fixture.Tap(new Vector2(1110, 10));
            Assert.Equal(MenuManager.MenuState.settings, MenuManager.State);

            MenuManager.sevolumeS.SetValue(0.25f);
            MenuManager.musicvolumeS.SetValue(0.5f);
            MenuManager.VibrateToggle.SetValue(false);
            MenuManager.FPSToggle.SetValue(true);
            // Leaving the settings menu is what triggers the save checked below.
            fixture.Tap(new Vector2(50, 540));
            Assert.Equal(MenuManager.MenuState.main, MenuManager.State);

            // A fresh read from disk; volumes are compared to three decimal places.
            Save.Instance = null;
            Save.GetSave();
            Assert.Equal(0.25f, Save.Instance.SEVolume, 3);
            Assert.Equal(0.5f, Save.Instance.MusicVolume, 3);
            Assert.False(Save.Instance.EnableVibrations);
            Assert.True(Save.Instance.ShowFPS);
            (Save.Instance.SEVolume, Save.Instance.MusicVolume, Save.Instance.EnableVibrations, Save.Instance.ShowFPS) = (0.8f, 1, true, false);
            Save.SaveGame();
        }

        [Fact]
        public void AnUnreadableSaveIsReplacedByANewOneAndTheMenuSaysSo()
        {
            // The test expects the save to live at save.txt in the documents folder; the text
            // written there can't be read as a save.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "save.txt");
            Save.Instance.HighScore = 40;
            File.WriteAllText(path, "not a save");

            // Read again while a save is loaded, the broken file is replaced all the same.
            Save.GetSave();
            // The menu's info string reports the failure, and the in-memory high score of 40 is
            // gone, so the loaded save was replaced rather than kept.
            Assert.Equal("failed to retrieve existing save..", MenuManager.info_string);
            Assert.Equal(0, Save.Instance.HighScore);

            // A second read, with no save loaded, finds the newly written file readable: no
            // message, and mask 0 unlocked as in a new save.
            MenuManager.info_string = "";
            Save.Instance = null;
            Save.GetSave();
            Assert.Equal("", MenuManager.info_string);
            Assert.True(Save.Instance.MasksUnlock[0]);
        }

        [Fact]
        public void ThePurgatoryEntranceSendsTheNextRunToPurgatoryWearingMask47()
        {
            // A purgatory entrance at the player's feet ends the run. The usual 60-frame wait and
            // tap then start the next run.
            Player.ObjectRoom.Stuff.Add(new PurgatoryEntrance(Player.FeetPosition, Player.ObjectRoom));
            StepUntil(() => MenuManager.State == MenuManager.MenuState.gameover);
            fixture.Step(60);
            fixture.Tap(new Vector2(810, 560));

            // That run is in room 690, with a next room that is also 690, mask 47 unlocked and
            // worn, and PurgatoryNext cleared after use.
            Assert.Equal(690, Player.ObjectRoom.ID);
            Assert.Equal(690, Player.ObjectRoom.NextRoom.ID);
            Assert.True(Save.Instance.MasksUnlock[47]);
            Assert.Same(Mask.GetMask(47).sprite, Player.MaskSprite);
            Assert.False(Game1.PurgatoryNext);
        }
    }
}
