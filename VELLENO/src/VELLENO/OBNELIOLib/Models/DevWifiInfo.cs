namespace VELLENO.OBNELIOLib.Models
{
    /// <summary>
    /// The device's Wi-Fi connection as read by the client.
    /// </summary>
    public class DevWifiInfo
    {
        public string SSID { get; set; }
        public string Mac { get; set; }
        public string BSSID { get; set; }
        /// <summary>
        /// Signal strength in dBm.
        /// </summary>
        public int RSSI { get; set; }
    }
}
