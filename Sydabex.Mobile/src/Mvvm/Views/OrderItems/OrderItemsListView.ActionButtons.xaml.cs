/*
 * Code-behind for an order items page that toggles an actions panel, shows a status message for a
 * fixed time, can restyle the call-to-action button, and builds report buttons bound to the page's
 * view model. The field counter decides whether the button is restyled, and both message methods
 * reset it to zero.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderItemsListView : ContentPage
    {
        /// <summary>
        /// Mirrors the visibility of stkLayoutAllActions, so any code that changes one must also
        /// change the other.
        /// </summary>
        private bool _allActionsPopupStatus;
        private bool _secondPopupStatus;

        public OrderItemsListView()
        {
            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
        }

        private DataTemplate CreateReportButtonTemplate()
        {
            return new DataTemplate(() =>
            {
                var button = new Button();
                // The list is the binding source so the command comes from the page's view model,
                // while the row item itself is passed as the parameter.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.GenerateOrderReportCommand", source: OrderItemsList));
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                button.SetBinding(VisualElement.IsEnabledProperty, new Binding("WorkStatus", converter: (IValueConverter)FindStaticResource("ServiceOrderItemWorkStatusToBoolConverter")));
                button.Style = (Style)FindStaticResource("InfoButton");
                button.SetBinding(Button.TextProperty, new Binding("ReportDefinitionName"));
                return button;
            });
        }

        private object FindStaticResource(string key)
        {
            // The page's own resources are checked first, and the application's resources are used
            // only when the key is not found here.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private void btnAllActions_Clicked(object sender, EventArgs e)
        {
            // Each click flips the state: hidden becomes shown, and a second click hides the panel
            // again.
            _allActionsPopupStatus = !_allActionsPopupStatus;
            if (_allActionsPopupStatus)
                stkLayoutAllActions.IsVisible = true;
            else
                stkLayoutAllActions.IsVisible = false;
        }

        private void btnCallToAction_Clicked(object sender, EventArgs e)
        {
            // Clearing the flag as well keeps the next btnAllActions click opening the panel
            // instead of closing it.
            stkLayoutAllActions.IsVisible = false;
            _allActionsPopupStatus = false;
        }

        public async Task ShowButtonViewWithMessage(string status, string description, bool showPopup)
        {
            // When counter is zero the button keeps its text and colour, and only the message may
            // appear.
            if (counter == 0)
            {
                if (showPopup == true)
                {
                    lblStatus.Text = status;
                    lblDescription.Text = description;
                    stkLayoutDynamicMessage.IsVisible = true;

                    // The returned task completes only after the message is hidden again, about
                    // five seconds later.
                    await Task.Delay(5000);

                    stkLayoutDynamicMessage.IsVisible = false;
                }
                counter = 0;
            }
            else
            {
                btnCallToAction.Text = status;
                btnCallToAction.BackgroundColor = Color.Green;
                if (showPopup == true)
                {
                    lblStatus.Text = status;
                    lblDescription.Text = description;
                    stkLayoutDynamicMessage.IsVisible = true;

                    await Task.Delay(5000);

                    stkLayoutDynamicMessage.IsVisible = false;
                }
                counter = 0;
            }
        }

        public async Task ShowButtonViewWithoutMessage(string status)
        {
            if (counter == 0)
            {
                // This method never awaits, so it completes synchronously.
                stkLayoutDynamicMessage.IsVisible = false;
            }
            else
            {
                btnCallToAction.Text = status;
                btnCallToAction.BackgroundColor = Color.Green;
                stkLayoutDynamicMessage.IsVisible = false;
            }
        }

        private void txtActionDescription_Completed(object sender, EventArgs e)
        {
            ((OrderItemsListViewModel)BindingContext)?.SaveServiceOrderItemExtraCommand.Execute(txtActionDescription.Text);

            _secondPopupStatus = false;
            stkLayoutSecondPopup.IsVisible = false;
        }
    }
}
