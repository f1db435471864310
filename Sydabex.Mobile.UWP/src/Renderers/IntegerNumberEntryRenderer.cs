/*
 * Makes an IntegerNumberEntry's native UWP text box follow its border settings when the element is
 * attached. If HasBorder is false, every side of the border is set to zero; otherwise each side's
 * thickness is copied. In both cases the text is then centred vertically.
 */
using Sydabex.Mobile.UserControl.Numeric;
using Xamarin.Forms;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    public sealed class IntegerNumberEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Other Entry types return here, so they keep the default EntryRenderer appearance.
            if (!(Element is IntegerNumberEntry element)) return;

            if (!element.HasBorder)
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness { Bottom = 0, Left = 0, Right = 0, Top = 0 };
            }
            else
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Right = element.BorderThickness.Right,
                    Top = element.BorderThickness.Top,
                    Left = element.BorderThickness.Left,
                    Bottom = element.BorderThickness.Bottom
                };
            }
            Control.VerticalContentAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
        }
    }
}
