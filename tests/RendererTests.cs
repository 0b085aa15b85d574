using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Ixnovo;
using ixnovo.Droid;
using ixnovo.Droid.Render;
using ixnovo.Utilities;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Device = StandIn.Device;
using Frame = Xamarin.Forms.Frame;
using FormsColor = Xamarin.Forms.Color;

namespace Tests
{
    public class RendererTests
    {
        /// <summary>
        /// Each call starts the app again, so every renderer gets a new activity as its context.
        /// </summary>
        static T Render<T>(Xamarin.Forms.VisualElement element) =>
            (T)Platform.CreateRendererWithContext(element, TestDevice.Start());

        static string Hex(FormsColor color) => color.ToAndroid().ToString();

        [Fact]
        public void CustomEntryGetsItsBorderAndSelectAll()
        {
            var bordered = Render<CustomEntryRenderer>(new CustomEntry { BorderColor = FormsColor.Red, SelectOnFocus = true }).Control;
            var border = Assert.IsType<ShapeDrawable>(bordered.Background);
            Assert.Equal(Hex(FormsColor.Red), border.Paint.Color.ToString());
            Assert.Same(Paint.Style.Stroke, border.Paint.PaintStyle);
            // The border leaves one pixel of padding on each side of the text.
            Assert.Equal(new[] { 1, 1, 1, 1 }, bordered.Padding);
            Assert.True(bordered.SelectAllOnFocus);

            var plain = Render<CustomEntryRenderer>(new CustomEntry()).Control;
            // Without a border color the background is a transparent GradientDrawable, and
            // select-all stays off.
            Assert.Equal(Color.Transparent.ToString(), Assert.IsType<GradientDrawable>(plain.Background).Color.ToString());
            Assert.False(plain.SelectAllOnFocus);
        }

        [Fact]
        public void SoftKeyboardIsOffOnFocusOnlyOnHoneywell()
        {
            // With the default profile the manufacturer is not Honeywell, so the soft keyboard
            // still shows on focus.
            Assert.True(Render<CustomEntryRenderer>(new CustomEntry()).Control.ShowSoftInputOnFocus);

            var activity = TestDevice.Start();
            Device.SetProfile("manufacturer", "Honeywell");
            // The manufacturer is set after the app starts and before the renderer is built, so
            // the renderer sees the Honeywell value.
            var renderer = (CustomEntryRenderer)Platform.CreateRendererWithContext(new CustomEntry(), activity);
            Assert.False(renderer.Control.ShowSoftInputOnFocus);
        }

        [Fact]
        public void PropertyChangeOnAFocusedEntryHidesTheKeyboard()
        {
            var entry = new CustomEntry();
            var renderer = Render<CustomEntryRenderer>(entry);
            // A text change while the entry has no focus must leave the keyboard alone.
            entry.Text = "unfocused";
            Assert.DoesNotContain("keyboard hidden", TestDevice.Output.ToString());

            ((Android.App.Activity)renderer.Context).SetContentView(renderer);
            renderer.Control.RequestFocus();
            entry.Text = "focused";
            Assert.Contains("keyboard hidden (ImplicitOnly)", TestDevice.Output.ToString());
        }

        [Fact]
        public void CustomFrameRoundsFlaggedCornersAndDrawsItsBorder()
        {
            var frame = new CustomFrame { CornerRadius = 4, BorderWidth = 2, BorderColor = FormsColor.Red, TopLeftRadiusOn = true, BottomRightRadiusOn = true };
            var renderer = Render<CustomFrameRenderer>(frame);
            // Eight values in x,y pairs for the top-left, top-right, bottom-right and bottom-left
            // corners; only the flagged top-left and bottom-right get a radius. CornerRadius 4
            // becomes 11 here, and 2 becomes 5.5 in the plain-frame test, the same factor of 2.75.
            var radii = new float[] { 11, 11, 0, 0, 11, 11, 0, 0 };
            Assert.Equal(radii, Assert.IsType<GradientDrawable>(renderer.Background).CornerRadii);

            var canvas = new Canvas(100, 50);
            renderer.Draw(canvas);
            // Drawing records exactly one shape: the rounded border path.
            var (shape, paint) = Assert.Single(canvas.Drawn);
            var (rect, pathRadii) = Assert.Single(Assert.IsType<Path>(shape).RoundRects);
            // On the 100 by 50 canvas the border's rectangle is inset by 5 on every side.
            Assert.Equal((5f, 5f, 95f, 45f), (rect.Left, rect.Top, rect.Right, rect.Bottom));
            Assert.Equal(radii, pathRadii);
            Assert.Equal(Hex(FormsColor.Red), paint.Color.ToString());
            Assert.Equal(2, paint.StrokeWidth);
        }

        [Fact]
        public void PlainFrameGetsRoundedOnePixelStroke()
        {
            var renderer = Render<CustomDefaultFrameRenderer>(new Frame { CornerRadius = 2, BorderColor = FormsColor.Blue });
            var background = Assert.IsType<GradientDrawable>(renderer.Background);
            // A plain frame rounds all four corners alike: CornerRadius 2 gives eight radii of
            // 5.5, with a one-pixel stroke in the border color.
            Assert.Equal(Enumerable.Repeat(5.5f, 8), background.CornerRadii);
            Assert.Equal(1, background.StrokeWidth);
            Assert.Equal(Hex(FormsColor.Blue), background.StrokeColor.ToString());
        }
    }
}
