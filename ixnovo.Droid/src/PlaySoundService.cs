/*
 * Plays short feedback sounds for the shared code through the Xamarin.Forms dependency service.
 * The three raw-resource methods each create their own MediaPlayer from the application context
 * and release it when playback completes, so overlapping calls play independently; failures go to
 * App.TrackError. The alarm and notification methods play the system default ringtones through the
 * Context stored by Init and have no exception handling, so Init must run before them.
 */
using Android.App;
using Android.Content;
using Android.Media;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(ixnovo.Droid.PlaySoundService))]
namespace ixnovo.Droid
{
    public class PlaySoundService : IPlaySoundService
    {
        private static Context Ctx;

        /// <summary>
        /// Only PlayAlarm and PlayNotification read this context.
        /// </summary>
        public static void Init(Context ctx)
        {
            Ctx = ctx;
        }

        public void PlaySuccess()
        {
            try
            {
                MediaPlayer media = MediaPlayer.Create(Application.Context, Resource.Raw.success);
                media.Start();
                // Release frees the native player once the sound finishes; the closure keeps a
                // reference to the player until then.
                media.Completion += (sender, e) => media.Release();
            }
            catch (System.Exception e)
            {
                App.TrackError(e);
            }
        }

        public void PlayLowSuccess()
        {
            try
            {
                MediaPlayer media = MediaPlayer.Create(Application.Context, Resource.Raw.success_low);
                media.Start();
                media.Completion += (sender, e) => media.Release();
            }
            catch (System.Exception e)
            {
                App.TrackError(e);
            }
        }

        public void PlayError()
        {
            try
            {
                MediaPlayer media = MediaPlayer.Create(Application.Context, Resource.Raw.error);
                media.Start();
                media.Completion += (sender, e) => media.Release();
            }
            catch (System.Exception e)
            {
                App.TrackError(e);
            }
        }

        public void PlayAlarm()
        {
            Android.Net.Uri defaultRingtoneUri = RingtoneManager.GetDefaultUri(RingtoneType.Alarm);
            // RingtoneManager resolves the default alarm sound URI; the ringtone is not kept after
            // Play, so it cannot be stopped from here.
            Ringtone ringtone = RingtoneManager.GetRingtone(Ctx, defaultRingtoneUri);
            ringtone.Play();
        }

        public void PlayNotification()
        {
            Android.Net.Uri defaultRingtoneUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
            Ringtone ringtone = RingtoneManager.GetRingtone(Ctx, defaultRingtoneUri);
            ringtone.Play();
        }
    }
}
