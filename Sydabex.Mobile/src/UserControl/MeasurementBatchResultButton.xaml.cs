/*
 * Defines a reusable Xamarin.Forms view with four bindable properties: text, color, command and an
 * automation id. Each CLR property only wraps GetValue/SetValue on its static BindableProperty, so
 * values from XAML, styles or data bindings all pass through the bindable-property system.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementBatchResultButton : ContentView
    {
        /// <summary>
        /// Text defaults to null until something sets or binds it.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MeasurementBatchResultButton), default(string));
        /// <summary>
        /// Color starts as Transparent rather than the struct default.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(MeasurementBatchResultButton), Color.Transparent);
        /// <summary>
        /// No default value is given, so Command stays null until it is bound or set.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MeasurementBatchResultButton));
        public static readonly BindableProperty AutomationStringIdProperty = BindableProperty.Create(nameof(AutomationStringId), typeof(string), typeof(MeasurementBatchResultButton), default(string));


        public string AutomationStringId
        {
            get => (string)GetValue(AutomationStringIdProperty);
            set => SetValue(AutomationStringIdProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public MeasurementBatchResultButton()
        {
            // Loads the XAML compiled for this class; named child elements exist only after this
            // call.
            InitializeComponent();
        }

        ~MeasurementBatchResultButton()
        {
        }
    }
}
