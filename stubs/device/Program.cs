// The device program (stand-in for the host): starts the app's launcher activity on the stand-in
// system, then carries out the host events given as arguments, in order:
//   boot | alarms | scan DATA [LABELTYPE] | dialog ok|cancel | back
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace StandIn
{
    public static class Host
    {
        static readonly string[] Events = { "boot", "alarms", "scan", "dialog", "back" };

        public static int Main(string[] args)
        {
            Start();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "boot": Boot(); break;
                    case "alarms": Alarms(); break;
                    case "scan" when i + 1 < args.Length:
                        var data = args[++i];
                        Scan(data, i + 1 < args.Length && !Events.Contains(args[i + 1]) ? args[++i] : null);
                        break;
                    case "dialog" when i + 1 < args.Length && (args[i + 1] == "ok" || args[i + 1] == "cancel"):
                        Dialog(args[++i] == "ok");
                        break;
                    case "back": Back(); break;
                    default:
                        Console.Error.WriteLine("usage: device [boot | alarms | scan DATA [LABELTYPE] | dialog ok|cancel | back]...");
                        return 2;
                }
            }
            return 0;
        }

        /// <summary>Powers the device on and starts the app's launcher activity.</summary>
        public static Activity Start()
        {
            Device.PowerOn();
            DataWedge.Register();
            var launcher = Device.AppTypes.Single(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
            var intent = new Intent(Device.Application, launcher);
            intent.AddFlags(ActivityFlags.NewTask);
            Device.StartActivity(intent);
            Device.RunPending();
            return Device.Top;
        }

        /// <summary>Restarts the device: what ran is gone, then BOOT_COMPLETED goes out.</summary>
        public static void Boot()
        {
            Device.Print("device rebooted");
            Device.Reboot();
            DataWedge.Register();
            Device.SendBroadcast(new Intent("android.intent.action.BOOT_COMPLETED"));
            Device.RunPending();
        }

        public static void Alarms()
        {
            AlarmManager.FireDue();
            Device.RunPending();
        }

        /// <summary>A barcode read, broadcast by DataWedge as its intent output is set up.</summary>
        public static void Scan(string data, string labelType)
        {
            DataWedge.Scan(data, labelType);
            Device.RunPending();
        }

        /// <summary>Presses OK or Cancel on the open dialog.</summary>
        public static void Dialog(bool ok)
        {
            var dialog = Device.Top?.Dialogs.LastOrDefault();
            if (dialog == null) Device.Print("no dialog is open");
            else dialog.Press(ok ? -1 : -2);
            Device.RunPending();
        }

        public static void Back()
        {
            if (Device.Top == null) Device.Print("no activity is open");
            else Device.Top.OnKeyDown(Android.Views.Keycode.Back, new Android.Views.KeyEvent(Android.Views.KeyEventActions.Down, Android.Views.Keycode.Back));
            Device.RunPending();
        }
    }

    /// <summary>Stand-in for the Zebra DataWedge service: it keeps the intent output that a SET_CONFIG
    /// intent sets and broadcasts each scan with it.</summary>
    public class DataWedge : BroadcastReceiver
    {
        static string action, category;

        public static void Register()
        {
            var filter = new IntentFilter("com.symbol.datawedge.api.ACTION");
            Device.Receivers.Add((new DataWedge(), filter, Device.Application));
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var config = intent.GetBundleExtra("com.symbol.datawedge.api.SET_CONFIG");
            var plugin = config?.GetBundle("PLUGIN_CONFIG");
            var param = plugin?.GetBundle("PARAM_LIST");
            if (plugin?.GetString("PLUGIN_NAME") != "INTENT" || param?.GetString("intent_output_enabled") != "true") return;
            action = param.GetString("intent_action");
            category = param.GetString("intent_category");
            Device.Print($"DataWedge profile {config.GetString("PROFILE_NAME")}: scans go out as {action} ({category})");
        }

        public static void Scan(string data, string labelType)
        {
            if (action == null)
            {
                Device.Print("scan not sent: DataWedge has no intent output set up");
                return;
            }
            var intent = new Intent(action);
            if (category != null) intent.AddCategory(category);
            intent.PutExtra("com.motorolasolutions.emdk.datawedge.source", "scanner");
            intent.PutExtra("com.motorolasolutions.emdk.datawedge.data_string", data);
            if (labelType != null) intent.PutExtra("com.motorolasolutions.emdk.datawedge.label_type", labelType);
            Device.Print($"scan: {data} {labelType}");
            Device.SendBroadcast(intent);
        }
    }
}
