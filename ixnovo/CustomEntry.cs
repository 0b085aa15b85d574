using Xamarin.Forms;

namespace Ixnovo
{
    /// <summary>
    /// An Entry with an optional border and select-all on focus.
    /// </summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomEntry), Color.Transparent);

        public static readonly BindableProperty SelectOnFocusProperty =
            BindableProperty.Create(nameof(SelectOnFocus), typeof(bool), typeof(CustomEntry), false);

        /// <summary>
        /// Transparent, the default, draws no border.
        /// </summary>
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public bool SelectOnFocus
        {
            get => (bool)GetValue(SelectOnFocusProperty);
            set => SetValue(SelectOnFocusProperty, value);
        }
    }
}
