// Stand-in for Mono.Android's views, widgets, input method manager and Android.Graphics: views,
// drawables and paints keep what is set on them, and a canvas records what is drawn on it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using StandIn;

namespace Android.Views
{
    public class View
    {
        Window window;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public View Parent { get; internal set; }
        public Drawable Background { get; set; }
        public int[] Padding { get; private set; } = new int[4];
        public bool IsFocused { get; private set; }
        /// <summary>Null until the view is in a window.</summary>
        public IBinder WindowToken => window ?? Parent?.WindowToken;

        public void SetBackground(Drawable background) => Background = background;

        public void SetPadding(int left, int top, int right, int bottom) => Padding = new[] { left, top, right, bottom };

        public bool RequestFocus() => IsFocused = WindowToken != null;

        internal void AttachTo(Window window) => this.window = window;

        /// <summary>
        /// Calls only OnDraw; Android's Draw also paints the Background and the children, which
        /// this stub never does.
        /// </summary>
        public void Draw(Canvas canvas) => OnDraw(canvas);

        protected virtual void OnDraw(Canvas canvas) { }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        /// <summary>
        /// Only sets Parent: the group keeps no list of children and does not throw when the child
        /// already has a parent, as Android does.
        /// </summary>
        public void AddView(View child) => child.Parent = this;
    }

    public partial class Window : IBinder
    {
    }
}

namespace Android.App
{
    public partial class Activity
    {
        /// <summary>Puts the view in this activity's window.</summary>
        public void SetContentView(Android.Views.View view) => view.AttachTo(Window);
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }

    public class InputMethodManager
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            Device.Print($"keyboard hidden ({flags})");
            return true;
        }
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public EditText(Context context) : base(context) { }

        public bool SelectAllOnFocus { get; private set; }
        public bool ShowSoftInputOnFocus { get; set; } = true;

        public void SetSelectAllOnFocus(bool selectAllOnFocus) => SelectAllOnFocus = selectAllOnFocus;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;

        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class Paint
    {
        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public Style PaintStyle { get; private set; } = Style.Fill;

        public void SetStyle(Style style) => PaintStyle = style;

        public sealed class Style
        {
            public static readonly Style Fill = new Style(), Stroke = new Style();
        }
    }

    public class Rect
    {
        public int Left, Top, Right, Bottom;
    }

    public class RectF
    {
        public float Left, Top, Right, Bottom;

        public void Set(Rect r) { Left = r.Left; Top = r.Top; Right = r.Right; Bottom = r.Bottom; }
    }

    public class Path
    {
        public readonly List<(RectF Rect, float[] Radii)> RoundRects = new List<(RectF, float[])>();

        public enum Direction { Cw, Ccw }

        public void AddRoundRect(RectF rect, float[] radii, Direction dir) =>
            RoundRects.Add((new RectF { Left = rect.Left, Top = rect.Top, Right = rect.Right, Bottom = rect.Bottom }, radii));
    }

    public class Canvas
    {
        readonly Rect clip;
        /// <summary>What was drawn, in order: the shape and the paint it was drawn with.</summary>
        public readonly List<(object Shape, Paint Paint)> Drawn = new List<(object, Paint)>();

        public Canvas(int width, int height) { clip = new Rect { Right = width, Bottom = height }; }

        public bool GetClipBounds(Rect bounds)
        {
            bounds.Left = clip.Left; bounds.Top = clip.Top; bounds.Right = clip.Right; bounds.Bottom = clip.Bottom;
            return true;
        }

        /// <summary>
        /// The corner radii rx and ry are dropped, so only the bounds and paint are recorded, where
        /// Android draws rounded corners.
        /// </summary>
        public void DrawRoundRect(float left, float top, float right, float bottom, float rx, float ry, Paint paint) =>
            Drawn.Add((new RectF { Left = left, Top = top, Right = right, Bottom = bottom }, paint));

        public void DrawPath(Path path, Paint paint) => Drawn.Add((path, paint));
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }

    public class GradientDrawable : Drawable
    {
        public Color Color { get; private set; }
        public float[] CornerRadii { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }

        public void SetColor(Color color) => Color = color;
        public void SetCornerRadii(float[] radii) => CornerRadii = radii;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
    }

    public class ShapeDrawable : Drawable
    {
        public Shapes.Shape Shape { get; }
        public Paint Paint { get; } = new Paint();

        public ShapeDrawable(Shapes.Shape shape) { Shape = shape; }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public class Shape
    {
    }

    public class RectShape : Shape
    {
    }
}
