/*
 * Renders a MeasurementFieldEntry on UWP: the native border follows the element's HasBorder and
 * BorderThickness, the element's WidthRequest is set in both branches below, and the content is
 * stretched vertically. The width comes from the character limit when one is set, and otherwise
 * from the current text length.
 */
using Sydabex.Mobile.UserControl.MeasurementFields;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    public sealed class MeasurementFieldEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Element is not MeasurementFieldEntry measurementFieldEntry)
                return;

            if (!measurementFieldEntry.HasBorder)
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
                    Right = measurementFieldEntry.BorderThickness.Right,
                    Top = measurementFieldEntry.BorderThickness.Top,
                    Left = measurementFieldEntry.BorderThickness.Left,
                    Bottom = measurementFieldEntry.BorderThickness.Bottom,
                };
            }

            // Null and zero both count as no limit and fall through to the text-length sizing
            // below.
            if (measurementFieldEntry.MaximumCharactersCount is not null &&
                measurementFieldEntry.MaximumCharactersCount != 0)
            {
                // Each character of the limit adds 7.8 to a base of 40, so a limit of 10 gives
                // 118.
                measurementFieldEntry.WidthRequest = measurementFieldEntry.MaximumCharactersCount.Value * 7.8 + 40;
            }
            else
            {
                // Width depends on the text length at the time the element is attached, e.g. 5
                // characters gives 95; a null Text counts as zero characters.
                measurementFieldEntry.WidthRequest = (measurementFieldEntry.Text?.Length ?? 0) + 90;
            }

            Control.VerticalContentAlignment = Windows.UI.Xaml.VerticalAlignment.Stretch;
        }
    }
}
