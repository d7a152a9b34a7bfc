using System.Globalization;
using Microsoft.Xna.Framework;
using MaskUp.Android;
using MaskUp.Shared;

namespace MaskUp.Desktop
{
    /// <summary>
    /// Starts the game as Activity1.OnCreate does on the phone, with the touchscreen stand-in fed
    /// before each frame.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            VibrationManager manager = new VibrationManager();
            manager.Initialize(new global::Android.Content.Context());

            // As on the phone, the language's own name for itself: "français", "Türkçe", "English".
            CultureInfo culture = CultureInfo.CurrentUICulture;
            Translator.Game_Language = (culture.IsNeutralCulture ? culture : culture.Parent).NativeName;

            var service = new GooglePlayService();
            using var g = new DesktopGame(manager, service);
            g.Run();
        }
    }

    class DesktopGame : Game1
    {
        public DesktopGame(IFeedback feedback, IGameService service) : base(feedback, service) { }

        protected override void Update(GameTime gameTime)
        {
            TouchScreen.Update(Window);
            base.Update(gameTime);
        }
    }
}
