/*
 * Renders CustomFrame elements with a per-corner rounded shape, where each of the four corner
 * flags chooses between the frame's corner radius and a square corner. When BorderWidth is
 * positive, OnElementChanged replaces the background with a filled GradientDrawable of that shape.
 * OnDraw then strokes a matching outline in the border colour just inside the clip bounds before
 * the base renderer draws. With BorderWidth zero or less, the stock frame background is kept.
 */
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

            // The renderer is registered for CustomFrame, so this cast yields the element's corner
            // flags and border width.
            var frame = Element as ixnovo.Utilities.CustomFrame;
            if (frame.BorderWidth > 0)
            {
                var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
                // Density converts the radius to pixels, as in OnDraw, so the filled background
                // and the stroked outline round by the same amount.
                var radius = Element.CornerRadius * density;
                var gradientDrawable = new GradientDrawable();

                if (radius > 0)
                {
                    var BottomLeftRadius = frame.BottomLeftRadiusOn ? radius : 0;
                    var BottomRightRadius = frame.BottomRightRadiusOn ? radius : 0;
                    var TopLeftRadius = frame.TopLeftRadiusOn ? radius : 0;
                    var TopRigthRadius = frame.TopRigthRadiusOn ? radius : 0;

                    //"TLx,TLy, TRx, TRy, BRx, BRy, BLx, BLy"
                    gradientDrawable.SetCornerRadii(new float[] { TopLeftRadius, TopLeftRadius, TopRigthRadius, TopRigthRadius, BottomRightRadius, BottomRightRadius, BottomLeftRadius, BottomLeftRadius });
                }



                // No stroke is set on this drawable; the border is drawn in OnDraw instead.
                gradientDrawable.SetColor(Element.BackgroundColor.ToAndroid());
                Control.SetBackground(gradientDrawable);
            }

        }

        protected override void OnDraw(Canvas canvas)
        {
            var frame = Element as ixnovo.Utilities.CustomFrame;
            if (frame.BorderWidth > 0)
            {
                Paint borderPaint = new Paint();
                Paint backgroundPaint = new Paint();

                borderPaint.AntiAlias = true;
                borderPaint.SetStyle(Paint.Style.Stroke);
                borderPaint.StrokeWidth = (float)frame.BorderWidth;

                borderPaint.Color = frame.BorderColor.ToAndroid();

                backgroundPaint.AntiAlias = true;
                backgroundPaint.SetStyle(Paint.Style.Stroke);
                backgroundPaint.StrokeWidth = (float)frame.BorderWidth;
                backgroundPaint.Color = frame.BackgroundColor.ToAndroid();


                Rect r = new Rect();
                canvas.GetClipBounds(r);
                RectF borderRect = new RectF();
                borderRect.Set(r);
                // The outline is inset by the truncated stroke width plus 3 pixels per side: with
                // BorderWidth 2 and clip bounds 0,0,100,50 the rectangle becomes 5,5,95,45,
                // keeping the whole stroke inside the view.
                borderRect.Top += (int)backgroundPaint.StrokeWidth + 3;
                borderRect.Bottom -= (int)backgroundPaint.StrokeWidth + 3;
                borderRect.Left += (int)backgroundPaint.StrokeWidth + 3;
                borderRect.Right -= (int)backgroundPaint.StrokeWidth + 3;

                var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
                var radius = Element.CornerRadius * density;

                var BottomLeftRadius = frame.BottomLeftRadiusOn ? radius : 0;
                var BottomRightRadius = frame.BottomRightRadiusOn ? radius : 0;
                var TopLeftRadius = frame.TopLeftRadiusOn ? radius : 0;
                var TopRigthRadius = frame.TopRigthRadiusOn ? radius : 0;

                var path = new Path();
                // Radii follow the same order and flags as the background in OnElementChanged; Cw
                // only sets the path direction and does not change the drawn shape.
                path.AddRoundRect(borderRect, new float[] { TopLeftRadius, TopLeftRadius, TopRigthRadius, TopRigthRadius, BottomRightRadius, BottomRightRadius, BottomLeftRadius, BottomLeftRadius }, Path.Direction.Cw);
                canvas.DrawPath(path, borderPaint);
            }
            else
            {
                canvas.DrawRoundRect(0, 0, 0, 0, 0, 0, new Paint());
            }

            // The base drawing runs after the outline, so anything it paints lies on top of it.
            base.OnDraw(canvas);
        }
    }
}
