/*
 * Android launch activity that hands a vibration manager and a platform service to the shared game
 * and keeps the screen in sticky immersive fullscreen. It also shows a splash image over the game
 * view until the game raises OnLoadingContent. OnCreate stacks the game's view and the splash in
 * one FrameLayout, stores the display language for translation, then starts the game loop.
 * OnResume reapplies the fullscreen flags each time the activity returns to the foreground.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Java.Interop;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using System;

namespace MaskUp.Android
{
    [Activity(Label = "Mask Up"
        , MainLauncher = true
        , Icon = "@drawable/icon"
        , Theme = "@style/Theme.Splash"
        , AlwaysRetainTaskState = true
        , LaunchMode = LaunchMode.SingleInstance
        , ScreenOrientation = ScreenOrientation.UserLandscape
        , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.ScreenLayout
        , Immersive = true
        )]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity
    {

        global::Android.Widget.FrameLayout layout;
        global::Android.Views.View splashView;

        protected override void OnCreate(Bundle bundle)
        {
            // VibrationManager keeps the context and vibrator in static fields, so Initialize must
            // run before the game's first Update can vibrate.
            VibrationManager manager = new VibrationManager();
            manager.Initialize(this);

            base.OnCreate(bundle);

            var service = new GooglePlayService();
            var g = new Shared.Game1(manager, service);

            g.Services.GetService<View>().SystemUiVisibility = StatusBarVisibility.Hidden;
            g.OnLoadingContent += G_OnLoadingContent;


            // In a FrameLayout later children draw above earlier ones, so the splash added after
            // the game view covers it until it is removed.
            layout = new global::Android.Widget.FrameLayout(ApplicationContext);
            layout.AddView(g.Services.GetService<View>());

            var backgroundId = Resources.GetIdentifier("splash", "drawable", PackageName);

            splashView = new global::Android.Widget.ImageView(ApplicationContext);
            splashView.SetBackgroundResource(backgroundId);

            layout.AddView(splashView);

            SetContentView(layout);


            // Sticky immersive hides the navigation and status bars; a swipe shows them only
            // briefly before they hide again.
            SystemUiFlags flag = SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.Immersive | SystemUiFlags.ImmersiveSticky;
            Window.DecorView.SystemUiVisibility = flag;
            this.Immersive = true;
            try
            {
                // Gets the display language's name as written in the default locale, for example
                // "English", and passes that name rather than a code to the translator.
                string language = Java.Util.Locale.GetDefault(Java.Util.Locale.Category.Display).GetDisplayLanguage(Java.Util.Locale.Default);
                System.Console.WriteLine("THIS IS THE LOCALE : " + language);

                Java.Util.Locale.GetDefault(Java.Util.Locale.Category.Display).GetJniTypeName();
                MaskUp.Shared.Translator.Game_Language = language;
            }
            catch 
            {
                // On any failure Game_Language keeps whatever value it already had and startup
                // continues.
                System.Console.WriteLine("FAILED TO GET SYSTEM LOCALE");
            }
            g.Run();
        }

        protected override void OnResume()
        {
            // The same flags as in OnCreate, set again because the bars can reappear while the
            // activity is away.
            SystemUiFlags flag = SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.Immersive | SystemUiFlags.ImmersiveSticky;
            Window.DecorView.SystemUiVisibility = flag;
            this.Immersive = true;
            base.OnResume();
        }

        private void G_OnLoadingContent(object sender, EventArgs e)
        {
            // Removing the splash uncovers the game view below it in the layout.
            layout.RemoveView(splashView);
        }
    }
}
