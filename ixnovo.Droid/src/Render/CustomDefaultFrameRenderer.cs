/*
 * Replaces the Android background of every Xamarin.Forms Frame with a GradientDrawable carrying
 * the frame's corner radius, background colour and a one-pixel border in the border colour.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using ixnovo.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Frame), typeof(ixnovo.Droid.Render.CustomDefaultFrameRenderer))]
namespace ixnovo.Droid.Render
{
    public class CustomDefaultFrameRenderer : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public CustomDefaultFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Frame> e)
        {
            base.OnElementChanged(e);

            var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
            // CornerRadius is in device-independent units and is scaled to pixels: 8 at density
            // 2.0 gives 16, applied to both axes of all four corners; zero or less leaves square
            // corners.
            var radius = Element.CornerRadius * density;
            var gradientDrawable = new GradientDrawable();
            if (radius > 0)
                gradientDrawable.SetCornerRadii(new float[] { radius, radius, radius, radius, radius, radius, radius, radius });

            gradientDrawable.SetColor(Element.BackgroundColor.ToAndroid());

            gradientDrawable.SetStroke(1, Element.BorderColor.ToAndroid());
            Control.SetBackground(gradientDrawable);
        }
    }
}
