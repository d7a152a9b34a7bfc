using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    /// <summary>
    /// A texture, a region of an atlas or an animation strip, with its own frame, timing, facing,
    /// angle, scale and opacity. World draws go through the camera; Screen draws do not.
    /// </summary>
    public class Sprite
    {
        public Texture2D Texture;
        public int frameWidth;
        public int frameHeight;

        // Animation: frames run left to right in a grid of Texture.Width / frameWidth columns.
        public bool isAnimated;
        public int totalFrames = 1;
        public int timeBetweenFrames;
        public bool loopAnimation;
        public bool reverse;
        public int frameIndex;
        /// <summary>Milliseconds since the animation was (re)started, counted for still sprites too.</summary>
        public float time;
        /// <summary>Set after a pass of the animation ends, until it steps back inside it or is reset.</summary>
        public bool isOver;
        /// <summary>Set only on the update where a pass ends or begins.</summary>
        public bool lastFrame;
        public bool firstFrame;
        /// <summary>The frame entered on the last update, or -1 if the frame did not change.</summary>
        public int frame_event = -1;

        /// <summary>1 draws the texture as it is, -1 mirrors it horizontally.</summary>
        public int direction = 1;
        public float angle;
        public float scale = 1;
        public float opacity = 1;

        /// <summary>Where the mask sits in each frame, from the frame's top-left; read by frame index.</summary>
        public List<Vector2> MaskRelativePosition;

        Rectangle region;
        float frameTime;

        public Sprite(Sprite other)
        {
            Texture = other.Texture;
            region = other.region;
            frameWidth = other.frameWidth;
            frameHeight = other.frameHeight;
            isAnimated = other.isAnimated;
            totalFrames = other.totalFrames;
            timeBetweenFrames = other.timeBetweenFrames;
            loopAnimation = other.loopAnimation;
            reverse = other.reverse;
            frameIndex = other.frameIndex;
            time = other.time;
            frameTime = other.frameTime;
            isOver = other.isOver;
            lastFrame = other.lastFrame;
            firstFrame = other.firstFrame;
            frame_event = other.frame_event;
            direction = other.direction;
            angle = other.angle;
            scale = other.scale;
            opacity = other.opacity;
            MaskRelativePosition = other.MaskRelativePosition;
        }

        /// <summary>The whole texture as one still image.</summary>
        public Sprite(Texture2D texture, float scale = 1, int direction = 1)
            : this(texture, texture.Bounds)
        {
            this.scale = scale;
            this.direction = direction;
        }

        /// <summary>One still region of an atlas.</summary>
        public Sprite(Texture2D texture, Rectangle source)
        {
            Texture = texture;
            region = source;
            frameWidth = source.Width;
            frameHeight = source.Height;
        }

        /// <summary>
        /// An animation of totalFrames frames of frameWidth x frameHeight, each shown for
        /// timeBetweenFrames ms. Without loopAnimation it stops on its end frame. The last two
        /// numbers are taken for the existing calls, but nothing in the game reads anything they
        /// could set, so they are not used.
        /// </summary>
        public Sprite(int totalFrames, int frameWidth, int frameHeight, int timeBetweenFrames, Texture2D texture, float scale = 1, bool loopAnimation = false, bool reverse = false, int direction = 1, int unusedX = 0, int unusedY = 0)
        {
            Texture = texture;
            isAnimated = true;
            this.totalFrames = totalFrames;
            this.frameWidth = frameWidth;
            this.frameHeight = frameHeight;
            this.timeBetweenFrames = timeBetweenFrames;
            this.scale = scale;
            this.loopAnimation = loopAnimation;
            this.reverse = reverse;
            this.direction = direction;
        }

        /// <summary>The part of Texture drawn now.</summary>
        public Rectangle Source
        {
            get
            {
                if (!isAnimated)
                {
                    return region;
                }
                int columns = Texture.Width / frameWidth;
                return new Rectangle(frameIndex % columns * frameWidth, frameIndex / columns * frameHeight, frameWidth, frameHeight);
            }
        }

        /// <summary>
        /// Advances the animation by the elapsed time, one frame per timeBetweenFrames, backwards
        /// when reverse is set. At the end of a pass a looping animation starts over; any other
        /// stays on its end frame until reverse changes or it is reset.
        /// </summary>
        public void UpdateFrame(GameTime gameTime)
        {
            frame_event = -1;
            lastFrame = false;
            firstFrame = time == 0;
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            time += elapsed;
            if (!isAnimated)
            {
                return;
            }
            frameTime += elapsed;
            while (frameTime >= timeBetweenFrames)
            {
                int next = frameIndex + (reverse ? -1 : 1);
                if (next < 0 || next >= totalFrames)
                {
                    if (!loopAnimation)
                    {
                        lastFrame = !isOver;
                        isOver = true;
                        // Held, so a change of reverse steps at once on the next update.
                        frameTime = timeBetweenFrames;
                        break;
                    }
                    lastFrame = true;
                    firstFrame = true;
                    isOver = true;
                    next = reverse ? totalFrames - 1 : 0;
                }
                else
                {
                    isOver = false;
                }
                frameTime -= timeBetweenFrames;
                frameIndex = next;
                frame_event = next;
            }
        }

        public void ResetAnimation()
        {
            frameIndex = reverse ? totalFrames - 1 : 0;
            time = 0;
            frameTime = 0;
            isOver = false;
            lastFrame = false;
            firstFrame = false;
            frame_event = -1;
        }

        public void UpdateScale(float scale)
        {
            this.scale = scale;
        }

        /// <summary>World draw: the origin point of the frame goes to position, turned by angle around it.</summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position, float angle, Vector2 origin)
        {
            WorldDraw(spriteBatch, position, angle, origin, 1);
        }

        /// <summary>
        /// World draw with the frame's bottom centre on feet. A turn pivots on the frame's top-left
        /// corner.
        /// </summary>
        public void DrawFromFeet(SpriteBatch spriteBatch, Vector2 feet, float angle = 0, float opacity = 1)
        {
            WorldDraw(spriteBatch, feet - scale * new Vector2(frameWidth / 2f, frameHeight), angle, Vector2.Zero, opacity);
        }

        /// <summary>World draw with the frame's top-left corner on position.</summary>
        public void TopLeftDraw(SpriteBatch spriteBatch, Vector2 position, float opacity = 1)
        {
            WorldDraw(spriteBatch, position, 0, Vector2.Zero, opacity);
        }

        /// <summary>Screen draw with the frame's top-left corner on position.</summary>
        public void ScreenDraw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Texture, position, Source, Color.White * opacity, angle, Vector2.Zero, scale, Effects, 0);
        }

        /// <summary>Screen draw with the frame's centre on position.</summary>
        public void ScreenCenterDraw(SpriteBatch spriteBatch, Vector2 position, float opacity = 1)
        {
            spriteBatch.Draw(Texture, position, Source, Color.White * (this.opacity * opacity), angle, new Vector2(frameWidth / 2f, frameHeight / 2f), scale, Effects, 0);
        }

        // World to screen as Game1.DrawRectangle: minus the camera corner, times the zoom.
        void WorldDraw(SpriteBatch spriteBatch, Vector2 position, float angle, Vector2 origin, float opacity)
        {
            spriteBatch.Draw(Texture, (position - Camera.TopLeftCameraPosition) * Camera.Zoom, Source, Color.White * (this.opacity * opacity), this.angle + angle, origin, scale * Camera.Zoom, Effects, 0);
        }

        SpriteEffects Effects
        {
            get { return direction < 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None; }
        }
    }
}
