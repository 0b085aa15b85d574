/*
 * Holds the update settings that the alarm, the check service and the download screen share, and
 * exposes AppUpdate as a Xamarin.Forms dependency that asks for an immediate check.
 */
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(ixnovo.Droid.AppUpdate))]
namespace ixnovo.Droid
{
        public enum  TriggerType
        {
            HARD,
            SOFT,
        };

       public static class UpdateServiceConstants
        {
            /// <summary>
            /// 60 * 60 * 1000 = 3,600,000 ms, so the repeating alarm fires once an hour.
            /// </summary>
            public static int AlarmInterval = 60 * 60 * 1000;
            public static readonly string AppServerVersionUrl = System.Environment.GetEnvironmentVariable("IXNOVO_VERSION_URL") ?? "https://updates.example/api/obnelioAppVersion.php";
            /// <summary>
            /// An environment variable overrides the download address; otherwise App.MANUFACTORER
            /// picks the APK, one for ZEBRA and another for every other value.
            /// </summary>
            public static readonly string AppDownloadUrl = System.Environment.GetEnvironmentVariable("IXNOVO_DOWNLOAD_URL") ?? (App.MANUFACTORER == Helper.EN_MANUFACTORER.ZEBRA ? "https://downloads.example/ixnovo_ZEBRA.apk" : "https://downloads.example/ixnovo_HONEYWELL.apk");
            public static readonly string AppApkName = "it.obteren.ixnovo.apk";
		}

        /// <summary>
        /// Checks at once, through the one-shot alarm and SchedulingService.
        /// </summary>
        public class AppUpdate : ILaunchUpdateCheck
        {
            public void CheckForAppUpdate()
            {
                new AlarmReceiver().SetAlarm(Android.App.Application.Context, false);
            }
        }


}
