using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Content.PM;
using Android.Net;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Provider;
using ixnovo.Dependency;
using ixnovo.Utilities.DependencyServices;

namespace ixnovo.Droid
{
    /// <summary>
    /// BroadcastReceiver that receives the result of a DataWedge scan.
    /// The scan data is passed to the subscribers of the scanDataReceived event.
    /// </summary>
    [Android.Content.BroadcastReceiver]
    public class DataWedgeReceiver : Android.Content.BroadcastReceiver
    {
        /// <summary>
        /// Intent action of the received scan results.
        /// </summary>
        public static string IntentAction = "barcodescanner.RECVR";
        public static string IntentCategory = "android.intent.category.DEFAULT";
        /// <summary>
        /// Extra keys read from the scan intent.
        /// </summary>
        private static string SOURCE_TAG = "com.motorolasolutions.emdk.datawedge.source";
        private static string LABEL_TYPE_TAG = "com.motorolasolutions.emdk.datawedge.label_type";
        private static string DATA_STRING_TAG = "com.motorolasolutions.emdk.datawedge.data_string";


        /// <summary>
        /// Event fired when a scan intent has been received.
        /// </summary>
        public event EventHandler<StatusEventArgs> scanDataReceived;

        /// <summary>
        /// Notify the listener of the event that a scan has been received and the data processed. 
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="intent">The intent received.</param>
        public override void OnReceive(Context context, Intent intent)
        {
            // Only scanning events are processed.
            if (intent.Action.Equals(DataWedgeReceiver.IntentAction))
            {
                // Both stay empty unless the source is the scanner and the data is non-empty.
                string scanData = "";
                string labelType = "";
                string decodedSource = intent.GetStringExtra(SOURCE_TAG);
                // An intent without a source extra is treated as a scanner read.
                if (decodedSource == null)
                    decodedSource = "scanner";
                string decodedDataString = intent.GetStringExtra(DATA_STRING_TAG);

                if (decodedSource.Equals("scanner") && decodedDataString != null && decodedDataString.Length > 0)
                {
                    if (decodedDataString != null && decodedDataString.Length > 0)
                    {
                        labelType = intent.GetStringExtra(LABEL_TYPE_TAG);

                        if (labelType != null && labelType.Length > 0)
                        {
                            // Drops the first 11 characters; a label type shorter than 11 throws
                            // ArgumentOutOfRangeException.
                            labelType = labelType.Substring(11);
                        }
                        else
                        {
                            // A scan without a label type still reaches subscribers, with type
                            // "Unknown".
                            labelType = "Unknown";

                        }
                        // Subscribers receive the data with CRLF appended.
                        scanData = $"{decodedDataString}\r\n";
                    }

                }

                // Raised for every intent with the scan action, even one with no scanner data;
                // both arguments are then empty strings.
                scanDataReceived?.Invoke(this, new StatusEventArgs(scanData, labelType));
            }
        }
    }
}
