/*
 * Builds a new ReadingEntry whose ParentContext is bound to the BindingContext of the element
 * named MeasurementDoubleNumberEntry in this view.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Xamarin.Forms;
using Sydabex.Mobile.Converter.Measurement;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.MeasurementFields;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class MeasurementFormView : ContentView
    {
        private object LoadDataTemplate()
        {
            var vmBinding = new ReadingEntry();

            // A binding, not a one-time copy, so the entry's ParentContext follows later changes
            // to that element's BindingContext.
            vmBinding.SetBinding(ReadingEntry.ParentContextProperty, new Binding { Source = this.FindByName<object>("MeasurementDoubleNumberEntry"), Path = nameof(BindingContext) });

            return vmBinding;
        }
    }
}
