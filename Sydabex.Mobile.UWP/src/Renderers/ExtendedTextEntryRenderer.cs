/*
 * Renders an ExtendedTextEntry on UWP by setting the native border from the element, sizing the
 * element's width from its character limit when one is given, and centring the text vertically.
 * All of this runs only when the element changes, so later property changes are not picked up
 * here.
 */
using Sydabex.Mobile.UserControl;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    public sealed class ExtendedTextEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Element is not ExtendedTextEntry extendedEntry)
                return;

            if (!extendedEntry.HasBorder)
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Bottom = 0,
                    Left = 0,
                    Right = 0,
                    Top = 0
                };
            }
            else
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Right = extendedEntry.BorderThickness.Right,
                    Top = extendedEntry.BorderThickness.Top,
                    Left = extendedEntry.BorderThickness.Left,
                    Bottom = extendedEntry.BorderThickness.Bottom,
                };
            }

            // A limit of 10 gives 10 * 7.7 + 30 = 107, while a null or zero limit leaves
            // WidthRequest as it was.
            if (extendedEntry.MaximumCharactersCount is not null && extendedEntry.MaximumCharactersCount != 0)
                extendedEntry.WidthRequest = extendedEntry.MaximumCharactersCount.Value * 7.7 + 30;

            Control.VerticalContentAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
        }
    }
}
