/*
 * Renders a TimeMinuteEntry on UWP: sets the native border from the element, writes a localized
 * duration into the element's Text from its minute Value, and bottom-aligns the content. The text
 * is built once, when the element is attached, and a null Value leaves Text as it was.
 */
using Sydabex.Localization.Properties;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    public sealed class TimeMinuteEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Element is not TimeMinuteEntry timeMinuteEntry)
                return;

            if (!timeMinuteEntry.HasBorder)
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
                    Right = timeMinuteEntry.BorderThickness.Right,
                    Top = timeMinuteEntry.BorderThickness.Top,
                    Left = timeMinuteEntry.BorderThickness.Left,
                    Bottom = timeMinuteEntry.BorderThickness.Bottom,
                };
            }

            if (timeMinuteEntry.Value.HasValue)
            {
                // Splitting into TimeSpan parts gives Days, Hours under 24 and Minutes under 60.
                var timeSpan = System.TimeSpan.FromMinutes((double)timeMinuteEntry.Value.Value);
                var days = timeSpan.Days;
                var hours = timeSpan.Hours;
                var minutes = timeSpan.Minutes;

                // Days are folded back into hours so that the hours figure includes whole days:
                // 1500 minutes is 1 day, 1 hour and 0 minutes, and becomes 25 hours and 0 minutes.
                if (days > 0)
                {
                    timeMinuteEntry.Text = string.Format(Resources.Sydabex_OrderTask_TimeSpent_HoursAndMinutes,
                        hours + days * 24,
                        minutes);
                }
                else if (hours > 0)
                {
                    timeMinuteEntry.Text = string.Format(Resources.Sydabex_OrderTask_TimeSpent_HoursAndMinutes, hours,
                        minutes);
                }
                else
                {
                    // Under an hour only minutes are shown, so 45 minutes gives Minutes = 45.
                    timeMinuteEntry.Text = string.Format(Resources.Sydabex_OrderTask_TimeSpent_Minutes, minutes);
                }
            }

            Control.VerticalContentAlignment = Windows.UI.Xaml.VerticalAlignment.Bottom;
        }
    }
}
