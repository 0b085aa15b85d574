// Stand-in for Mono.Android's Android.Content and Android.Content.PM: contexts, intents,
// receivers and the package manager, carried out by the stand-in system (StandIn.Device).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using StandIn;

namespace Android.Content
{
    public class Context
    {
        public const string AlarmService = "alarm";
        public const string DownloadService = "download";
        public const string WifiService = "wifi";
        public const string InputMethodService = "input_method";

        public Context ApplicationContext => Device.Application;
        public string PackageName => Device.PackageName;
        public PackageManager PackageManager => new PackageManager();
        public ContentResolver ContentResolver => new ContentResolver();
        public Android.Content.Res.Resources Resources => new Android.Content.Res.Resources();

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case AlarmService: return new AlarmManager();
                case DownloadService: return new DownloadManager();
                case WifiService: return new Android.Net.Wifi.WifiManager();
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                default: return null;
            }
        }

        public void StartActivity(Intent intent) => Device.StartActivity(intent);

        public void StartService(Intent intent) => Device.StartService(intent);

        public void SendBroadcast(Intent intent) => Device.SendBroadcast(intent);

        /// <summary>
        /// Always returns null, while Android returns the current sticky broadcast that matches the
        /// filter, if there is one.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Device.Receivers.Add((receiver, filter, this));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (Device.Receivers.RemoveAll(r => r.Receiver == receiver) == 0)
                throw new ArgumentException($"Receiver not registered: {receiver}");
        }

        public Permission CheckSelfPermission(string permission) =>
            Device.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
    }

    public class ContentResolver
    {
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
    }

    public class ComponentName
    {
        public string ClassName { get; }

        /// <summary>
        /// The context is ignored, so no package name is kept; Android's ComponentName records the
        /// context's package alongside the class name.
        /// </summary>
        public ComponentName(Context context, string className)
        {
            ClassName = className;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        NewTask = 0x10000000
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { ComponentType = type; }

        public string Action { get; set; }
        /// <summary>The class an explicit intent names.</summary>
        public Type ComponentType { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public HashSet<string> Categories { get; } = new HashSet<string>();
        public Bundle Extras { get; } = new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent PutExtra(string name, string value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, long value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Extras.Put(name, value); return this; }
        public string GetStringExtra(string name) => Extras.GetString(name);
        public long GetLongExtra(string name, long defaultValue) => Extras.Get(name) is long l ? l : defaultValue;
        public Bundle GetBundleExtra(string name) => Extras.GetBundle(name);

        public override string ToString() =>
            $"Intent {{ act={Action} cat=[{string.Join(",", Categories)}] dat={Data} typ={Type} cmp={ComponentType?.Name} }}";
    }

    public class IntentFilter
    {
        readonly string action;
        readonly HashSet<string> categories = new HashSet<string>();

        public IntentFilter(string action) { this.action = action; }

        public void AddCategory(string category) => categories.Add(category);

        /// <summary>As Android matches: the action, and every category of the intent.</summary>
        public bool Matches(Intent intent) => intent.Action == action && intent.Categories.All(categories.Contains);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public int Which { get; }

        public DialogClickEventArgs(int which) { Which = which; }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics => new Android.Util.DisplayMetrics();

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public float Density => float.Parse(Device.Profile("density") ?? "1", System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, KeyboardHidden = 0x20, ScreenSize = 0x400 }

    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum PackageInfoFlags { Signatures = 0x40 }

    public enum ComponentEnabledState { Default = 0, Enabled = 1, Disabled = 2 }

    [Flags]
    public enum ComponentEnableOption { DontKillApp = 1 }

    public class PackageInfo
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public Signature[] Signatures { get; set; }
    }

    public class Signature
    {
        readonly byte[] data;

        public Signature(byte[] data) { this.data = data; }

        public override bool Equals(object obj) => obj is Signature s && s.data.SequenceEqual(data);

        public override int GetHashCode() => data.Length;
    }

    public class PackageManager
    {
        /// <summary>Reads an APK: its manifest's package and version, and the certificates of its
        /// PKCS#7 signature blocks; null when the file is not such an archive.</summary>
        public PackageInfo GetPackageArchiveInfo(string archiveFilePath, PackageInfoFlags flags)
        {
            try
            {
                using (var zip = ZipFile.OpenRead(Device.HostPath(archiveFilePath)))
                {
                    var entry = zip.GetEntry("AndroidManifest.xml");
                    if (entry == null) return null;
                    XElement manifest;
                    // Loads the manifest as text XML and collects signatures whatever the flags.
                    // The manifest inside a built APK is binary XML, and Android fills Signatures
                    // only when the Signatures flag is given.
                    using (var s = entry.Open()) manifest = XElement.Load(s);
                    var signatures = new List<Signature>();
                    foreach (var block in zip.Entries.Where(e => e.FullName.StartsWith("META-INF/")
                        && new[] { ".RSA", ".DSA", ".EC" }.Contains(Path.GetExtension(e.FullName).ToUpperInvariant())))
                    {
                        var cms = new SignedCms();
                        using (var s = block.Open())
                        using (var m = new MemoryStream()) { s.CopyTo(m); cms.Decode(m.ToArray()); }
                        signatures.AddRange(cms.Certificates.Cast<System.Security.Cryptography.X509Certificates.X509Certificate2>().Select(c => new Signature(c.RawData)));
                    }
                    return new PackageInfo
                    {
                        PackageName = (string)manifest.Attribute("package"),
                        VersionCode = (int?)manifest.Attribute(Device.AndroidNs + "versionCode") ?? 0,
                        Signatures = signatures.ToArray()
                    };
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is System.Xml.XmlException || e is System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Knows only this app's own package; Android returns info for any installed package
            // and throws NameNotFoundException only for one that is not installed.
            if (packageName != Device.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionCode = Device.InstalledVersionCode, Signatures = new[] { new Signature(Device.InstalledCertificate) } };
        }

        public void SetComponentEnabledSetting(ComponentName componentName, ComponentEnabledState newState, ComponentEnableOption flags)
        {
            // Default is stored as disabled; in Android, Default restores whatever the manifest
            // declares for the component.
            Device.EnabledComponents[componentName.ClassName] = newState == ComponentEnabledState.Enabled;
            Device.Print($"component {componentName.ClassName} {newState.ToString().ToLowerInvariant()}");
        }

        /// <summary>Installs an archive over the app, as the package installer does once it has
        /// checked that the package and signature match.</summary>
        public static bool Install(string archiveFilePath)
        {
            var info = new PackageManager().GetPackageArchiveInfo(archiveFilePath, PackageInfoFlags.Signatures);
            var ok = info != null && info.PackageName == Device.PackageName && info.Signatures.Length > 0
                && info.Signatures.All(s => s.Equals(new Signature(Device.InstalledCertificate)));
            // Takes any version code, even a lower one, whereas Android's installer rejects a
            // downgrade.
            if (ok) Device.InstalledVersionCode = info.VersionCode;
            Device.Print(ok ? $"install: {info.PackageName} versionCode {info.VersionCode} from {archiveFilePath}"
                            : $"install failed: {archiveFilePath} is not signed like {Device.PackageName}");
            return ok;
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
