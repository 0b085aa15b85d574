// Stand-in for the Android system itself: the device's facts (from the profile file), the app's
// manifest and resources as packaged, its storage, the main thread's queue and the components the
// system creates and calls. Every effect a user of the device would see is printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace StandIn
{
    public static class Device
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        static Dictionary<string, string> profile;
        static string profileDir;
        static readonly Queue<Action> pending = new Queue<Action>();

        public static XElement Manifest { get; private set; }
        public static string PackageName => (string)Manifest.Attribute("package");
        /// <summary>The installed app: its version code and signing certificate.</summary>
        public static int InstalledVersionCode { get; set; }
        public static byte[] InstalledCertificate { get; set; }
        public static Application Application { get; private set; }
        /// <summary>The app's classes: those of the packaged assemblies built against Mono.Android.</summary>
        public static List<Type> AppTypes { get; private set; }
        public static readonly List<Activity> Activities = new List<Activity>();
        public static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> Receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        public static readonly Dictionary<string, bool> EnabledComponents = new Dictionary<string, bool>();
        public static readonly HashSet<string> Granted = new HashSet<string>();

        /// <summary>The device's storage; absolute device paths live below it.</summary>
        public static string Root => System.Environment.GetEnvironmentVariable("IXNOVO_DEVICE_ROOT") is string r && r != ""
            ? r : Path.Combine(Path.GetTempPath(), "ixnovo-device");

        /// <summary>Powers the device on with the app installed: profile, manifest, nothing running.</summary>
        public static void PowerOn()
        {
            var path = System.Environment.GetEnvironmentVariable("IXNOVO_DEVICE_PROFILE");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "device.profile");
            profileDir = Path.GetDirectoryName(Path.GetFullPath(path));
            profile = File.ReadAllLines(path)
                .Where(l => l.Contains("=") && !l.TrimStart().StartsWith("#"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
            Manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));
            InstalledVersionCode = (int)Manifest.Attribute(AndroidNs + "versionCode");
            InstalledCertificate = ReadCertificate(Path.Combine(profileDir, Profile("certificate")));
            AppTypes = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                .Where(f => !Path.GetFileName(f).StartsWith("System.") && !Path.GetFileName(f).StartsWith("Microsoft."))
                .Select(f => Assembly.Load(AssemblyName.GetAssemblyName(f)))
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "Mono.Android")).SelectMany(a => a.GetTypes()).ToList();
            EnabledComponents.Clear();
            Granted.Clear();
            // Normal permissions are granted when the app is installed.
            Granted.UnionWith(new[] { "android.permission.INTERNET", "android.permission.RECEIVE_BOOT_COMPLETED", "android.permission.ACCESS_WIFI_STATE" }.Where(Declares));
            Reboot();
        }

        /// <summary>What a restart loses: running components, registrations, alarms, queued work.</summary>
        public static void Reboot()
        {
            Activities.Clear();
            Receivers.Clear();
            pending.Clear();
            AlarmManager.Alarms.Clear();
            Android.Media.MediaPlayer.Unreleased = 0;
            Application = new Application();
        }

        public static string Profile(string key) => profile.TryGetValue(key, out var v) ? v : null;

        public static void SetProfile(string key, string value) => profile[key] = value;

        static byte[] ReadCertificate(string pem)
        {
            var text = File.ReadAllText(pem);
            var body = text.Substring(text.IndexOf("-----", 5) + 5);
            body = body.Substring(0, body.IndexOf("-----"));
            return Convert.FromBase64String(body.Split('\n').Where(l => !l.Contains(":")).Aggregate("", (a, l) => a + l.Trim()));
        }

        public static void Print(string line) => Console.WriteLine(line);

        /// <summary>Maps an absolute device path (relative ones start at "/") into the device folder.</summary>
        public static string HostPath(string devicePath) => Path.Combine(Root, devicePath.TrimStart('/'));

        /// <summary>A packaged resource file, such as ("drawable", "icon"); a missing one fails.</summary>
        public static string Resource(string type, string name)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", type);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            return file ?? throw new Android.Content.Res.Resources.NotFoundException($"resource @{type}/{name} is not packaged");
        }

        /// <summary>Resolves a reference such as "@drawable/icon" or "@style/splashscreen".</summary>
        public static void CheckReference(string reference)
        {
            if (reference == null) return;
            var parts = reference.TrimStart('@').Split('/');
            if (parts[0] != "style") { Resource(parts[0], parts[1]); return; }
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", "values");
            var found = Directory.Exists(dir) && Directory.GetFiles(dir, "*.xml")
                .SelectMany(f => XElement.Load(f).Elements("style")).Any(s => (string)s.Attribute("name") == parts[1]);
            if (!found) throw new Android.Content.Res.Resources.NotFoundException($"resource {reference} is not packaged");
        }

        public static bool Declares(string permission) =>
            Manifest.Elements("uses-permission").Any(p => (string)p.Attribute(AndroidNs + "name") == permission);

        // The main thread's queue: work posted here runs after the current event has returned.
        public static void Post(Action work) => pending.Enqueue(work);

        public static void RunPending()
        {
            while (pending.Count > 0) pending.Dequeue()();
        }

        public static Activity Top => Activities.LastOrDefault();

        public static void StartActivity(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null)
            {
                // The package installer takes an APK only through a content: or file: URI.
                if (intent.Action == Intent.ActionView && intent.Type == "application/vnd.android.package-archive"
                    && intent.Data != null && (intent.Data.Scheme == "content" || intent.Data.Scheme == "file"))
                {
                    Print($"activity started: package installer {intent.Data}");
                    return;
                }
                throw new ActivityNotFoundException($"No Activity found to handle {intent}");
            }
            var attr = type.GetCustomAttribute<ActivityAttribute>(false)
                ?? throw new ActivityNotFoundException($"Unable to find explicit activity class {type.FullName}; have you declared this activity?");
            CheckReference(attr.Icon);
            CheckReference(attr.RoundIcon);
            CheckReference(attr.Theme);
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            Activities.Add(activity);
            Print($"activity started: {type.Name}");
            activity.CallOnCreate();
        }

        public static void Finish(Activity activity)
        {
            if (!Activities.Remove(activity)) return;
            Print($"activity finished: {activity.GetType().Name}");
            activity.CallOnDestroy();
        }

        public static void StartService(Intent intent)
        {
            var type = intent.ComponentType;
            if (type?.GetCustomAttribute<ServiceAttribute>(false) == null)
                throw new ActivityNotFoundException($"Unable to start service {type?.FullName}: not found");
            Print($"service started: {type.Name}");
            Post(() => ((Service)Activator.CreateInstance(type)).CallStart(intent));
        }

        public static bool IsEnabled(Type receiver) =>
            EnabledComponents.TryGetValue(receiver.FullName, out var on) ? on : receiver.GetCustomAttribute<BroadcastReceiverAttribute>(false).Enabled;

        /// <summary>Delivers a broadcast to the registered receivers that match it and, for an explicit
        /// intent or one a manifest filter takes, to a new instance of an enabled declared receiver.</summary>
        public static void SendBroadcast(Intent intent)
        {
            if (intent.ComponentType != null)
            {
                Deliver(intent.ComponentType, intent);
                return;
            }
            foreach (var r in Receivers.Where(r => r.Filter.Matches(intent)).ToList())
            {
                Print($"broadcast {intent.Action} delivered to {r.Receiver.GetType().Name}");
                r.Receiver.OnReceive(r.Context, intent);
            }
            var declared = AppTypes.Where(t => t.GetCustomAttributes<IntentFilterAttribute>(false).Any(f => f.Actions.Contains(intent.Action)));
            foreach (var type in declared) Deliver(type, intent);
        }

        static void Deliver(Type type, Intent intent)
        {
            if (type.GetCustomAttribute<BroadcastReceiverAttribute>(false) == null || !IsEnabled(type)) return;
            Print($"broadcast {intent.Action ?? type.Name} delivered to {type.Name}");
            ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application, intent);
        }
    }
}
