/*
 * Runs the MonoGame game loop on a fixed 1280×720 coordinate space that a scale matrix stretches
 * onto the display. While assets load it shows a loading screen: LoadContent(int) loads only what
 * that screen needs, then starts LoadGameContent on a new thread, which reports progress in
 * LoadingString and finally sets ContentLoaded. Update and Draw branch on ContentLoaded, so the
 * player and world, which InitGame creates on that thread, are used only after loading ends. The
 * static helpers at the end map world rectangles and points to the screen using the Camera
 * position and zoom.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace MaskUp.Shared
{
    /// <summary>
    /// Its static members (Service, Vibrator, ContentLoaded, PurgatoryNext, GlobalResizeRatio and
    /// the draw helpers) are public and reachable without an instance.
    /// </summary>
    public class Game1 : Game
    {
        public GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Default texture for DrawRectangle, DrawRectangleScreen and DrawPoint when no texture is
        /// passed; it is set in LoadContent(int), so those helpers need that call first.
        /// </summary>
        private static Texture2D rectangle;
        private static Texture2D background_texture;
        static Sprite loading_animation, logo;
        /// <summary>
        /// Written by the loading thread in LoadGameContent and read by Draw on the game thread
        /// while ContentLoaded is false.
        /// </summary>
        string LoadingString;

        // Logique
        public Player player;
        /// <summary>
        /// Set from the constructor's feedback argument and updated every frame once content is
        /// loaded.
        /// </summary>
        static public IFeedback Vibrator;
        static public IGameService Service;
        private World world;
        public const bool STEAM_BUILD = false;
        private FrameCounter fr;
        /// <summary>
        /// Sum of elapsed milliseconds over all Draw calls.
        /// </summary>
        private int totalGameTime = 0;
        /// <summary>
        /// Counts frames on which the red framerate value is shown; Draw explains when it resets.
        /// </summary>
        int FramerateProblemFrames = 0;
        /// <summary>
        /// Last measured framerate that was not 60, drawn in red by Draw.
        /// </summary>
        public static float BadFramerateRegister;

        // Main Menu
        public Button twitter, discord, telegram, itch;
        /// <summary>
        /// When true, InitGame passes it to the new World, then clears it and unlocks and equips
        /// mask 47.
        /// </summary>
        public static bool PurgatoryNext = false;
        /// <summary>
        /// Static, so its value carries over to a later Game1 instance; set true only at the end of
        /// LoadGameContent, after InitGame.
        /// </summary>
        public static bool ContentLoaded = false;
        public SpriteFont Elnevo;
        /// <summary>
        /// Larger of display width over 1280 and display height over 720; a 2400×1080 display gives
        /// max(1.875, 1.5) = 1.875.
        /// </summary>
        public static float GlobalResizeRatio;
        /// <summary>
        /// Maps the 1280×720 space used by every Draw batch onto the screen; built in Initialize
        /// and rebuilt by ToggleFullscreen.
        /// </summary>
        Matrix matrix;

        /// <summary>
        /// Raised from LoadContent(int) just before the loading thread starts.
        /// </summary>
        public event EventHandler OnLoadingContent;

        public Game1(IFeedback Feedback, IGameService Service)
        {
            Console.WriteLine("Game1 instanced");
            Vibrator = Feedback;
            Game1.Service = Service;
            // Created before the preferred back buffer size is set, and GlobalResizeRatio below
            // divides by that preferred 1280×720 size.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = false;
            graphics.IsFullScreen = true;
            var width = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            var height = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            GlobalResizeRatio = Math.Max((float)width/ (float)(graphics.PreferredBackBufferWidth), (float)height / (float)(graphics.PreferredBackBufferHeight));
            // Called last, so the service receives a configured GraphicsDeviceManager and the
            // static Service and Vibrator are already set.
            Game1.Service.Construct(this);
            System.Console.WriteLine("end of Game1 instanciation");
        }

        protected override void Initialize()
        {
            System.Console.WriteLine("Initialize() called");
            // Runs before base.Initialize, which in MonoGame calls LoadContent, so the service is
            // ready when Service.LoadContent runs.
            Service.Init();
            fr = new FrameCounter(2);
            float width = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            float height = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;

            // Unless the display is more than about 3.16 times wider than tall, the else branch
            // replaces the width with height × 1280/720; a 2400×1080 display becomes 1920×1080.
            float tempwidth = width * 720 / 1280;
            float tempheight = height * 1280 / 720;

            if(tempwidth > tempheight)
            {
                height = width * 1280 / 720;
            }
            else
            {
                width = height * 1280 / 720;
            }

            // GameInput gets the same adjusted size that the scale matrix below is built from.
            GameInput.ReadScreenSize(new Vector2(width, height));
            // For 1920×1080 this gives 1920/1280 = 1.5 and 1080/720 = 1.5, so the scene is scaled
            // evenly on both axes.
            var scaleX = (float)width / graphics.PreferredBackBufferWidth;
            var scaleY = (float)height / graphics.PreferredBackBufferHeight;

            // this creates the scale matrix
            matrix = Matrix.CreateScale(scaleX, scaleY, 1);

            base.Initialize();
            System.Console.WriteLine("Initialize() over");
        }

        protected override void LoadContent()
        {
            // Service.LoadContent runs on every call, while the asset load is skipped once the
            // static ContentLoaded is true.
            Service.LoadContent();

            if (!ContentLoaded)
            {
                LoadContent(1);
            }
        }

        /// <summary>
        /// The argument appears only in the log. Assets for the loading screen load on the calling
        /// thread, then the save is read, a forced fullscreen setting is applied and the remaining
        /// assets are handed to a new thread.
        /// </summary>
        public void LoadContent(int a)
        {
            Console.WriteLine("LoadContent called at "+DateTime.Now.ToString() + " with key "+ a.ToString());
            var start_time = DateTime.Now;
            #region loading
            loading_animation = new Sprite(4, 48, 46, 100, Content.Load<Texture2D>("menu/load"), 2f, true, false, 1, 0, 0);
            // Draw uses spriteBatch, the font and these loading-screen textures from the first
            // frame, so they must be ready before this method returns.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Elnevo = Content.Load<SpriteFont>("Elnevo");
            rectangle = Content.Load<Texture2D>("rectangle");
            background_texture = Content.Load<Texture2D>("textures/pipe_bg_corrupted");
            logo = new Sprite(Content.Load<Texture2D>("menu/logo"), 2, 1);
            twitter = new Button(new Sprite((Content.Load<Texture2D>("menu/twitter")), 1, 1), new Vector2(450, 600), 2);
            itch = new Button(new Sprite((Content.Load<Texture2D>("menu/itch")), 1, 1), new Vector2(550, 600), 2);
            telegram = new Button(new Sprite((Content.Load<Texture2D>("menu/telegram")), 1, 1), new Vector2(650, 600), 2);
            discord = new Button(new Sprite((Content.Load<Texture2D>("menu/discord")), 1, 1), new Vector2(750, 600), 2);
            // Read before the loading thread starts, because LoadGameContent copies the saved
            // volumes and toggles into the menu.
            MaskGame.Save.GetSave();

            Translator.InitDicts();
            #endregion
            //set forced settings
            if (MenuManager.fullscreen && !graphics.IsFullScreen)
            {
                ToggleFullscreen();
            }

            OnLoadingContent?.Invoke(this, new EventArgs());
            LoadingString = "0%";
            // A plain thread keeps Update and Draw animating the loading screen; LoadingString and
            // ContentLoaded are the only values it passes back.
            new System.Threading.Thread(LoadGameContent).Start();
        }

        /// <summary>
        /// Runs on the loading thread. Each class loads its own assets, and the progress text is
        /// set to a fixed label after each call.
        /// </summary>
        public void LoadGameContent()
        {
            Ennemy.LoadContent(Content);LoadingString = "1%";
            PhysicalObject.LoadContent(Content);LoadingString = "5%";
            Player.LoadContent(Content);LoadingString = "10%";
            PhysicalObject.LoadContent(Content);LoadingString = "25%";
            Furniture.LoadContent(Content);LoadingString = "35%";
            World.LoadContent(Content); LoadingString = "45%";
            HUD.LoadContent(Content); LoadingString = "50%";
            StopLight.LoadContent(Content); LoadingString = "55%";
            MusicManager.LoadContent(Content);LoadingString = "70%";
            Mask.LoadContent(Content, Service); LoadingString = "80%";
            Shopkeeper.LoadContent(Content); LoadingString = "85%";
            Cat.LoadContent(Content); LoadingString = "90%";
            Fox.LoadContent(Content); LoadingString = "95%";

            // MenuManager must load before its sliders and toggles take the saved values and
            // before its font is shared with Furniture.
            MenuManager.LoadContent(Content, this);
            MenuManager.sevolumeS.SetValue(MaskGame.Save.Instance.SEVolume);
            MenuManager.musicvolumeS.SetValue(MaskGame.Save.Instance.MusicVolume);
            MenuManager.FPSToggle.SetValue(MaskGame.Save.Instance.ShowFPS);
            MenuManager.VibrateToggle.SetValue(MaskGame.Save.Instance.EnableVibrations);
            MediaPlayer.Volume = MaskGame.Save.Instance.MusicVolume;
            Furniture.ElnevoFont = MenuManager.ElnevoFont;
            // The player and world are built only after every asset class above has loaded.
            InitGame();

            // A save with no tutorials done starts tutorial 1 at once, which needs the world
            // InitGame just built; otherwise the menu music starts.
            if(MaskGame.Save.Instance.tutorials_done == 0)
            {
                PlayTuto(1);
            }
            else
            {
                MusicManager.PlayMenuMusic();
            }
            // Set only after InitGame, so Update and Draw never reach a null player or world once
            // they leave the loading branch.
            ContentLoaded = true;
            LoadingString = "100%";
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            // Until loading ends only the loading animation and the four link buttons update; the
            // early return keeps the not-yet-built player and world out of the frame.
            if (!ContentLoaded)
            {
                loading_animation.UpdateFrame(gameTime);
                var collection = TouchPanel.GetState();
                twitter.Update(gameTime, collection);
                discord.Update(gameTime, collection);
                telegram.Update(gameTime, collection);
                itch.Update(gameTime, collection);

                // An else-if chain, so at most one link opens per frame, checked in the order
                // shown.
                if (twitter.IsPressed(gameTime, collection))
                {
                    Service.OpenLink("https://twitter.com/example_studio");
                }
                else if (itch.IsPressed(gameTime, collection))
                {
                    Service.OpenLink("https://studio.example");
                }
                else if (telegram.IsPressed(gameTime, collection))
                {
                    Service.OpenLink("https://t.me/example_channel");
                }
                else if (discord.IsPressed(gameTime, collection))
                {
                    Service.OpenLink("https://discord.gg/example");
                }
                return;
            }
            // One touch snapshot per frame is shared by the menu and GameInput.
            TouchCollection Collection = TouchPanel.GetState();

            // A true result from the menu update makes the player's mask fall.
            if (MenuManager.Update(gameTime, Collection))
            {
                player.MaskFall();
            }
            GameInput.Update(Collection);
            MusicManager.Update(player, world);
            Vibrator.Update(gameTime);
            // Player, world, camera and HUD advance only with the menu closed, on the main menu or
            // on game over; in any other menu state they stay frozen.
            if ((MenuManager.State == MenuManager.MenuState.closed || MenuManager.State == MenuManager.MenuState.main || MenuManager.State == MenuManager.MenuState.gameover))
            {
                // A dead player stops updating while the world keeps running.
                if (!player.death)
                    player.Update(gameTime, world, player);
                world.Update(gameTime, player);
                Camera.Update(player, world);
                HUD.Update(gameTime, player, world);
            }
            SoundEffectPlayer.Update(); 
            fr.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Service.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            totalGameTime += gameTime.ElapsedGameTime.Milliseconds;
            if (!ContentLoaded)
            {
                spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.AnisotropicWrap, null, null, null, matrix);
                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Draw(background_texture, new Rectangle(0, 0, 1280, 720), new Rectangle(0, 0, 1280, 720), Color.White);
                // The origin is the full text size, so the text's bottom-right corner sits at
                // (635, 550) and longer text grows to the left; scale 2 doubles it.
                spriteBatch.DrawString(Elnevo, LoadingString, new Vector2(635, 550), Color.Black, 0, Elnevo.MeasureString(LoadingString), 2, 0, 0);
                twitter.Draw(spriteBatch);
                discord.Draw(spriteBatch);
                telegram.Draw(spriteBatch);
                itch.Draw(spriteBatch);
                loading_animation.ScreenDraw(spriteBatch, new Vector2(670, 470));
                logo.ScreenDraw(spriteBatch, new Vector2(363, 50));
                spriteBatch.End();
                return;
            }

            // World background
            spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.AnisotropicWrap, null, null, null, matrix);
            GraphicsDevice.Clear(Color.Black);
            world.Draw(spriteBatch);
            spriteBatch.End();

            // Player body
            spriteBatch.Begin(SpriteSortMode.Immediate, null, SamplerState.LinearWrap, null, null, null, matrix);
            player.DrawBody(spriteBatch);
            spriteBatch.End();

            // Player mask
            spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.LinearWrap, null, null, null, matrix);
            player.DrawMask(spriteBatch);
            spriteBatch.End();

            // Controls
            spriteBatch.Begin(SpriteSortMode.Immediate, null, SamplerState.LinearWrap, null, null, null, matrix);
            HUD.Draw(spriteBatch);
            spriteBatch.End();

            // Overlay, Menus
            spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.LinearWrap, null, null, null, matrix);
            HUD.DrawVignette(spriteBatch);
            MenuManager.Draw(spriteBatch, world, player);
            if (MaskGame.Save.Instance.ShowFPS)
            {
                // Rate is the ceiling of 1 / frame seconds; the tiny added term keeps the divisor
                // above zero. A 0.02 s frame gives 50.
                spriteBatch.DrawString(Elnevo, Convert.ToString(Math.Ceiling(1 / (gameTime.ElapsedGameTime.TotalSeconds + 1.0000000036274937E-15))), new Vector2(1240, 0), Color.White);
                // A rate other than 60 records it and counts a bad frame. On a 60 frame a count of
                // 1 rises to 2 instead of resetting, so one dip stays red for two frames: 50 → 1
                // (red), 60 → 2 (red), 60 → 0 (hidden).
                if (Math.Ceiling(1 / (gameTime.ElapsedGameTime.TotalSeconds + 1.0000000036274937E-15)) != 60)
                {
                    BadFramerateRegister = (float)Math.Ceiling(1 / (gameTime.ElapsedGameTime.TotalSeconds + 1.0000000036274937E-15));
                    FramerateProblemFrames += 1;
                }
                else if((FramerateProblemFrames >= 2 || FramerateProblemFrames == 0)){
                    FramerateProblemFrames = 0;
                }
                else
                {
                    FramerateProblemFrames += 1;
                }
                if (FramerateProblemFrames != 0)
                {
                    spriteBatch.DrawString(Elnevo, Convert.ToString(BadFramerateRegister), new Vector2(1170, 0), Color.Red, 0, Vector2.Zero, 2, 0, 0);
                }
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Replaces the player and world fields with new ones, the player starting in room 0 with
        /// the bedrock theme.
        /// </summary>
        public void InitGame()
        {
            player = new Player(new Room(0, Room.Theme.bedrock));
            world = new World(player, PurgatoryNext);
            // The flag is consumed here, so the mask-47 start applies to one new game only.
            if (Game1.PurgatoryNext)
            {
                Game1.PurgatoryNext = false;
                Mask.UnlockMask(47);
                player.ChangeMask(47);
            }
            // Reset after the new player exists, so the camera starts on it.
            Camera.Reset(player);
        }

        /// <summary>
        /// Needs the world from InitGame. The menu is closed and its components refreshed before
        /// the tutorial is loaded into the world.
        /// </summary>
        public void PlayTuto(int tutoID)
        {
            MenuManager.State = MenuManager.MenuState.closed;
            MenuManager.GetMenuComponents(MenuManager.State);
            world.LoadTuto(tutoID);
        }

        /// <summary>
        /// World-space rectangle: subtract the camera's top-left corner, then multiply by zoom. X =
        /// 300, camera X = 100, zoom 2 gives screen X 400. The source offset X % texture.Width
        /// tiles the texture, which the wrap samplers in Draw repeat past its edge.
        /// </summary>
        public static void DrawRectangle(SpriteBatch spriteBatch, Rectangle rectangleToDraw, Color color, Texture2D texture = null)
        {
            if (texture == null)
            {
                texture = rectangle;
            }
            // The camera Y is truncated to int before the subtraction, while the camera X is not.
            spriteBatch.Draw(texture,
                    new Rectangle((int)((rectangleToDraw.X - Camera.TopLeftCameraPosition.X) * Camera.Zoom),
                    (int)((rectangleToDraw.Y - (int)Camera.TopLeftCameraPosition.Y) * Camera.Zoom),
                    (int)(rectangleToDraw.Width * Camera.Zoom),
                    (int)(rectangleToDraw.Height * Camera.Zoom)),
                    new Rectangle((rectangleToDraw.X % texture.Width), (rectangleToDraw.Y % texture.Height), rectangleToDraw.Width, rectangleToDraw.Height),
                        color);
        }

        /// <summary>
        /// Subtracting half the scaled text size centres the string both ways on (640, Y_Position).
        /// </summary>
        public static void StringCenterDraw(SpriteBatch spriteBatch, string str, SpriteFont font, float Y_Position, Color text_color, float scale)
        {
            spriteBatch.DrawString(font, str, new Vector2(1280 / 2, Y_Position) - (font.MeasureString(str) * 0.5f * scale), text_color, 0, new Vector2(), scale, 0, 0f);
        }

        static List<Rectangle> RectangleToDrawList = new List<Rectangle>();

        /// <summary>
        /// Only appends to RectangleToDrawList; it draws nothing itself.
        /// </summary>
        public static void DrawRectangle(Rectangle rectangleToDraw)
        {
            RectangleToDrawList.Add(rectangleToDraw);
        }

        // Same as above but does not depend on camera
        public static void DrawRectangleScreen(SpriteBatch spriteBatch, Rectangle rectangleToDraw, Color color, Rectangle Source, Texture2D texture = null)
        {
            if (texture == null)
            {
                texture = rectangle;
            }
            spriteBatch.Draw(texture,
                    new Rectangle(rectangleToDraw.X,
                    rectangleToDraw.Y,
                    rectangleToDraw.Width,
                    rectangleToDraw.Height),
                    new Rectangle((Source.X % (Source.Width)), (Source.Y % (Source.Height)), rectangleToDraw.Width, rectangleToDraw.Height),
                        color);
        }

        /// <summary>
        /// Screen-space variant whose source offset is the destination position modulo the texture
        /// size.
        /// </summary>
        public static void DrawRectangleScreen(SpriteBatch spriteBatch, Rectangle rectangleToDraw, Color color, Texture2D texture = null)
        {
            if (texture == null)
            {
                texture = rectangle;
            }
            spriteBatch.Draw(texture,
                    new Rectangle(rectangleToDraw.X,
                    rectangleToDraw.Y,
                    rectangleToDraw.Width,
                    rectangleToDraw.Height),
                    new Rectangle((rectangleToDraw.X % texture.Width), (rectangleToDraw.Y % texture.Height), rectangleToDraw.Width, rectangleToDraw.Height),
                        color);
        }

        /// <summary>
        /// Draws a size×size square centred on the point in world space; with size 5 the square
        /// starts 2.5 units left of and above the point before zoom.
        /// </summary>
        public static void DrawPoint(SpriteBatch spriteBatch, Vector2 PointToDraw, Color color, int size = 5, Texture2D texture = null)
        {
            if (texture == null)
            {
                texture = rectangle;
            }
            spriteBatch.Draw(texture,
                    new Rectangle((int)((PointToDraw.X - size / 2f - Camera.TopLeftCameraPosition.X) * Camera.Zoom),
                    (int)((PointToDraw.Y - size / 2f - (int)Camera.TopLeftCameraPosition.Y) * Camera.Zoom),
                    (int)(size * Camera.Zoom),
                    (int)(size * Camera.Zoom)),
                    new Rectangle(((int)PointToDraw.X % texture.Width),((int)PointToDraw.Y % texture.Height), size, size),
                        color);
        }

        /// <summary>
        /// NextDouble is in [0, 1), so nb ≤ 0 always gives false and nb ≥ 1 always gives true; nb =
        /// 0.3 is true about 30% of the time.
        /// </summary>
        public static bool GetBool(Random r, float nb)
        {
            return r.NextDouble() < nb;
        }

        /// <summary>
        /// Converts a world position to screen space with the camera offset and zoom, then draws
        /// white text in the Elnevo font.
        /// </summary>
        public void DrawString(SpriteBatch spriteBatch, string str, Vector2 pos)
        {
            spriteBatch.DrawString(Elnevo, str, Camera.Zoom * (pos - Camera.TopLeftCameraPosition), Color.White);
        }

        /// <summary>
        /// Keeps MenuManager.fullscreen in step with the new mode and rebuilds the scale matrix
        /// before flipping the mode.
        /// </summary>
        public void ToggleFullscreen()
        {
            float width, height;
            if (!graphics.IsFullScreen)
            {
                MenuManager.fullscreen = true;

                Console.WriteLine("[BEFORE]GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width:"+ GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width.ToString());
                Console.WriteLine("[BEFORE]GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height:" + GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height.ToString());

                width = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                height = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                // Fullscreen renders at the display's own resolution, then uses the same aspect
                // adjustment as Initialize to pick the scale.
                graphics.PreferredBackBufferWidth = (int)width;
                graphics.PreferredBackBufferHeight = (int)height;

                float tempwidth = width * 720 / 1280;
                float tempheight = height * 1280 / 720;

                if (tempwidth > tempheight)
                {
                    height = width * 1280 / 720;
                }
                else
                {
                    width = height * 1280 / 720;
                }

                GameInput.ReadScreenSize(new Vector2(width, height));
                var scaleX = (float)width / 1280;
                var scaleY = (float)height / 720;

                Console.WriteLine("scaleX:" + scaleX.ToString() + " scaleY:" + scaleY.ToString());

                // this creates the scale matrix
                matrix = Matrix.CreateScale(scaleX, scaleY, 1);
            }
            else
            {
                // Windowed mode returns to a 1280×720 back buffer with a scale of 1 on both axes.
                MenuManager.fullscreen = false;
                height = 720;
                width = 1280;
                graphics.PreferredBackBufferWidth = (int)width;
                graphics.PreferredBackBufferHeight = (int)height;
                GameInput.ReadScreenSize(new Vector2(width, height));
                var scaleX = (float)width / 1280;
                var scaleY = (float)height / 720;

                Console.WriteLine("scaleX:" + scaleX.ToString() + " scaleY:" + scaleY.ToString());

                // this creates the scale matrix
                matrix = Matrix.CreateScale(scaleX, scaleY, 1);
            }
            // The flip and ApplyChanges come after the new back buffer size is set, so both take
            // effect together.
            graphics.ToggleFullScreen();
            graphics.ApplyChanges();
        }

        /// <summary>
        /// Resizes the back buffer to the window's current client size.
        /// </summary>
        private void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            Console.WriteLine("Window_ClientSizeChanged");
            graphics.PreferredBackBufferWidth = Window.ClientBounds.Width;
            graphics.PreferredBackBufferHeight = Window.ClientBounds.Height;
            graphics.ApplyChanges();
        }
    }
}
