/*
 * Sets the native UWP border of a MeasurementFieldEditor from its HasBorder and BorderThickness
 * when the renderer receives its element. Unlike the entry renderers, it changes neither the width
 * nor the content alignment.
 */
using Sydabex.Mobile.UserControl.MeasurementFields;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Mobile.UWP.Renderers
{
    public sealed class MeasurementFieldEditorRenderer : EditorRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            base.OnElementChanged(e);

            // Any other Editor, or a null Element, keeps the base rendering unchanged.
            if (Element is not MeasurementFieldEditor measurementFieldEditor)
                return;

            if (!measurementFieldEditor.HasBorder)
            {
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Bottom = 0, Left = 0, Right = 0, Top = 0
                };
            }
            else
            {
                // Each side is copied by hand into a UWP Thickness.
                Control.BorderThickness = new Windows.UI.Xaml.Thickness
                {
                    Right = measurementFieldEditor.BorderThickness.Right,
                    Top = measurementFieldEditor.BorderThickness.Top,
                    Left = measurementFieldEditor.BorderThickness.Left,
                    Bottom = measurementFieldEditor.BorderThickness.Bottom,
                };
            }
        }
    }
}
