/*
 * Adds five bindable settings to Frame: a border width and an on/off flag for each corner. Each
 * setting pairs a static BindableProperty, registered under the nameof of its property with
 * CustomFrame as owner, with an instance property. That property only reads and writes the value
 * through GetValue and SetValue, so bindings, styles and XAML all set the same store. The defaults
 * are a border width of 0 and every corner flag false.
 */
using Xamarin.Forms;

namespace ixnovo.Utilities
{
    /// <summary>
    /// A Frame with a border of its own width and a choice of which corners are rounded.
    /// </summary>
    public class CustomFrame : Frame
    {
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(CustomFrame), 0d);
        public static readonly BindableProperty TopLeftRadiusOnProperty =
            BindableProperty.Create(nameof(TopLeftRadiusOn), typeof(bool), typeof(CustomFrame), false);
        public static readonly BindableProperty TopRigthRadiusOnProperty =
            BindableProperty.Create(nameof(TopRigthRadiusOn), typeof(bool), typeof(CustomFrame), false);
        public static readonly BindableProperty BottomLeftRadiusOnProperty =
            BindableProperty.Create(nameof(BottomLeftRadiusOn), typeof(bool), typeof(CustomFrame), false);
        public static readonly BindableProperty BottomRightRadiusOnProperty =
            BindableProperty.Create(nameof(BottomRightRadiusOn), typeof(bool), typeof(CustomFrame), false);

        public double BorderWidth
        {
            // The cast unboxes the stored object, so it works only because the values in this
            // store are doubles, starting from the default 0d.
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public bool TopLeftRadiusOn
        {
            get => (bool)GetValue(TopLeftRadiusOnProperty);
            set => SetValue(TopLeftRadiusOnProperty, value);
        }

        public bool TopRigthRadiusOn
        {
            get => (bool)GetValue(TopRigthRadiusOnProperty);
            set => SetValue(TopRigthRadiusOnProperty, value);
        }

        public bool BottomLeftRadiusOn
        {
            get => (bool)GetValue(BottomLeftRadiusOnProperty);
            set => SetValue(BottomLeftRadiusOnProperty, value);
        }

        public bool BottomRightRadiusOn
        {
            get => (bool)GetValue(BottomRightRadiusOnProperty);
            set => SetValue(BottomRightRadiusOnProperty, value);
        }
    }
}
