using System;

namespace ixnovo.Dependency
{
    /// <summary>
    /// One barcode read: the scanned data and its label type.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        public string Data { get; }
        public string LabelType { get; }

        public StatusEventArgs(string data, string labelType)
        {
            Data = data;
            LabelType = labelType;
        }
    }
}
