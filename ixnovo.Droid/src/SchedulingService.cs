/*
 * Compares the installed build number with the number the version URL returns and, when the
 * server's number is higher, opens ShowNote to offer the update. It runs on the IntentService
 * worker thread that the alarm broadcast starts.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Essentials;
using VELLENO.OBNELIOLib.Models;

namespace ixnovo.Droid
{
    [Service]
    public class SchedulingService : IntentService
    {

        protected override void OnHandleIntent(Intent intent)
        {
			// Lifts StrictMode's thread checks for this thread so that the blocking web request
			// below is not flagged.
			StrictMode.ThreadPolicy policy = new StrictMode.ThreadPolicy.Builder().PermitAll().Build();
			StrictMode.SetThreadPolicy(policy);

			// Any failure, whether from the network or from parsing, is swallowed, so the check
			// does nothing until the next alarm.
			try
			{
				string text = string.Empty;

                int serverBuild = 1;

				string currentBuild = VersionTracking.CurrentBuild;

				if (!(string.IsNullOrEmpty(currentBuild) || !currentBuild.IsNumeric()))
				{
					int versione = int.Parse(currentBuild);
                    
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(UpdateServiceConstants.AppServerVersionUrl);
					request.AutomaticDecompression = DecompressionMethods.GZip;

					using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()){
						using (Stream stream = response.GetResponseStream()){
							using (var reader = new StreamReader(stream)){
                                text = reader.ReadToEnd();
                            }
						}
                    }

                    // The body must parse as a whole number, and NumberStyles.Number allows
                    // surrounding white space. With installed build 41, a body of "42\n" opens
                    // ShowNote, while "v42" fails to parse and nothing happens.
                    bool result = Int32.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat, out serverBuild);

					if (result)
					{
						if (serverBuild > versione)
						{

							Intent activity = new Intent(this, typeof(ShowNote));
							// NewTask is required to start an activity from a service context.
							activity.AddFlags(ActivityFlags.NewTask);
							this.StartActivity(activity);
						}
					}
				}
			}
			catch (Exception)
			{

			}
		}

    }
}
