using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using MaskUp.Android;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaskUp.Tests
{
    /// <summary>
    /// The game as the desktop start builds it, run frame by frame until its content is loaded.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game { get; }

        /// <summary>The run's world, a private field of Game1.</summary>
        public World World => (World)typeof(Game1).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);

        public GameFixture()
        {
            // The save file lives in the home folder: the tests' own, fresh, not the user's.
            string home = Path.Combine(Path.GetTempPath(), "maskup-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            var feedback = new VibrationManager();
            feedback.Initialize(new global::Android.Content.Context());
            Game = new Game1(feedback, new FakeGameService());
            // One Step is one update, however slow the frame: no catching up on a fixed clock.
            Game.IsFixedTimeStep = false;
            var clock = Stopwatch.StartNew();
            while (!Game1.ContentLoaded)
            {
                if (clock.Elapsed > TimeSpan.FromMinutes(2))
                    throw new TimeoutException("content did not load");
                Frame();
            }
        }

        // The desktop run loop runs the work queued for the main thread (such as the textures the
        // loading thread creates) after each frame; RunOneFrame alone does not.
        static readonly MethodInfo RunQueuedWork = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
            .GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);

        void Frame()
        {
            Game.RunOneFrame();
            RunQueuedWork.Invoke(null, null);
        }

        public void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
                Frame();
        }

        // TouchPanel.AddEvent is internal; it is what the phone platforms call for each finger.
        static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
        int finger;

        /// <summary>A finger put down at a point of the 1280x720 screen and lifted a few frames later.</summary>
        public void Tap(Vector2 at)
        {
            finger++;
            AddEvent.Invoke(null, new object[] { finger, TouchLocationState.Pressed, at });
            Step(2);
            AddEvent.Invoke(null, new object[] { finger, TouchLocationState.Released, at });
            Step(2);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
