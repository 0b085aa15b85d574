/*
 * Handles app update flows for the shared code through the Xamarin.Forms dependency service, using
 * a static Activity that Init captures. DownloadApk2 hands a URL to whatever app views APK
 * content. DownloadApk opens the ShowNote activity. The static helpers copy a URL to a file and
 * launch an installer for a fixed path on external storage. Init must be called before either
 * public method, since both read the stored Activity.
 */
using Android.Content;
using System;
using System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(ixnovo.Droid.DownloadAppService))]
namespace ixnovo.Droid
{
    public class DownloadAppService : Utilities.DependencyServices.IDownloadAppService
    {
        private static Android.App.Activity Context { get; set; }

        /// <summary>
        /// Stores the Activity shared by every instance; a later call replaces it.
        /// </summary>
        public static void Init(Android.App.Activity context)
        {
            Context = context;
        }

        public void DownloadApk2(string url)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, uri);
            // The package-archive MIME type makes Android match handlers for APK content;
            // SetDataAndType sets URI and type together, since setting the type alone would clear
            // the data.
            intent.SetDataAndType(uri, "application/vnd.android.package-archive");
            try
            {
                Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                // When no installed activity accepts the intent, a long toast is shown instead of
                // the exception propagating.
                Android.Widget.Toast.MakeText(Context, "Errore download", Android.Widget.ToastLength.Long).Show();
            }
        }

        public void DownloadApk(string url)
        {
            Intent installIntent = new Intent(Context, typeof(Droid.ShowNote));
            // NewTask lets the activity start from a context outside an existing task.
            installIntent.AddFlags(ActivityFlags.NewTask);            
            Context.StartActivity(installIntent);

        }

        static void DownloadFile(string url, Java.IO.File outputFile)
        {
            try
            {
                using var inputStream = new Java.IO.BufferedInputStream(new Java.Net.URL(url).OpenStream());
                using var fileOutputStream = new Java.IO.FileOutputStream(outputFile);
                byte[] buffer = new byte[1024];
                int bufferLength = 0;
                // Copies in 1024-byte chunks until Read returns -1 at end of stream; each write
                // uses only the bytes actually read, so a final chunk of 300 bytes writes 300, not
                // 1024.
                while ((bufferLength = inputStream.Read(buffer, 0, buffer.Length)) != -1)
                {
                    //Write buffer content to file on storage
                    fileOutputStream.Write(buffer, 0, bufferLength);
                }
                fileOutputStream.Close();
            }
            catch (Java.IO.IOException)
            {
                // A partial file is not left behind, and the caller learns of the failure.
                outputFile.Delete();
                throw;
            }
        }

        static void installApp(Android.Content.Context mycontext)
        {
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionView);

            //Here str contains the path and the apk name which you have saved in your sdcard.
            //THE APK FILE SHOULD BE IN EXTERNAL STORAGE

            string str = $"file://{Android.OS.Environment.ExternalStorageDirectory}/download/yourapp.apk";
            // The file URI points at yourapp.apk in the download folder of external storage, so
            // the file must already be saved there.
            intent.SetDataAndType(Android.Net.Uri.Parse(str), "application/vnd.android.package-archive");

            mycontext.StartActivity(intent);
        }
    }
}
