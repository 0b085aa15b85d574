/*
 * Android renderer for CustomEntry that restyles the native text field when an element is
 * attached. It swaps the default background for a transparent one, or for a stroked rectangle when
 * BorderColor is not transparent, and turns on select-all-on-focus when SelectOnFocus is set. It
 * subscribes to the new element's PropertyChanging and drops the old element's subscription, so
 * any pending property change on a focused field closes the soft keyboard. On Honeywell devices
 * the keyboard is suppressed on focus, and HideKeyboard can close it on demand; exceptions during
 * setup or hiding are swallowed.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Ixnovo;
using ixnovo.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Paint = Android.Graphics.Paint;

[assembly: ExportRenderer(typeof(CustomEntry), typeof(CustomEntryRenderer))]
namespace ixnovo.Droid
{

    public class CustomEntryRenderer : EntryRenderer
    {  
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                try
                {
                    // A transparent drawable removes the default background; a non-transparent
                    // BorderColor replaces it again further down.
                    var gd = new GradientDrawable();
                    gd.SetColor(Color.Transparent);
                    Control.SetBackground(gd);

                    if (e.NewElement is CustomEntry entry && entry.SelectOnFocus)
                    {
                        Control.SetSelectAllOnFocus(true);
                    }

                    if (e.NewElement != null)
                    {
                        Control.SetPadding(1, 1, 1, 1);
                        if (((CustomEntry)e.NewElement).BorderColor != Xamarin.Forms.Color.Transparent)
                        {
                            var border = new ShapeDrawable(new RectShape())
                            {
                                Paint =
                                {
                                    Color = ((CustomEntry) e.NewElement).BorderColor.ToAndroid(),
                                }
                            };

                            // Stroke style draws only the rectangle's outline, so the field's
                            // interior stays unfilled.
                            border.Paint.SetStyle(Paint.Style.Stroke);
                            Control.Background = border;
                        }
                        ((CustomEntry)e.NewElement).PropertyChanging += OnPropertyChanging;
                    }

                    // Detaching the old element keeps its later property changes from reaching
                    // this renderer after it is given a new element.
                    if (e.OldElement != null)
                    {
                        ((CustomEntry) e.OldElement).PropertyChanging -= OnPropertyChanging;
                    }

                    // On Honeywell devices, focusing the field never opens the soft keyboard.
                    if (App.MANUFACTORER == Helper.EN_MANUFACTORER.HONEYWELL)
                    {
                        Control.ShowSoftInputOnFocus = false;
                    }
                } catch (Exception )
                {

                }
            }
        }

        /// <summary>
        /// Acts only on Honeywell devices; on any other manufacturer the call does nothing.
        /// </summary>
        public void HideKeyboard()
        {
            if (App.MANUFACTORER == Helper.EN_MANUFACTORER.HONEYWELL)
            {
                var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(Control.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
            }
        }

        public CustomEntryRenderer(Context context) : base(context)
        {
            
        }

        void OnPropertyChanging(object sender, PropertyChangingEventArgs propertyChangingEventArgs)
        {
            try
            {
                    // Needs an attached window and focus; ImplicitOnly closes only a keyboard that
                    // was not explicitly requested by the user.
                    if (Control != null && Control.WindowToken != null && Control.IsFocused)
                    {
                        var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                        inputMethodManager.HideSoftInputFromWindow(Control.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
                    }
            } catch
            {

            }
        }
    }
}
