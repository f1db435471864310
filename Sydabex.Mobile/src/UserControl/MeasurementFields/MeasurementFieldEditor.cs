/*
 * Hooks the inherited ManageCharactersCount handler to this editor's TextChanged event in the
 * constructor and detaches it in the finalizer.
 */
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    /// <summary>
    /// Passes itself as the type argument of the generic base.
    /// </summary>
    public sealed class MeasurementFieldEditor : SydabexEditor<MeasurementFieldEditor>
    {
        public MeasurementFieldEditor()
        {
            TextChanged += ManageCharactersCount;
        }

        ~MeasurementFieldEditor()
        {
            TextChanged -= ManageCharactersCount;
        }
    }
}
