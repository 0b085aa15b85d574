/*
 * Starts the app, takes each service from DependencyService and calls it as the shared code would.
 * Where a service queues work on the device, Device.RunPending runs it before the results are
 * checked. The checks read return values, the activity on top, or lines the device printed to
 * TestDevice.Output.
 */
using System.Collections.Generic;
using System.IO;
using ixnovo;
using ixnovo.Droid;
using ixnovo.Utilities.DependencyServices;
using Xamarin.Forms;
using Xunit;
using Device = StandIn.Device;

namespace Tests
{
    /// <summary>
    /// Each service as the shared code reaches it, after MainActivity has started, with the facts of
    /// the device profile (stubs/device.profile).
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void NetworkServiceGivesTheWifiConnection()
        {
            TestDevice.Start();
            var network = DependencyService.Get<INetworkService>();

            Assert.Equal("10.20.30.41", network.GetIP());
            // The SSID keeps its surrounding double quotes, as Android's WifiInfo returns it.
            Assert.Equal("\"Magazzino\"", network.GetSSID());
            var wifi = network.GetWifiInfo();
            // The MAC is the fixed placeholder that Android gives apps, while the BSSID is the
            // access point's real address.
            Assert.Equal(("\"Magazzino\"", "02:00:00:00:00:00", "a4:2b:b0:11:22:33", -58), (wifi.SSID, wifi.Mac, wifi.BSSID, wifi.RSSI));
        }

        [Fact]
        public void SoundsPlayAndAMissingOneIsReported()
        {
            TestDevice.Start();
            var sounds = DependencyService.Get<IPlaySoundService>();
            sounds.PlaySuccess();
            sounds.PlayLowSuccess();
            sounds.PlayError();
            sounds.PlayAlarm();
            // Running the queued playback lets every player finish, so no MediaPlayer is left
            // unreleased.
            Device.RunPending();
            Assert.Equal(0, Android.Media.MediaPlayer.Unreleased);
            var error = Path.Combine(System.AppContext.BaseDirectory, "Resources", "raw", "error.wav");
            // The file is renamed so PlayError cannot find it, and the finally block restores it
            // even when the call throws, so later tests still have the sound.
            File.Move(error, error + ".off");
            try
            {
                sounds.PlayError();
            }
            finally
            {
                File.Move(error + ".off", error);
            }
            var output = TestDevice.Output.ToString();
            Assert.Contains("sound: success.wav", output);
            // The alarm sound is played as the system ringtone by URI, not from the app's raw
            // files.
            Assert.Contains("ringtone: content://settings/system/alarm_alert", output);
            // The missing file surfaces as a logged NullReferenceException in the device output,
            // not as an exception thrown into the test.
            Assert.Contains("[app] error: System.NullReferenceException", output);
        }

        [Fact]
        public void SpeechIsCollectedAgainAfterAStop()
        {
            TestDevice.Start();
            var speech = DependencyService.Get<ISpeechRecognizerService>();
            var heard = new List<string>();
            var recording = new List<bool>();
            speech.SpeechCollected = (s, words) => heard.AddRange(words);
            speech.PropertyChanged = (s, e) => recording.Add(speech.IsRecording);

            speech.StartRecognizer();
            Device.RunPending();
            speech.StopRecognizer();
            // The profile sets what the recognizer hears next; the first session heard the
            // profile's default phrase.
            Device.SetProfile("speech", "ubicazione");
            speech.StartRecognizer();
            Device.RunPending();

            Assert.Equal(new[] { "prelievo articolo", "ubicazione" }, heard);
            // Each session reports recording on and then off, so two sessions give four changes;
            // the stop between them adds none.
            Assert.Equal(new[] { true, false, true, false }, recording);
            Assert.Contains("permission android.permission.RECORD_AUDIO: granted", TestDevice.Output.ToString());
        }

        [Fact]
        public void SystemServiceGivesTheAndroidId()
        {
            TestDevice.Start();
            Assert.Equal("5f1c2a9e7b3d4c80", DependencyService.Get<ISystemService>().GetIdentifier());
        }

        [Fact]
        public void DownloadApkOpensShowNoteAndAnUnhandledViewShowsAToast()
        {
            TestDevice.Start();
            var download = DependencyService.Get<IDownloadAppService>();

            download.DownloadApk("http://127.0.0.1/app.apk");
            // DownloadApk opens the ShowNote activity on top.
            Assert.IsType<ShowNote>(Device.Top);

            download.DownloadApk2("http://127.0.0.1/app.apk");
            // DownloadApk2 does not open ShowNote for this URL; it shows the download-error toast.
            Assert.Contains("toast: Errore download", TestDevice.Output.ToString());
        }
    }
}
