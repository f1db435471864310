/*
 * Exposes two untyped result values and an automation identifier as bindable properties, so the
 * compiled XAML half of this partial view and its callers can bind to them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceResultStatus : ContentView
    {
        /// <summary>
        /// Typed as object with a null default and one-way mode, so any result value can flow in
        /// from a view model.
        /// </summary>
        public static readonly BindableProperty AsFoundResultProperty =
                BindableProperty.Create("AsFoundResult", typeof(object), typeof(ServiceResultStatus), null, BindingMode.OneWay);

        public static readonly BindableProperty AsLeftResultProperty =
              BindableProperty.Create("AsLeftResult", typeof(object), typeof(ServiceResultStatus), null, BindingMode.OneWay);

        public static readonly BindableProperty AutomationStringIdProperty =
                BindableProperty.Create("AutomationStringId", typeof(string), typeof(ServiceResultStatus), null, BindingMode.OneWay);

        public string AutomationStringId
        {
            // The cast assumes the stored value is a string or null.
            get { return (string)GetValue(AutomationStringIdProperty); }
            set { SetValue(AutomationStringIdProperty, value); }
        }

        /// <summary>
        /// These wrappers go through GetValue and SetValue so bindings stay in effect.
        /// </summary>
        public object AsFoundResult
        {
            get { return GetValue(AsFoundResultProperty); }
            set { SetValue(AsFoundResultProperty, value); }
        }

        public object AsLeftResult
        {
            get { return GetValue(AsLeftResultProperty); }
            set { SetValue(AsLeftResultProperty, value); }
        }

        public ServiceResultStatus()
        {
            // Builds the compiled XAML tree for this view.
            InitializeComponent();
        }
    }
}
