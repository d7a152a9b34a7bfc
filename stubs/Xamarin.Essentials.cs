// Stand-in for the two Xamarin.Essentials calls the phone classes make (the served package throws
// on this platform): the launcher writes the address it is asked to open to the console, and the
// vibration writes its length.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task<bool> TryOpenAsync(string uri)
        {
            Console.WriteLine("Open link " + uri);
            return Task.FromResult(true);
        }
    }

    public static class Vibration
    {
        public static void Vibrate(double duration)
        {
            Console.WriteLine("Vibrate " + duration + " ms");
        }
    }
}
