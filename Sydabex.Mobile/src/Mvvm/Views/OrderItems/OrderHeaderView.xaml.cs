/*
 * Shows the header of a service order: setting ServiceOrderId to a nonzero value resolves a new
 * OrderHeaderViewModel, makes it the view's binding context, and initializes it asynchronously
 * with a navigation model carrying that id.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrderHeaderView : ContentView
	{
        public static readonly BindableProperty ServiceOrderIdProperty =
            BindableProperty.Create(propertyName: nameof(ServiceOrderId), returnType: typeof(Int32),
                declaringType: typeof(OrderHeaderView), defaultValue: 0, defaultBindingMode: BindingMode.OneWay,
                propertyChanged: async (bindable, value, newValue) =>
                {
                    // The boxed int is read as nullable so a null value falls back to 0.
                    var orderId = (int?)newValue ?? 0;
                    // Zero is the default and means no order, so nothing is resolved or loaded.
                    if (orderId == 0 || value == newValue)
                        return;
                    // Replaces any binding context inherited from the parent page with this view's
                    // own view model.
                    bindable.BindingContext = DependencyResolver.Resolve<OrderHeaderViewModel>();
                    var navigationModel = new OrderInfoViewNavigationModel
                    {
                        ServiceOrderId = orderId,
                    };
                    // The property-change callback does not wait for this initialization to
                    // finish.
                    await ((BaseViewModel) bindable.BindingContext).InitializeAsync(navigationModel);
                });

        public int ServiceOrderId
        {
            get => (int) GetValue(ServiceOrderIdProperty);
            set => SetValue(ServiceOrderIdProperty, value);
        }

		public OrderHeaderView ()
		{
			InitializeComponent ();
		}
	}
}
