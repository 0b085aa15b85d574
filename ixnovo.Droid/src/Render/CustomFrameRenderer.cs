using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using ixnovo.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Rect = Android.Graphics.Rect;

[assembly: ExportRenderer(typeof(ixnovo.Utilities.CustomFrame), typeof(ixnovo.Droid.Render.CustomFrameRenderer))]
namespace ixnovo.Droid.Render
{
    public class CustomFrameRenderer : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public CustomFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Frame> e)
        {
            base.OnElementChanged(e);

            // The cast gives null for a Frame that is not a CustomFrame, and the next line then
            // throws; this renderer only works for CustomFrame.
            var myTheme = Element as ixnovo.Utilities.CustomFrame;
            // With BorderWidth 0 or less the background from base is kept.
            if (myTheme.BorderWidth > 0)
            {
                var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
                var radius = Element.CornerRadius * density;
                var gradientDrawable = new GradientDrawable();

                if (radius > 0)
                {
                    // A corner is rounded only when its flag is on; the others stay square.
                    var BottomLeftRadius = myTheme.BottomLeftRadiusOn ? radius : 0;
                    var BottomRightRadius = myTheme.BottomRightRadiusOn ? radius : 0;
                    var TopLeftRadius = myTheme.TopLeftRadiusOn ? radius : 0;
                    var TopRigthRadius = myTheme.TopRigthRadiusOn ? radius : 0;

                    //"TLx,TLy, TRx, TRy, BRx, BRy, BLx, BLy"
                    gradientDrawable.SetCornerRadii(new float[] { TopLeftRadius, TopLeftRadius, TopRigthRadius, TopRigthRadius, BottomRightRadius, BottomRightRadius, BottomLeftRadius, BottomLeftRadius });
                }



                gradientDrawable.SetColor(Element.BackgroundColor.ToAndroid());
                Control.SetBackground(gradientDrawable);
            }

        }

        protected override void OnDraw(Canvas canvas)
        {
            var myTheme = Element as ixnovo.Utilities.CustomFrame;
            // Same cast as in OnElementChanged; a non-CustomFrame element throws here.
            if (myTheme.BorderWidth > 0)
            {
                Paint paint1 = new Paint();
                Paint paint2 = new Paint();

                paint1.AntiAlias = true;
                paint1.SetStyle(Paint.Style.Stroke);
                // BorderWidth is used as raw pixels, not scaled by density.
                paint1.StrokeWidth = (float)myTheme.BorderWidth;

                paint1.Color = myTheme.BorderColor.ToAndroid();

                paint2.AntiAlias = true;
                paint2.SetStyle(Paint.Style.Stroke);
                paint2.StrokeWidth = (float)myTheme.BorderWidth;
                paint2.Color = myTheme.BackgroundColor.ToAndroid();


                Rect r = new Rect();
                // The clip bounds are in canvas pixels and cover the visible area.
                canvas.GetClipBounds(r);
                RectF rect2 = new RectF();
                rect2.Set(r);
                // Insets each side by stroke width plus 3 px; e.g. BorderWidth 2 gives 5 px, so a
                // 100 px wide rect becomes 90. The int cast drops fractions, so 2.5 counts as 2.
                rect2.Top += (int)paint2.StrokeWidth + 3;
                rect2.Bottom -= (int)paint2.StrokeWidth + 3;
                rect2.Left += (int)paint2.StrokeWidth + 3;
                rect2.Right -= (int)paint2.StrokeWidth + 3;

                var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
                var radius = Element.CornerRadius * density;

                var BottomLeftRadius = myTheme.BottomLeftRadiusOn ? radius : 0;
                var BottomRightRadius = myTheme.BottomRightRadiusOn ? radius : 0;
                var TopLeftRadius = myTheme.TopLeftRadiusOn ? radius : 0;
                var TopRigthRadius = myTheme.TopRigthRadiusOn ? radius : 0;

                var path = new Path();
                path.AddRoundRect(rect2, new float[] { TopLeftRadius, TopLeftRadius, TopRigthRadius, TopRigthRadius, BottomRightRadius, BottomRightRadius, BottomLeftRadius, BottomLeftRadius }, Path.Direction.Cw);
                canvas.DrawPath(path, paint1);
            }
            else
            {
                // A zero-size rectangle, which draws nothing.
                canvas.DrawRoundRect(0, 0, 0, 0, 0, 0, new Paint());
            }

            // Runs after the code above, so anything drawn on the canvas before this sits beneath
            // the frame's own drawing.
            base.OnDraw(canvas);
        }
    }
}
