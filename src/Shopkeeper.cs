/*
 * Animates a shop character that hides from nearby enemies and greets the player. Its six sprites
 * are static and filled by LoadContent, which must run before any instance is built, since the
 * constructor takes the idle sprite. Unless the hug sprite is showing, each update scans every
 * room for an enemy within 380 units. If one is found, the hide animation plays forward; once the
 * area is clear, it plays backward to frame 0 and returns to idle. When not hiding, the player
 * coming within 250 units starts a greeting that loops four times.
 */
namespace MaskUp.Shared
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;
    using MaskGame;

    public class Shopkeeper : PhysicalObject
    {
        #region Static Fields

        static Sprite idle;

        static Sprite hey_begin;
        static Sprite hey;

        public static Sprite cheer;
        public static Sprite hug;

        public static Sprite hide;

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Counts completed greeting loops. Nothing in this class resets it, so each instance
        /// greets only once.
        /// </summary>
        int hey_count;

        bool hidden;

        #endregion Fields

        #region Public Constructors

        public Shopkeeper(Room ObjectRoom, Vector2 Spawn) : base(ObjectRoom, new Vector2(152, 181), Spawn, false)
        {
            this.hey_count = 0;
            this.CurrentSprite = idle;
            this.Gravity = 1.4f;
            is_boxable = false;
        }

        #endregion Public Constructors

        #region Public Methods and Operators

        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            idle = new Sprite(3, 152, 164, 300, Content.Load<Texture2D>("shopkeeper/idle"), 1, true);
            hey_begin = new Sprite(1, 152, 164, 200, Content.Load<Texture2D>("shopkeeper/hey_begin"), 1, false);
            hey = new Sprite(2, 152, 164, 200, Content.Load<Texture2D>("shopkeeper/hey"), 1, true);
            hide = new Sprite(6, 152, 182, 100, Content.Load<Texture2D>("shopkeeper/hide"), 1, false);
            cheer = new Sprite(2, 152, 164, 300, Content.Load<Texture2D>("shopkeeper/cheer"), 1, true);

            hug = new Sprite(2, 152, 164, 300, Content.Load<Texture2D>("shopkeeper/hug"), 1, true);
        }

        
        public override void Update(GameTime gameTime, World world, Player player)
        {
            hidden = false;
            // While hug is the current sprite, hiding and greeting are skipped and only the frame
            // advances.
            if (CurrentSprite != hug)
            {
                foreach (Room r in world.Rooms)
                {
                    foreach (PhysicalObject o in r.Stuff)
                    {
                        Ennemy e = o as Ennemy;
                        if (e != null)
                        {
                            if ((e.FeetPosition - FeetPosition).Length() < 380)
                            {
                                hidden = true;
                            }
                        }
                    }
                }
                if (hidden && CurrentSprite != hide)
                {
                    this.CurrentSprite = hide;
                    CurrentSprite.reverse = false;
                }
                else if (!hidden && CurrentSprite == hide)
                {
                    // Unhiding reuses the hide animation in reverse; idle returns only when it has
                    // run back to frame 0.
                    CurrentSprite.reverse = true;
                    if (CurrentSprite.frameIndex == 0)
                    {
                        CurrentSprite = idle;
                    }
                }
                if (!hidden)
                {
                    // The greeting starts only from idle, so a shopkeeper that is still unhiding
                    // does not greet.
                    if ((player.FeetPosition - FeetPosition).Length() < 250 && this.hey_count == 0 && this.CurrentSprite == idle)
                    {
                        this.CurrentSprite = hey_begin;
                    }
                    else if (this.CurrentSprite == hey_begin && hey_begin.isOver)
                    {
                        this.CurrentSprite = hey;
                    }
                    else if (this.CurrentSprite == hey && hey.lastFrame)
                    {
                        // Each pass over hey's last frame restarts the animation and counts one
                        // loop; the fourth loop sends the shopkeeper back to idle.
                        hey.ResetAnimation();
                        this.hey_count++;
                        if (this.hey_count == 4)
                        {
                            this.CurrentSprite = idle;
                        }
                    }

                }

            }
            // Frames advance here on every path, including while hugging.
            this.CurrentSprite.UpdateFrame(gameTime);

            base.Update(gameTime, world, player);
        }

        #endregion Public Methods and Operators
    }
}
