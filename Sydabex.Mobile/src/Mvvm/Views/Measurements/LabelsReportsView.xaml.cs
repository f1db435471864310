/*
 * Builds a page for one work order's label reports: the page and order id go to the view model,
 * and each list item is shown as a styled button that runs the view model's report command for
 * that item.
 */
using Sydabex.Mobile.Localization;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelsReportsView : ContentPage
    {
        public object[] Arguments;
        public LabelsReportsView(int orderId)
        {
            InitializeComponent();
            this.BindingContext = new WorkOrderLabelsReportsViewModel(this, orderId);

            this.DataTemplateItemList = new DataTemplate(() =>
            {
                var button = new Button()
                {
                    Style = (Style)this.Resources["InfoButton"]
                };
                // Source is the page because inside the template the button's binding context is
                // the list item, so the command is reached through the page's view model.
                button.SetBinding(Button.CommandProperty, new Binding { Source = this, Path = "BindingContext.GenerateOrderReportCommand" });
                // Path "." passes the whole list item as the command parameter.
                button.SetBinding(Button.CommandParameterProperty, new Binding { Path = "." });
                button.SetBinding(Button.IsEnabledProperty, new Binding { Converter = (IValueConverter)this.Resources["InverseBoolean"], Path = "IsWorkStatusLocked" });
                button.SetBinding(Button.TextProperty, new Binding { Path = "ReportDefinitionName" });

                return button;

            });
        }
    }
}
