/*
 * Tests of the running game. They share one GameFixture through the "game" collection, so they run
 * one after another against the same Game1 and the same static state. Each test changes statics
 * (menu state, input flags, language, save settings) and sets them back at its end, so later tests
 * start from what they expect. Input tests feed GameInput hand-built touch collections one update
 * at a time. Others call managers directly, step the fixture's frames, or read private fields by
 * reflection.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using MaskGame;
using MaskUp.Android;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace MaskUp.Tests
{
    /// <summary>
    /// Joining the "game" collection makes xUnit build a single GameFixture for every test class in
    /// it and pass it to the constructor below.
    /// </summary>
    [Collection("game")]
    public class GameTests
    {
        readonly GameFixture fixture;

        public GameTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// One finger in the Moved state on the middle row of a 1280x720 screen. Its centre is x
        /// 640, so x 1000 lies in the right half and x 200 in the left.
        /// </summary>
        static TouchCollection Touch(float x) =>
            new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Moved, new Vector2(x, 360)) });

        [Fact]
        public void TouchesAreIgnoredWhileAMenuIsOpenAndUntilEveryFingerIsLifted()
        {
            var previous = MenuManager.State;
            GameInput.ReadScreenSize(new Vector2(1280, 720));
            MenuManager.State = MenuManager.MenuState.pause;
            // While the pause menu is open, a touch on the right half must not set right.
            GameInput.Update(Touch(1000));
            Assert.False(GameInput.right);

            MenuManager.State = MenuManager.MenuState.closed;
            // The menu is closed now, but the finger held since the pause is still ignored. Only
            // after an update with no fingers at all does the next touch count.
            GameInput.Update(Touch(1000));
            Assert.False(GameInput.right);
            GameInput.Update(new TouchCollection());
            GameInput.Update(Touch(1000));
            Assert.True(GameInput.right);
            // Moving the same finger to x 200 must switch the side: left is set and right is
            // cleared.
            GameInput.Update(Touch(200));
            Assert.True(GameInput.left);
            Assert.False(GameInput.right);
            MenuManager.State = previous;
        }

        [Fact]
        public void HeldMovementStartsOnceAndEachDoubleTapHasItsWholeWindow()
        {
            var previous = MenuManager.State;
            GameInput.ReadScreenSize(new Vector2(1280, 720));
            MenuManager.State = MenuManager.MenuState.closed;
            var none = new TouchCollection();
            void Frames(TouchCollection touches, int n)
            {
                for (int i = 0; i < n; i++)
                    GameInput.Update(touches);
            }
            // Twenty empty updates clear any held or pending tap state left behind by earlier
            // input.
            Frames(none, 20);

            // Over 15 updates of one held touch, move_right_frame must be set on exactly one of
            // them, while move_right stays set.
            int starts = 0;
            for (int i = 0; i < 15; i++)
            {
                GameInput.Update(Touch(1000));
                starts += GameInput.move_right_frame ? 1 : 0;
            }
            Assert.Equal(1, starts);
            Assert.True(GameInput.move_right);
            Frames(none, 20);

            // A tap, and a second press two frames after its release, make a double tap.
            Frames(Touch(1000), 2);
            Frames(none, 2);
            GameInput.Update(Touch(1000));
            Assert.True(GameInput.double_tap_right);
            // Its release opens the next window, as long as the first: a press 12 frames later
            // still counts.
            Frames(Touch(1000), 1);
            // Trace: press for 1 update, release, then 12 empty updates. The press on the next
            // update must still be taken as a double tap.
            Frames(none, 12);
            GameInput.Update(Touch(1000));
            Assert.True(GameInput.double_tap_right);
            Frames(none, 20);
            MenuManager.State = previous;
        }

        [Fact]
        public void ATriggeredButtonIsPressedWithNoFingerDown()
        {
            // A 10x10 blank texture is enough for a button; nothing here touches it.
            var button = new Button(new Sprite(new Texture2D(fixture.Game.GraphicsDevice, 10, 10)), new Vector2(100, 100));
            Assert.False(button.IsPressed(new GameTime(), new TouchCollection()));
            // Trigger makes IsPressed true with no finger down. One Update with no touches must
            // clear it again.
            button.Trigger();
            Assert.True(button.IsPressed(new GameTime(), new TouchCollection()));
            button.Update(new GameTime(), new TouchCollection());
            Assert.False(button.IsPressed(new GameTime(), new TouchCollection()));
        }

        [Fact]
        public void TheResizeRatioFitsTheDisplayIn1280By720()
        {
            var display = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            // Example: a 1920x1200 display gives max(1.5, 1.667), so the ratio is 1.667.
            Assert.Equal(System.Math.Max(display.Width / 1280f, display.Height / 720f), Game1.GlobalResizeRatio);
        }

        [Fact]
        public void ThePlayersJamIsSampledAtTheRowAndColumnOfItsFrame()
        {
            var player = new Player(new Room(0, Room.Theme.bedrock));
            // Four columns of 10x10 frames: frame 5 is in column 1 of row 1.
            player.CurrentSprite = new Sprite(8, 10, 10, 100, new Texture2D(fixture.Game.GraphicsDevice, 40, 20)) { frameIndex = 5 };
            var batch = new SpriteBatch(fixture.Game.GraphicsDevice);
            batch.Begin();
            player.DrawBody(batch);
            batch.End();

            // Jam is a private static Effect of Player. DrawBody is expected to have written the
            // frame's offsets into its parameters.
            var jam = (Effect)typeof(Player).GetField("Jam", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal(10f, jam.Parameters["spritesheet_offset_x"].GetValueSingle());
            Assert.Equal(10f, jam.Parameters["spritesheet_offset_y"].GetValueSingle());
        }

        [Fact]
        public void MusicFollowsTheGameThroughPauseAndTheMainMenu()
        {
            Player player = fixture.Game.player;
            var world = fixture.World;
            var (state, previous) = (MenuManager.State, MenuManager.PreviousState);
            // The tutorial is loaded so that tuto_song is the music expected in play.
            world.LoadTuto(1);

            void Go(MenuManager.MenuState from, MenuManager.MenuState to)
            {
                (MenuManager.PreviousState, MenuManager.State) = (from, to);
                // One MusicManager.Update after each menu change, as a frame would run it.
                MusicManager.Update(player, world);
            }
            Go(MenuManager.MenuState.closed, MenuManager.MenuState.main);
            Assert.Same(MusicManager.menu, MusicManager.playedmusic);
            // Two updates follow: the step out of the main menu, then a frame in play. Only after
            // them are the tutorial song and a playing MediaPlayer checked.
            Go(MenuManager.MenuState.main, MenuManager.MenuState.closed);
            Go(MenuManager.MenuState.closed, MenuManager.MenuState.closed);
            Assert.Same(MusicManager.tuto_song, MusicManager.playedmusic);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Go(MenuManager.MenuState.closed, MenuManager.MenuState.pause);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            // Leaving the pause must resume the same song object, not switch to another.
            Go(MenuManager.MenuState.pause, MenuManager.MenuState.closed);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Same(MusicManager.tuto_song, MusicManager.playedmusic);
            (MenuManager.State, MenuManager.PreviousState) = (state, previous);
        }

        [Fact]
        public void HoldingBothSidesInPlayZoomsInAndAMenuZoomsBackOut()
        {
            Player player = fixture.Game.player;
            var world = fixture.World;
            var state = MenuManager.State;
            world.LoadTuto(1);
            // Thirty frames let the player land, so the zoom is tested while on the ground.
            fixture.Step(30);
            Assert.True(player.IsOnGround(world));

            (MenuManager.State, GameInput.holdboth) = (MenuManager.MenuState.closed, true);
            float zoom = Camera.Zoom;
            // With the menu closed and both sides held, one Camera.Update must zoom in. Opening
            // the pause must then zoom back out.
            Camera.Update(player, world);
            Assert.True(Camera.Zoom > zoom);

            MenuManager.State = MenuManager.MenuState.pause;
            zoom = Camera.Zoom;
            Camera.Update(player, world);
            Assert.True(Camera.Zoom < zoom);
            (MenuManager.State, GameInput.holdboth) = (state, false);
        }

        [Fact]
        public void EveryMenuOpensAndDraws()
        {
            var state = MenuManager.State;
            // Every menu state is opened, its components are built, and three frames are run so
            // that update and draw both run for it. The test passes if nothing throws.
            foreach (MenuManager.MenuState menu in System.Enum.GetValues(typeof(MenuManager.MenuState)))
            {
                MenuManager.State = menu;
                MenuManager.GetMenuComponents(menu);
                fixture.Step(3);
            }
            MenuManager.State = state;
            MenuManager.GetMenuComponents(state);
        }

        [Fact]
        public void TheFrenchAndTurkishTablesHoldEnglishsKeysInTheirOwnWords()
        {
            string previous = Translator.Game_Language;
            Translator.Game_Language = "English";
            Translator.InitDicts();
            // The sorted English keys are the reference that each other language's table must
            // match exactly.
            var english = Translator.Dic.Keys.OrderBy(k => k).ToList();

            foreach (var (language, tutorial, menu) in new[] {
                ("français", "Laissez appuyé à droite de l'écran \n pour avancer à droite ", "Appuyez sur l'écran"),
                ("Türkçe", "Sağa ilerlemek için \n ekranın sağına basın", "Ekrana dokunun") })
            {
                Translator.Game_Language = language;
                Translator.InitDicts();
                Assert.Equal(tutorial, Translator.Translate("S_press_right"));
                Assert.Equal(menu, Translator.Translate("tap_screen"));
                Assert.Equal(english, Translator.Dic.Keys.OrderBy(k => k));
            }
            Translator.Game_Language = previous;
            Translator.InitDicts();
        }

        [Fact]
        public void VibrationsOfAFrameBecomeOneBuzzOfTheLongestWhenTheSettingAllows()
        {
            // Console output is captured: the Vibrator that VibrationManager gets from the Context
            // writes each buzz there as a line.
            var output = new StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            var vibrations = new VibrationManager();
            vibrations.Initialize(new global::Android.Content.Context());
            bool setting = Save.Instance.EnableVibrations;
            Save.Instance.EnableVibrations = true;

            vibrations.Vibrate(30);
            vibrations.Vibrate(80);
            vibrations.Vibrate(50);
            // Three requests in one frame must yield a single line at the longest, 80 ms. The
            // second Update must add nothing.
            vibrations.Update(new GameTime());
            vibrations.Update(new GameTime());
            // The expected output requires AntiLogicVibrate(20) to write nothing while vibrations
            // are enabled.
            vibrations.AntiLogicVibrate(20);
            Save.Instance.EnableVibrations = false;
            vibrations.Vibrate(40);
            vibrations.Update(new GameTime());
            // With vibrations disabled, Vibrate(40) must write nothing, but AntiLogicVibrate(25)
            // must write its line.
            vibrations.AntiLogicVibrate(25);

            System.Console.SetOut(console);
            Save.Instance.EnableVibrations = setting;
            // Carriage returns are dropped so the expected text matches on any platform's line
            // endings.
            Assert.Equal("Vibrate 80 ms\nVibrate 25 ms\n", output.ToString().Replace("\r", ""));
        }

        [Fact]
        public void SoundsPlayAtTheSavedVolumeUntilTheyStop()
        {
            float volume = Save.Instance.SEVolume;
            Save.Instance.SEVolume = 0.5f;
            // 44100 bytes of 16-bit mono at 22050 Hz make 22050 samples, one second, long enough
            // to still be playing at the first Update.
            var sound = new SoundEffect(new byte[44100], 22050, AudioChannels.Mono);

            SoundEffectPlayer.Play(sound, 0.8f, 0.3f);
            var instance = SoundEffectPlayer.Playing[^1];
            // Trace: 0.8 asked × 0.5 saved gives 0.4.
            Assert.Equal(0.4f, instance.Volume, 3);
            Assert.Equal(0.3f, instance.Pitch, 3);
            Assert.Equal(SoundState.Playing, instance.State);
            SoundEffectPlayer.Update();
            Assert.Contains(instance, SoundEffectPlayer.Playing);

            // Once stopped, the next Update must dispose the instance and remove it from Playing.
            instance.Stop();
            SoundEffectPlayer.Update();
            Assert.DoesNotContain(instance, SoundEffectPlayer.Playing);
            Assert.True(instance.IsDisposed);
            Save.Instance.SEVolume = volume;
        }
    }
}
