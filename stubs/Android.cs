// Stand-in for the Android types that src/MaskUp/Android/VibrationManager.cs uses: a context that
// hands out the vibrator service, and a vibrator that writes each buzz to the console. The empty
// namespaces are the ones VibrationManager imports and uses nothing from.
using System;

namespace Android.Content
{
    public class Context
    {
        public const string VibratorService = "vibrator";

        public object GetSystemService(string name)
        {
            return name == VibratorService ? new Android.OS.Vibrator() : null;
        }
    }
}

namespace Android.OS
{
    public class Vibrator
    {
        public void Vibrate(long milliseconds)
        {
            Console.WriteLine("Vibrate " + milliseconds + " ms");
        }
    }
}

namespace Android.App { }
namespace Android.Runtime { }
namespace Android.Views { }
namespace Android.Webkit { }
namespace Android.Widget { }
