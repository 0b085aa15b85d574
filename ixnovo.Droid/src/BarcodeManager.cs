using Android.Content;
using ixnovo.Dependency;
using Xamarin.Forms;

namespace ixnovo.Droid
{
    /// <summary>
    /// Listens for the scanner's broadcasts and hands every scan on to the shared app through
    /// MessagingCenter, as message "scanDataReceived" with the StatusEventArgs as its argument.
    /// </summary>
    public static class BarcodeManager
    {
        public static void Init(Context context)
        {
            var receiver = new DataWedgeReceiver();
            receiver.scanDataReceived += (sender, e) =>
                MessagingCenter.Send(Xamarin.Forms.Application.Current, nameof(DataWedgeReceiver.scanDataReceived), e);

            var filter = new IntentFilter(DataWedgeReceiver.IntentAction);
            filter.AddCategory(DataWedgeReceiver.IntentCategory);
            context.RegisterReceiver(receiver, filter);
        }
    }
}
