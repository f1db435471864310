/*
 * Hooks the inherited OnTextChanged handler to this entry's TextChanged event in the constructor
 * and detaches it in the finalizer.
 */
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    public sealed class MeasurementFieldEntry : SydabexEntry<MeasurementFieldEntry>
    {
        public MeasurementFieldEntry()
        {
            TextChanged += OnTextChanged;
        }

        ~MeasurementFieldEntry()
        {
            TextChanged -= OnTextChanged;
        }
    }
}
