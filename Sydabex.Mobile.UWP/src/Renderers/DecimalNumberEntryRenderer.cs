/*
 * Applies a DecimalNumberEntry's border settings to the native UWP text box when the renderer
 * receives its element, then bottom-aligns the text. The border is either set to zero on all sides
 * or copied side by side from the element. Any other Entry gets only the base rendering.
 */
using Sydabex.Mobile.UserControl.Numeric;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    public sealed class DecimalNumberEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // A null Element also fails this type test, so the method stops without touching
            // Control.
            if (Element is not DecimalNumberEntry decimalNumberEntry)
                return;

            if (!decimalNumberEntry.HasBorder)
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
                    Right = decimalNumberEntry.BorderThickness.Right,
                    Top = decimalNumberEntry.BorderThickness.Top,
                    Left = decimalNumberEntry.BorderThickness.Left,
                    Bottom = decimalNumberEntry.BorderThickness.Bottom,
                };
            }

            Control.VerticalContentAlignment = Windows.UI.Xaml.VerticalAlignment.Bottom;
        }
    }
}
