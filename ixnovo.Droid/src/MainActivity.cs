/*
 * Starts the Android app: the launcher activity initialises the platform libraries and the app's
 * device services with itself or its application context, then loads the shared Forms App and
 * schedules an alarm through its AlarmReceiver. It then asks for any listed permissions not yet
 * held, and results are passed to Xamarin.Essentials. Back presses go to the popup library first,
 * so an open popup page can be closed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Media;
using Xamarin.Forms.Platform.Android;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;

namespace ixnovo.Droid
{
    /// <summary>
    /// Listing orientation, screen size and keyboard changes in ConfigurationChanges keeps the
    /// activity from being recreated on them, so OnCreate and its service setup are not rerun.
    /// </summary>
    [Activity(Label = "OBNELIO Client", Icon = "@drawable/icon", RoundIcon = "@drawable/iconRound", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsApplicationActivity
    {
        private readonly AlarmReceiver _alarm = new AlarmReceiver();
        readonly string[] Permissions =
        {
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.ReadExternalStorage,
            Android.Manifest.Permission.RequestInstallPackages,
            Android.Manifest.Permission.InstallPackages
        };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
           Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Rg.Plugins.Popup.Popup.Init(this);
            BarcodeManager.Init(this.ApplicationContext);
            NetworkService.Init(this);
            DownloadAppService.Init(this); 
            // The Zebra scanner service is only initialised for Zebra devices.
            if (App.MANUFACTORER == Helper.EN_MANUFACTORER.ZEBRA )
            {
                ZebraScannerService.Init(this);
            }        
           
            this.Window.AddFlags(WindowManagerFlags.Fullscreen);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(false);
            SpeechRecognizerService.Init(this);          
            PlaySoundService.Init(this);
            // Forms must be initialised before the App is constructed in LoadApplication.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
            _alarm.SetAlarm(this, true);
            CheckPermissions();
           
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Essentials sees the result first so its pending permission requests can complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        private void RequestAllPermissions()
        {
            RequestPermissions(Permissions, 0);
        }
        public void CheckPermissions () 
        {
            bool allGranted = true;
            // One missing permission is enough to request the whole array again, granted ones
            // included, under request code 0.
            foreach (var permission in Permissions)
            {
                if(CheckSelfPermission(permission) != Permission.Granted)
                {
                    allGranted = false;
                }
            }
            if (!allGranted)
            {
                RequestPermissions(Permissions, 0);
            }
        }

        public override async void OnBackPressed()
        {
           
            // When SendBackPressed returns true, the top popup page is popped; the lambda lets the
            // library fall back to normal activity back handling.
            if (Rg.Plugins.Popup.Popup.SendBackPressed(() => {
                base.OnBackPressed();
            }))

                    await PopupNavigation.Instance.PopAsync();
        }
    }
}
