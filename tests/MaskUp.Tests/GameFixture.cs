using System;
using System.Diagnostics;
using System.Reflection;
using MaskUp.Android;
using MaskUp.Shared;
using Microsoft.Xna.Framework;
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
            var feedback = new VibrationManager();
            feedback.Initialize(new global::Android.Content.Context());
            Game = new Game1(feedback, new FakeGameService());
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
