/*
 * Schedules checks for a newer app build and starts them. SetAlarm arms an AlarmManager alarm
 * whose broadcast comes back to AlarmReceiver, and its OnReceive starts SchedulingService to run
 * the check. Each SetAlarm call also enables BootReceiver, which is declared disabled; once
 * enabled, it re-arms the hourly repeating alarm after a reboot.
 */
using System;
using System.Net.Http;

using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Essentials;
using Android.Content.PM;

namespace ixnovo.Droid
{
    [BroadcastReceiver]
    public class AlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Intent service = new Intent(context, typeof(SchedulingService));

            context.StartService(service);
        }

        public void SetAlarm(Context context, bool repeating)
        {
            AlarmManager am = (AlarmManager)context.GetSystemService(Context.AlarmService);

            Intent intent = new Intent(context, typeof(AlarmReceiver));

            // Request code 0 and no flags give an equal PendingIntent on every call, so a new
            // alarm replaces whichever alarm was set before, repeating or one-shot.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 0, intent, 0);

            long firstTimer = Java.Lang.JavaSystem.CurrentTimeMillis();

            if (repeating)
            {
                am.SetRepeating(AlarmType.RtcWakeup, firstTimer, UpdateServiceConstants.AlarmInterval, pendingIntent);
            }
            else
            {
                // 1000 is an absolute wall-clock time one second after the epoch, so it is already
                // in the past and the alarm fires as soon as it is set.
                am.SetExact(AlarmType.RtcWakeup, 1000, pendingIntent);
            }

            ComponentName receiver = new ComponentName(context, Java.Lang.Class.FromType(typeof(BootReceiver)).Name);

            PackageManager pm = context.PackageManager;

            pm.SetComponentEnabledSetting(receiver, ComponentEnabledState.Enabled, ComponentEnableOption.DontKillApp);
        }
    }

    [BroadcastReceiver(Enabled = false)]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
    public class BootReceiver : BroadcastReceiver
    {
        AlarmReceiver alarm = new AlarmReceiver();

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals("android.intent.action.BOOT_COMPLETED"))
            {
                alarm.SetAlarm(context, true);
            }
        }
    }

}
