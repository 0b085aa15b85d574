/*
 * Starts the app through TestDevice and checks what launching it leaves on the device: the alarm,
 * the enabled boot receiver, a granted permission and the registered dependency services. It then
 * follows a DataWedge scan to the shared app through MessagingCenter, and checks the back key with
 * a popup open. Each test calls TestDevice.Start first because device and Forms state are static,
 * and runs serially.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using ixnovo;
using ixnovo.Dependency;
using ixnovo.Droid;
using ixnovo.Utilities.DependencyServices;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms;
using Xunit;
using Device = StandIn.Device;

namespace Tests
{
    public class DroidStartTests
    {
        [Fact]
        public void StartSetsHourlyAlarmEnablesBootReceiverAndRegistersServices()
        {
            var activity = TestDevice.Start();

            Assert.IsType<MainActivity>(activity);
            var alarm = Assert.Single(AlarmManager.Alarms);
            // The repeat interval is in milliseconds, so 60 * 60 * 1000 = 3,600,000 ms is one
            // hour.
            Assert.Equal(60 * 60 * 1000, alarm.Interval);
            Assert.Equal(typeof(AlarmReceiver), alarm.Operation.Intent.ComponentType);
            Assert.True(Device.IsEnabled(typeof(BootReceiver)));
            Assert.Contains("permission android.permission.WRITE_EXTERNAL_STORAGE: granted", TestDevice.Output.ToString());
            Assert.IsType<NetworkService>(DependencyService.Get<INetworkService>());
            Assert.IsType<PlaySoundService>(DependencyService.Get<IPlaySoundService>());
            Assert.IsType<SpeechRecognizerService>(DependencyService.Get<ISpeechRecognizerService>());
            Assert.IsType<SystemService>(DependencyService.Get<ISystemService>());
            Assert.IsType<DownloadAppService>(DependencyService.Get<IDownloadAppService>());
            Assert.IsType<AppUpdate>(DependencyService.Get<ILaunchUpdateCheck>());
        }

        static List<StatusEventArgs> Subscribe()
        {
            var scans = new List<StatusEventArgs>();
            // The list is both subscriber and collector; with Application as the sender type, only
            // messages sent by the application are received.
            MessagingCenter.Subscribe<Xamarin.Forms.Application, StatusEventArgs>(scans, "scanDataReceived", (app, e) => scans.Add(e));
            return scans;
        }

        [Fact]
        public void ScanReachesTheSharedApp()
        {
            TestDevice.Start();
            var scans = Subscribe();

            Host.Scan("8001234567890", "LABEL-TYPE-EAN13");

            var scan = Assert.Single(scans);
            // The data comes back with "\r\n" appended, and the "LABEL-TYPE-" prefix is cut from
            // the label type, so "LABEL-TYPE-EAN13" becomes "EAN13".
            Assert.Equal("8001234567890\r\n", scan.Data);
            Assert.Equal("EAN13", scan.LabelType);
        }

        [Fact]
        public void ScanIntentWithoutDataIsRaisedEmpty()
        {
            TestDevice.Start();
            var scans = Subscribe();

            // A bare broadcast with the receiver's action and no extras, sent straight to the
            // device and not through DataWedge.
            Device.SendBroadcast(new Intent(DataWedgeReceiver.IntentAction));
            Host.Scan("123", null);

            Assert.Equal(2, scans.Count);
            Assert.Equal(("", ""), (scans[0].Data, scans[0].LabelType));
            // No extras give two empty strings, while a scan without a label type still gets
            // "\r\n" on its data and "Unknown" as its type.
            Assert.Equal(("123\r\n", "Unknown"), (scans[1].Data, scans[1].LabelType));
        }

        [Fact]
        public void BackClosesTheTopPopupFirstThenLeaves()
        {
            var activity = TestDevice.Start();
            // PushAsync returns a completed task, so the popup is on the stack before Back is
            // pressed.
            PopupNavigation.Instance.PushAsync(new PopupPage());

            // While the popup stack is not empty, Back closes the popup and the activity stays on
            // top; the second Back, on an empty stack, finishes the activity.
            Host.Back();
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Same(activity, Device.Top);

            Host.Back();
            Assert.Null(Device.Top);
        }
    }
}
