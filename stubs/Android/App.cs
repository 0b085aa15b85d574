// Stand-in for Mono.Android's Android.App: activities, services, the application, alarms,
// dialogs and the download manager, carried out by the stand-in system (StandIn.Device).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public string[] Actions { get; }

        public IntentFilterAttribute(string[] actions) { Actions = actions; }
    }

    public class Application : Context
    {
        public static Android.Content.Context Context => Device.Application;
    }

    public partial class Activity : Context
    {
        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public readonly List<AlertDialog> Dialogs = new List<AlertDialog>();

        /// <summary>
        /// Always passes null as the saved state, so OnCreate never sees a restored bundle; Android
        /// passes the saved Bundle when it recreates an activity.
        /// </summary>
        internal void CallOnCreate() => OnCreate(null);

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        internal void CallOnDestroy() => OnDestroy();

        protected virtual void OnDestroy() { }

        public void Finish() => Device.Finish(this);

        /// <summary>The system asks the user; a permission the manifest declares is granted.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Device.Post(() =>
            {
                var results = permissions.Select(p => Device.Declares(p) ? Permission.Granted : Permission.Denied).ToArray();
                for (int i = 0; i < permissions.Length; i++)
                {
                    if (results[i] == Permission.Granted) Device.Granted.Add(permissions[i]);
                    Device.Print($"permission {permissions[i]}: {results[i].ToString().ToLowerInvariant()}");
                }
                OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }

        /// <summary>
        /// Reports every key as handled by returning true and runs OnBackPressed on key-down;
        /// Android's default returns false for keys it does not handle and calls OnBackPressed on
        /// key-up.
        /// </summary>
        public virtual bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back) OnBackPressed();
            return true;
        }

        public virtual void OnBackPressed() => Finish();
    }

    public abstract class Service : Context
    {
        internal virtual void CallStart(Intent intent) { }
    }

    public abstract class IntentService : Service
    {
        internal override void CallStart(Intent intent) => OnHandleIntent(intent);

        protected abstract void OnHandleIntent(Intent intent);
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000 }

    public class PendingIntent
    {
        static readonly Dictionary<string, PendingIntent> existing = new Dictionary<string, PendingIntent>();
        public Intent Intent { get; private set; }

        /// <summary>The same target and request code give back the same pending intent.</summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The key leaves out the intent's data, type and categories, which Android also
            // compares. The flags are ignored and the stored intent is always replaced, whereas
            // Android keeps the first intent's extras unless UpdateCurrent is given.
            var key = $"{intent.ComponentType?.FullName}|{intent.Action}|{requestCode}";
            if (!existing.TryGetValue(key, out var pending)) existing[key] = pending = new PendingIntent();
            pending.Intent = intent;
            return pending;
        }

        public void Send() => Device.SendBroadcast(Intent);
    }

    public enum AlarmType { RtcWakeup = 0 }

    public class AlarmManager
    {
        public class Alarm
        {
            public long Trigger;
            public long Interval;
            public PendingIntent Operation;
        }

        /// <summary>Alarms set, at most one per pending intent; a reboot clears them.</summary>
        public static readonly List<Alarm> Alarms = new List<Alarm>();

        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            Set(new Alarm { Trigger = triggerAtMillis, Interval = intervalMillis, Operation = operation });

        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation) =>
            Set(new Alarm { Trigger = triggerAtMillis, Operation = operation });

        static void Set(Alarm alarm)
        {
            Alarms.RemoveAll(a => a.Operation == alarm.Operation);
            Alarms.Add(alarm);
            Device.Print($"alarm set: {alarm.Operation.Intent.ComponentType?.Name} at {DateTimeOffset.FromUnixTimeMilliseconds(alarm.Trigger):u}"
                + (alarm.Interval > 0 ? $", every {alarm.Interval} ms" : ""));
        }

        /// <summary>Fires the alarms due by now; a repeating one moves to its next time.</summary>
        public static void FireDue()
        {
            var now = Java.Lang.JavaSystem.CurrentTimeMillis();
            foreach (var alarm in Alarms.Where(a => a.Trigger <= now).ToList())
            {
                if (alarm.Interval > 0)
                    while (alarm.Trigger <= now) alarm.Trigger += alarm.Interval;
                else
                    Alarms.Remove(alarm);
                Device.Print($"alarm fired: {alarm.Operation.Intent.ComponentType?.Name}");
                alarm.Operation.Send();
            }
        }
    }

    public class AlertDialog
    {
        string title, message;
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        Activity owner;

        /// <summary>Presses the button (DialogInterface's BUTTON_POSITIVE -1, BUTTON_NEGATIVE -2) and closes.</summary>
        public void Press(int which)
        {
            owner.Dialogs.Remove(this);
            var button = buttons[which];
            Device.Print($"dialog button pressed: {button.Text}");
            button.Handler?.Invoke(this, new DialogClickEventArgs(which));
        }

        public void Show()
        {
            owner.Dialogs.Add(this);
            Device.Print($"dialog: {title}: {message} [{string.Join("] [", buttons.Values.Select(b => b.Text))}]");
        }

        public class Builder : IDisposable
        {
            readonly AlertDialog dialog = new AlertDialog();

            /// <summary>
            /// The cast throws for any context that is not an Activity; Android's builder accepts
            /// any Context.
            /// </summary>
            public Builder(Context context) { dialog.owner = (Activity)context; }

            public Builder SetTitle(string title) { dialog.title = title; return this; }
            public Builder SetMessage(string message) { dialog.message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons[-1] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons[-2] = (text, handler); return this; }
            public AlertDialog Create() => dialog;
            public void Dispose() { }
        }
    }

    public enum DownloadStatus { Successful = 8, Failed = 16 }

    public class DownloadManager
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        public const string ExtraDownloadId = "extra_download_id";
        public const string ColumnStatus = "status";
        public const string ColumnLocalUri = "local_uri";

        static readonly Dictionary<long, (DownloadStatus Status, string LocalUri)> downloads = new Dictionary<long, (DownloadStatus, string)>();
        static long lastId;

        /// <summary>Downloads after the call has returned, into the request's destination (as name-1.ext
        /// when that file exists), then broadcasts the completion.</summary>
        public long Enqueue(Request request)
        {
            long id = ++lastId;
            Device.Print($"download enqueued: {request.Uri}");
            Device.Post(() =>
            {
                var dir = Android.OS.Environment.GetExternalStoragePublicDirectory(request.DirType).Path;
                var name = request.SubPath;
                for (int n = 1; File.Exists(Device.HostPath(dir + "/" + name)); n++)
                    name = Path.GetFileNameWithoutExtension(request.SubPath) + "-" + n + Path.GetExtension(request.SubPath);
                var path = dir + "/" + name;
                try
                {
                    using (var http = new HttpClient())
                    {
                        var bytes = http.GetByteArrayAsync(request.Uri.ToString()).GetAwaiter().GetResult();
                        Directory.CreateDirectory(Path.GetDirectoryName(Device.HostPath(path)));
                        File.WriteAllBytes(Device.HostPath(path), bytes);
                    }
                    downloads[id] = (DownloadStatus.Successful, "file://" + path);
                    Device.Print($"download complete: {path}");
                }
                catch (HttpRequestException e)
                {
                    downloads[id] = (DownloadStatus.Failed, null);
                    Device.Print($"download failed: {request.Uri}: {e.Message}");
                }
                var done = new Intent(ActionDownloadComplete);
                done.PutExtra(ExtraDownloadId, id);
                Device.SendBroadcast(done);
            });
            return id;
        }

        /// <summary>Rows of (_id, status, local_uri) for the downloads the query names.</summary>
        public Android.Database.ICursor InvokeQuery(Query query) =>
            new Android.Database.Cursor(new[] { "_id", ColumnStatus, ColumnLocalUri },
                query.Ids.Where(downloads.ContainsKey).Select(id => new object[] { id, (int)downloads[id].Status, downloads[id].LocalUri }).ToList());

        public class Request
        {
            public Android.Net.Uri Uri { get; }
            public string DirType { get; private set; }
            public string SubPath { get; private set; }

            public Request(Android.Net.Uri uri) { Uri = uri; }

            public Request SetDestinationInExternalPublicDir(string dirType, string subPath)
            {
                DirType = dirType;
                SubPath = subPath;
                return this;
            }
        }

        public class Query
        {
            /// <summary>
            /// With no ids set, the query matches nothing, whereas an unfiltered Android
            /// DownloadManager query returns every download.
            /// </summary>
            public long[] Ids { get; private set; } = new long[0];

            public Query SetFilterById(params long[] ids) { Ids = ids; return this; }
        }
    }
}

namespace Android.App.Job
{
    public class JobParameters
    {
    }

    public abstract class JobService : Service
    {
        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);
    }
}

namespace Android.Database
{
    public interface ICursor
    {
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        int GetInt(int columnIndex);
        string GetString(int columnIndex);
        void Close();
    }

    public class Cursor : ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows;
        int position = -1;

        public Cursor(string[] columns, List<object[]> rows) { this.columns = columns; this.rows = rows; }

        public bool MoveToFirst() { position = 0; return rows.Count > 0; }
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public int GetInt(int columnIndex) => Convert.ToInt32(rows[position][columnIndex]);
        public string GetString(int columnIndex) => rows[position][columnIndex]?.ToString();
        public void Close() { }
    }
}
