/*
 * Reports the device's network identity to shared code through the Xamarin.Forms dependency
 * service. Wi-Fi details come from the WifiManager obtained through the Activity stored by Init,
 * while GetIPAddress resolves the host name through DNS instead. Every method catches any
 * exception, reports it with App.TrackError and returns null, so callers must handle a null
 * result.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.Runtime;
using System;
using System.Net;


[assembly: Xamarin.Forms.Dependency(typeof(ixnovo.Droid.NetworkService))]
namespace ixnovo.Droid
{
    public class NetworkService : INetworkService
    {
        private static Android.App.Activity Context { get; set; }

        public static void Init(Android.App.Activity context)
        {
            Context = context;
        }

        public string GetIP()
        {
            try
            {
                var manager = (Android.Net.Wifi.WifiManager)Context.GetSystemService(Android.Content.Context.WifiService);
                var ip = manager.ConnectionInfo.IpAddress;
                // The address holds its first byte lowest; returned in dotted form.
                return $"{ip & 0xff}.{(ip >> 8) & 0xff}.{(ip >> 16) & 0xff}.{(ip >> 24) & 0xff}";
            }
            catch (Exception e)
            {
                App.TrackError(e);
                return null;
            }
        }

        public string GetIPAddress()
        {
            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(Dns.GetHostName());
                // Only the first address DNS returns for the host name is used, converted with
                // MapToIPv4; an empty list gives null.
                return ips != null && ips.Length > 0 ? ips[0].MapToIPv4().ToString() : null;
            }
            catch (Exception e)
            {
                App.TrackError(e);
                return null;
            }
        }

        public string GetSSID()
        {
            try
            {
                var manager = (Android.Net.Wifi.WifiManager)Context.GetSystemService(Android.Content.Context.WifiService);
                return manager.ConnectionInfo.SSID;
            }
            catch (Exception e)
            {
                App.TrackError(e);
                return null;
            }
        }

        public VELLENO.OBNELIOLib.Models.DevWifiInfo GetWifiInfo()
        {
            try
            {
                var manager = (Android.Net.Wifi.WifiManager)Context.GetSystemService(Android.Content.Context.WifiService);
                // Each field is read from the manager's ConnectionInfo; an exception on any read
                // returns null rather than a partly filled object.
                return new VELLENO.OBNELIOLib.Models.DevWifiInfo()
                {
                    SSID = manager.ConnectionInfo.SSID,
                    Mac = manager.ConnectionInfo.MacAddress,
                    BSSID = manager.ConnectionInfo.BSSID,
                    RSSI = manager.ConnectionInfo.Rssi,                        
                };
            }
            catch (Exception e)
            {
                App.TrackError(e);
                return null;
            }
        }
    }
}
