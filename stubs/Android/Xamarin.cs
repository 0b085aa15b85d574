// Stand-in for Xamarin.Forms' Android platform (Forms.Init, FormsApplicationActivity, renderers),
// Xamarin.Essentials' device calls, Rg.Plugins.Popup and FFImageLoading. The real Xamarin.Forms
// package does the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using StandIn;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        /// <summary>Gives Xamarin.Forms its platform services and system resources, and registers the
        /// renderers and dependencies that the platform's assemblies declare.</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            /// <summary>
            /// Always false in this stub, so no caller marshals to the main thread; Xamarin.Forms
            /// on Android gives true off the main looper's thread.
            /// </summary>
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Fixed to Light here, where Xamarin.Forms on Android reads the night mode of the
            /// current configuration.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => StandIn.Device.Post(action);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            // Nothing in the app calls the rest: a timer, an animation, a URI, sizes, storage.
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
            public Color GetNamedColor(string name) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        protected void LoadApplication(Application application)
        {
            // Only prints the application's type name, unlike Xamarin.Forms, which makes it the
            // current application and shows its main page.
            StandIn.Device.Print($"app loaded: {application.GetType().Name}");
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public TElement OldElement { get; }
        public TElement NewElement { get; }

        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    /// <summary>A renderer is the native view of its element; OnElementChanged runs when it gets one.</summary>
    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
    }

    public class EntryRenderer : VisualElementRenderer<Entry>
    {
        public EntryRenderer(Context context) : base(context) { }

        public global::Android.Widget.EditText Control { get; private set; }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            if (Control == null && e.NewElement != null)
            {
                Control = new global::Android.Widget.EditText(Context);
                AddView(Control);
            }
        }
    }

    public static class Platform
    {
        /// <summary>Creates the renderer registered for the element's type and gives it the element.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            // No fallback here: an element with no registered renderer gives null and SetElement
            // throws, whereas Xamarin.Forms falls back to a default renderer.
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer.SetElement(element);
            return renderer;
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((byte)(255 * self.R), (byte)(255 * self.G), (byte)(255 * self.B), (byte)(255 * self.A));
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>The frame's renderer is its own native view.</summary>
    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public FrameRenderer(Context context) : base(context) { }

        public FrameRenderer Control => this;
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        /// <summary>
        /// Only stores the activity; Essentials also follows the activity lifecycle, so its
        /// CurrentActivity tracks the activity in front.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        /// <summary>Essentials asks for no permissions in this app, so no request waits on a result.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    /// <summary>
    /// Runs every action inline in this stub; Essentials runs it inline only on the main thread and
    /// otherwise posts it to the main looper.
    /// </summary>
    public static class MainThread
    {
        /// <summary>Everything here runs on the main thread, so the action runs at once.</summary>
        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public static class VersionTracking
    {
        /// <summary>The installed app's version code.</summary>
        public static string CurrentBuild => StandIn.Device.InstalledVersionCode.ToString();
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => StandIn.Device.Profile("manufacturer");
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context) { }

        /// <summary>True when a popup is open, for the caller to close; otherwise runs the handler.</summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            // Returns true without touching the stack; the plugin itself asks the top popup and
            // pops it unless the page declines.
            if (Services.PopupNavigation.Instance.PopupStack.Count > 0) return true;
            backPressedHandler?.Invoke();
            return false;
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public List<Pages.PopupPage> PopupStack { get; } = new List<Pages.PopupPage>();

        public Task PushAsync(Pages.PopupPage page, bool animate = true)
        {
            PopupStack.Add(page);
            StandIn.Device.Print($"popup opened: {page.GetType().Name}");
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            var page = PopupStack.Last();
            PopupStack.Remove(page);
            StandIn.Device.Print($"popup closed: {page.GetType().Name}");
            return Task.CompletedTask;
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        /// <summary>The app shows no CachedImage, so there is no renderer to register.</summary>
        public static void Init(bool? enableFastRenderer) { }
    }
}
