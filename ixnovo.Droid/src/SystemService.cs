/*
 * Supplies the shared code, through the Xamarin.Forms dependency service, with the device's
 * Android ID read from secure settings via the application content resolver.
 */
using Android.App;
using Android.Provider;

[assembly: Xamarin.Forms.Dependency(typeof(ixnovo.Droid.SystemService))]
namespace ixnovo.Droid
{
    public class SystemService : ISystemService
    {

        public string GetIdentifier()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }




    }
}
