/*
 * A Xamarin.Forms content view built from compiled XAML, exposing two bindable string properties,
 * Text and AutomationStringId, both defaulting to null and bound one-way.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TriangleLabel : ContentView
    {
        /// <summary>
        /// The registered name must match the CLR wrapper's name so XAML bindings resolve to this
        /// property.
        /// </summary>
        public static readonly BindableProperty AutomationStringIdProperty =
            BindableProperty.Create("AutomationStringId", typeof(string), typeof(TriangleLabel), null, BindingMode.OneWay);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(TriangleLabel), null, BindingMode.OneWay);

        public string AutomationStringId
        {
            // The wrappers only forward to SetValue and GetValue, so bindings and direct
            // assignments share one stored value.
            set { SetValue(AutomationStringIdProperty, value); }
            get { return (string)GetValue(AutomationStringIdProperty); }
        }
        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }

        public TriangleLabel()
        {
            // Loads the compiled XAML layout; child elements don't exist until this runs.
            InitializeComponent();
        }
    }
}
