using System;
using System.IO;
using Android.App;
using StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the app through the device program on a fresh device with storage of its own, and
    /// keeps what the device printed.
    /// </summary>
    static class TestDevice
    {
        public static StringWriter Output { get; private set; }

        public static Activity Start(string profile = null)
        {
            Environment.SetEnvironmentVariable("IXNOVO_DEVICE_ROOT", Path.Combine(Path.GetTempPath(), "ixnovo-tests", Guid.NewGuid().ToString("N")));
            Environment.SetEnvironmentVariable("IXNOVO_DEVICE_PROFILE", profile);
            Output = new StringWriter();
            Console.SetOut(Output);
            return Host.Start();
        }
    }
}
