/*
 * Sets the native UWP border of a SydabexPicker when the renderer receives its element. The border
 * is cleared when HasBorder is false, and otherwise each side of BorderThickness is copied.
 */
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    /// <summary>
    /// Renderer for SydabexPicker; only the border is adjusted, with no width or alignment
    /// changes.
    /// </summary>
    public sealed class SydabexPickerRenderer : PickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);

            // Other pickers and a null Element return here with only the base rendering applied.
            if (Element is not SydabexPicker sydabexPicker) return;

            if (!sydabexPicker.HasBorder)
            {
                // Zero on all four sides hides the native border whatever BorderThickness holds.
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
                    Right = sydabexPicker.BorderThickness.Right,
                    Top = sydabexPicker.BorderThickness.Top,
                    Left = sydabexPicker.BorderThickness.Left,
                    Bottom = sydabexPicker.BorderThickness.Bottom,
                };
            }
        }
    }
}
