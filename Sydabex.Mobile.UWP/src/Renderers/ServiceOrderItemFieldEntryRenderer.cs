/*
 * Renders a ServiceOrderItemEntry on UWP by setting the native border from the element, sizing the
 * element from its character limit when there is one, and stretching the content vertically.
 */
using Sydabex.Mobile.UserControl.ServiceOrderItemField;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    internal class ServiceOrderItemFieldEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Element is not ServiceOrderItemEntry sydabexEntry)
                return;

            if (!sydabexEntry.HasBorder)
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Bottom = 0, Left = 0, Right = 0, Top = 0
                };
            }
            else
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Right = sydabexEntry.BorderThickness.Right,
                    Top = sydabexEntry.BorderThickness.Top,
                    Left = sydabexEntry.BorderThickness.Left,
                    Bottom = sydabexEntry.BorderThickness.Bottom
                };
            }

            // A limit of 5 gives 5 * 7.8 + 40 = 79. Unlike the measurement entry, a null or zero
            // limit leaves WidthRequest untouched and does not fall back to the text length.
            if (sydabexEntry.MaximumCharactersCount is not null && sydabexEntry.MaximumCharactersCount != 0)
                sydabexEntry.WidthRequest = sydabexEntry.MaximumCharactersCount.Value * 7.8 + 40;

            Control.VerticalContentAlignment = Windows.UI.Xaml.VerticalAlignment.Stretch;
        }
    }
}
