/*
 * Builds the DataWedge configuration as nested Bundles, from the inside out. The intent-output
 * parameters go into an INTENT plugin bundle. That bundle and a single app entry go into a profile
 * named after the package. The profile is sent as the SET_CONFIG extra of one broadcast. Nothing
 * is returned or awaited, so Init cannot tell whether DataWedge applied the configuration.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace ixnovo.Droid
{
    /// <summary>
    /// Sets up the Zebra device's DataWedge, through its SET_CONFIG intent, so that this app's scans
    /// arrive as broadcasts with DataWedgeReceiver's action and category.
    /// </summary>
    public static class ZebraScannerService
    {
        public static void Init(Activity activity)
        {
            var intentParams = new Bundle();
            intentParams.PutString("intent_output_enabled", "true");
            // These two values must equal what BarcodeManager.Init puts in its IntentFilter; if
            // they differ, scans never reach DataWedgeReceiver.
            intentParams.PutString("intent_action", DataWedgeReceiver.IntentAction);
            intentParams.PutString("intent_category", DataWedgeReceiver.IntentCategory);
            // 2: delivered as a broadcast.
            intentParams.PutString("intent_delivery", "2");

            var intentPlugin = new Bundle();
            intentPlugin.PutString("PLUGIN_NAME", "INTENT");
            intentPlugin.PutString("RESET_CONFIG", "true");
            intentPlugin.PutBundle("PARAM_LIST", intentParams);

            var app = new Bundle();
            app.PutString("PACKAGE_NAME", activity.PackageName);
            app.PutStringArrayList("ACTIVITY_LIST", new[] { "*" });

            var profile = new Bundle();
            profile.PutString("PROFILE_NAME", activity.PackageName);
            profile.PutString("PROFILE_ENABLED", "true");
            profile.PutString("CONFIG_MODE", "CREATE_IF_NOT_EXIST");
            profile.PutBundle("PLUGIN_CONFIG", intentPlugin);
            profile.PutParcelableArray("APP_LIST", new IParcelable[] { app });

            var intent = new Intent();
            intent.SetAction("com.symbol.datawedge.api.ACTION");
            intent.PutExtra("com.symbol.datawedge.api.SET_CONFIG", profile);
            activity.SendBroadcast(intent);
        }
    }
}
