// Stand-in for Mono.Android's Android.OS, Android.Runtime, Android.Manifest, Android.Net,
// Android.Provider, Android.Media, Android.Speech, Android.Widget and Android.Views: device facts
// come from the profile (StandIn.Device), and what a user would see or hear is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using StandIn;

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public class Bundle : IParcelable
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Put(string key, object value) => values[key] = value;
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void PutString(string key, string value) => Put(key, value);
        public string GetString(string key) => Get(key) as string;
        public void PutBundle(string key, Bundle value) => Put(key, value);
        public Bundle GetBundle(string key) => Get(key) as Bundle;
        public void PutParcelableArray(string key, IParcelable[] value) => Put(key, value);
        public void PutStringArrayList(string key, IList<string> value) => Put(key, value);
        public IList<string> GetStringArrayList(string key) => Get(key) as IList<string>;
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        /// <summary>
        /// Always this one fixed path here, whatever the device or user, whereas Android gives the
        /// primary shared storage of the current user.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File("/storage/emulated/0");

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File("/storage/emulated/0/" + type);
    }

    public static class StrictMode
    {
        public static ThreadPolicy Policy { get; private set; }

        /// <summary>
        /// Only stores the policy in one static slot shared by all threads, and nothing in this
        /// stub enforces it; Android sets the policy for the calling thread and acts on it.
        /// </summary>
        public static void SetThreadPolicy(ThreadPolicy policy) => Policy = policy;

        public class ThreadPolicy
        {
            public bool PermitsAll { get; private set; }

            public class Builder
            {
                readonly ThreadPolicy policy = new ThreadPolicy();

                public Builder PermitAll() { policy.PermitsAll = true; return this; }
                public ThreadPolicy Build() => policy;
            }
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>The app's resource ids are final here, so there is nothing to update.</summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string RequestInstallPackages = "android.permission.REQUEST_INSTALL_PACKAGES";
            public const string InstallPackages = "android.permission.INSTALL_PACKAGES";
            public const string Internet = "android.permission.INTERNET";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;

        public override string ToString() => text;
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo
    {
        /// <summary>The IPv4 address with its first byte lowest, as Android gives it.</summary>
        public int IpAddress => BitConverter.ToInt32(System.Net.IPAddress.Parse(Device.Profile("wifi.ip")).GetAddressBytes(), 0);
        public string SSID => Device.Profile("wifi.ssid");
        public string BSSID => Device.Profile("wifi.bssid");
        /// <summary>
        /// Gives the profile's value as it stands, unlike Android 6 and later, which hide the
        /// address and return 02:00:00:00:00:00.
        /// </summary>
        public string MacAddress => Device.Profile("wifi.mac");
        public int Rssi => int.Parse(Device.Profile("wifi.rssi"));
    }

    public class WifiManager
    {
        /// <summary>
        /// There is no ACCESS_WIFI_STATE check here, unlike Android, which throws a
        /// SecurityException when the app lacks that permission.
        /// </summary>
        public WifiInfo ConnectionInfo => new WifiInfo();
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The resolver is ignored, and any name at all is looked up in the profile rather than
            /// only secure settings.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => Device.Profile(name);
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        string name;

        /// <summary>Finds the raw resource that the id names in the app's Resource.Raw; null where
        /// there is none.</summary>
        public static MediaPlayer Create(Context context, int resid)
        {
            var field = Device.AppTypes.Where(t => t.Name == "Raw" && t.DeclaringType?.Name == "Resource")
                .SelectMany(t => t.GetFields()).FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null) == resid);
            try
            {
                if (field == null) return null;
                var player = new MediaPlayer { name = System.IO.Path.GetFileName(Device.Resource("raw", field.Name)) };
                Unreleased++;
                return player;
            }
            catch (Android.Content.Res.Resources.NotFoundException)
            {
                return null;
            }
        }

        bool released;

        /// <summary>Players created and not yet released: each holds a native player of the device.</summary>
        public static int Unreleased { get; internal set; }

        public event EventHandler Completion;

        /// <summary>Plays the sound; it completes after the current event has returned.</summary>
        public void Start()
        {
            // No check that the player was released: Android throws an IllegalStateException for
            // Start after Release, while this still prints and raises Completion.
            Device.Print($"sound: {name}");
            Device.Post(() => Completion?.Invoke(this, EventArgs.Empty));
        }

        public void Release()
        {
            if (!released) Unreleased--;
            released = true;
        }
    }

    public enum RingtoneType { Notification = 2, Alarm = 4 }

    public class Ringtone
    {
        readonly Android.Net.Uri uri;

        internal Ringtone(Android.Net.Uri uri) { this.uri = uri; }

        public void Play() => Device.Print($"ringtone: {uri}");
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            Android.Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Alarm ? "alarm_alert" : "notification_sound"));

        public static Ringtone GetRingtone(Context context, Android.Net.Uri ringtoneUri) => new Ringtone(ringtoneUri);
    }
}

namespace Android.Speech
{
    public enum SpeechRecognizerError { Client = 5, NoMatch = 7, InsufficientPermissions = 9 }

    public interface IRecognitionListener
    {
        void OnBeginningOfSpeech();
        void OnBufferReceived(byte[] buffer);
        void OnEndOfSpeech();
        void OnError(SpeechRecognizerError error);
        void OnEvent(int eventType, Bundle @params);
        void OnPartialResults(Bundle partialResults);
        void OnReadyForSpeech(Bundle @params);
        void OnResults(Bundle results);
        void OnRmsChanged(float rmsdB);
    }

    public static class RecognizerIntent
    {
        public const string ExtraSpeechInputCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string ExtraSpeechInputPossiblyCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string ExtraSpeechInputMinimumLengthMillis = "android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraCallingPackage = "calling_package";
        public const string LanguageModelFreeForm = "free_form";
    }

    public class SpeechRecognizer
    {
        public const string ResultsRecognition = "results_recognition";

        IRecognitionListener listener;
        bool destroyed;

        public static SpeechRecognizer CreateSpeechRecognizer(Context context) => new SpeechRecognizer();

        public void SetRecognitionListener(IRecognitionListener listener) => this.listener = listener;

        /// <summary>Listens after the call has returned: ready, speech, end, then the utterance the
        /// device hears (the profile's "speech") as the result.</summary>
        public void StartListening(Intent recognizerIntent)
        {
            Device.Post(() =>
            {
                var heard = Device.Profile("speech");
                if (destroyed) listener.OnError(SpeechRecognizerError.Client);
                else if (!Device.Granted.Contains(Android.Manifest.Permission.RecordAudio)) listener.OnError(SpeechRecognizerError.InsufficientPermissions);
                else if (string.IsNullOrEmpty(heard)) listener.OnError(SpeechRecognizerError.NoMatch);
                else
                {
                    Device.Print($"speech heard: {heard}");
                    listener.OnReadyForSpeech(new Bundle());
                    listener.OnBeginningOfSpeech();
                    listener.OnEndOfSpeech();
                    var results = new Bundle();
                    results.PutStringArrayList(ResultsRecognition, new List<string> { heard });
                    listener.OnResults(results);
                }
            });
        }

        /// <summary>
        /// Does nothing, unlike Android, which stops listening and goes on to results; a
        /// StartListening already posted still delivers its outcome.
        /// </summary>
        public void StopListening() { }

        public void Destroy() => destroyed = true;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        string text;

        /// <summary>
        /// The duration is ignored.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Device.Print($"toast: {text}");
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400 }

    public enum Keycode { Back = 4 }

    public enum KeyEventActions { Down = 0 }

    public class KeyEvent
    {
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }

        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
    }

    public partial class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }
}
