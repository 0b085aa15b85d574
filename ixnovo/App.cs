using System;
using ixnovo.Helper;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ixnovo
{
    /// <summary>
    /// The shared Forms application that the platform head loads.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// The device's maker, read from the device each time.
        /// </summary>
        public static EN_MANUFACTORER MANUFACTORER
        {
            get
            {
                var maker = (DeviceInfo.Manufacturer ?? "").ToUpperInvariant();
                if (maker.StartsWith("ZEBRA")) return EN_MANUFACTORER.ZEBRA;
                if (maker.StartsWith("HONEYWELL")) return EN_MANUFACTORER.HONEYWELL;
                return EN_MANUFACTORER.OTHER;
            }
        }

        public static void TrackError(Exception ex)
        {
            Console.WriteLine($"[app] error: {ex}");
        }

        public static void WriteToLog(string text)
        {
            Console.WriteLine($"[app] {text}");
        }
    }
}
