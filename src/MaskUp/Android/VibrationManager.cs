/*
 * Android haptics that batch requests: Vibrate queues durations, and Update fires one vibration of
 * the longest queued length. All state is static, so every instance shares one queue and vibrator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xamarin.Essentials;
using MaskUp.Shared;

namespace MaskUp.Android
{
    public class VibrationManager : IFeedback
    {
        public static bool EnableVibration = true;

        private static Context myContext;
        private static Vibrator vibrator;
        private static int vibrationtime = 0;
        private static List<int> Vibrations = new List<int>();

        public void Initialize(Context context)
        {
            myContext = context;
            vibrator = (Vibrator)context.GetSystemService(Context.VibratorService);
        }

        public void Vibrate(int milliseconds)
        {
            Vibrations.Add(milliseconds);
        }

        public void Update(GameTime gameTime)
        {
            if (Vibrations.Count() > 0)
            {
                // Example: requests of 40, 120 and 80 in one frame give a single 120 ms vibration.
                vibrationtime = Vibrations.Max();
                // The queue is cleared even when vibrations are turned off, so requests never
                // build up.
                Vibrations = new List<int>();
                if (MaskGame.Save.Instance.EnableVibrations)
                {
                    vibrator.Vibrate(vibrationtime);
                }
            }
        }

        public void AntiLogicVibrate(int Milliseconds)
        {
            // Vibrates only when the saved setting is off, the reverse of Update.
            if (!MaskGame.Save.Instance.EnableVibrations)
            {
                vibrator.Vibrate(Milliseconds);
            }
        }

        public static void VibrateForThread()
        {
            // Reuses the duration last chosen by Update, through Xamarin.Essentials rather than
            // the stored vibrator.
            Xamarin.Essentials.Vibration.Vibrate(vibrationtime);
        }
    }
}
