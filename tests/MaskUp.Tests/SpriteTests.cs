/*
 * Drives Sprite's frame timing by passing fixed elapsed times from Step to UpdateFrame, then
 * checking frameIndex, frame_event, lastFrame, isOver and time after each call. One test covers a
 * looping sprite; the other covers one that stops, then reverses and resets.
 */
using System;
using Microsoft.Xna.Framework;
using MaskUp.Shared;
using Xunit;

namespace MaskUp.Tests
{
    public class SpriteTests
    {
        static GameTime Step(double ms)
        {
            // Total game time stays zero; each call carries only the given elapsed milliseconds.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
        }

        // The frame logic never touches the texture, so no GraphicsDevice is needed.
        [Fact]
        public void LoopingAnimationAdvancesAtItsIntervalAndStartsOver()
        {
            var sprite = new Sprite(3, 10, 10, 100, null, 1, true);

            // With 50 ms steps the frame changes on every second call, and frame_event holds the
            // new index only on that call.
            sprite.UpdateFrame(Step(50));
            Assert.Equal(0, sprite.frameIndex);
            Assert.Equal(-1, sprite.frame_event);

            sprite.UpdateFrame(Step(50));
            Assert.Equal(1, sprite.frameIndex);
            Assert.Equal(1, sprite.frame_event);

            sprite.UpdateFrame(Step(50));
            Assert.Equal(-1, sprite.frame_event);

            sprite.UpdateFrame(Step(50));
            Assert.Equal(2, sprite.frameIndex);
            Assert.False(sprite.isOver);

            // Elapsed time now sums to 300 ms, so the frame wraps to 0, with lastFrame and isOver
            // expected set and time reading 300.
            sprite.UpdateFrame(Step(100));
            Assert.Equal(0, sprite.frameIndex);
            Assert.True(sprite.lastFrame);
            Assert.True(sprite.isOver);
            Assert.Equal(300f, sprite.time);

            sprite.UpdateFrame(Step(100));
            Assert.Equal(1, sprite.frameIndex);
            Assert.False(sprite.lastFrame);
        }

        [Fact]
        public void AnimationWithoutLoopEndsOnItsLastFrame()
        {
            var sprite = new Sprite(3, 10, 10, 100, null);

            for (int i = 0; i < 2; i++)
            {
                sprite.UpdateFrame(Step(100));
            }
            Assert.Equal(2, sprite.frameIndex);
            Assert.False(sprite.isOver);

            sprite.UpdateFrame(Step(100));
            Assert.Equal(2, sprite.frameIndex);
            Assert.True(sprite.isOver);
            Assert.True(sprite.lastFrame);

            // A long step past the end keeps frame 2, and lastFrame is expected only on the update
            // that finished.
            sprite.UpdateFrame(Step(500));
            Assert.Equal(2, sprite.frameIndex);
            Assert.True(sprite.isOver);
            Assert.False(sprite.lastFrame);
            Assert.Equal(-1, sprite.frame_event);

            // Played backwards it steps at once and stops on frame 0.
            sprite.reverse = true;
            sprite.UpdateFrame(Step(10));
            Assert.Equal(1, sprite.frameIndex);
            Assert.False(sprite.isOver);

            sprite.reverse = false;
            // ResetAnimation is expected to restore frame, isOver and time to their starting
            // values.
            sprite.ResetAnimation();
            Assert.Equal(0, sprite.frameIndex);
            Assert.False(sprite.isOver);
            Assert.Equal(0f, sprite.time);
        }
    }
}
