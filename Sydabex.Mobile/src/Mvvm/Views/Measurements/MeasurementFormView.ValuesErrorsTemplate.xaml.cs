/*
 * Builds in code a one-row, two-column grid for a measurement form: a warning button on the left
 * and a wrapping list of entries on the right, both bound to the binding context. The button shows
 * only when DataModel.ValuesErrors passes the not-null converter, and it runs
 * ShowErrorMessageCommand with "ValuesErrors". The wrap view lists DataModel.ActualEntries through
 * CreateActualEntryTemplate. Colours and the converter come from GetResource.
 */
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFormView : ContentView
    {
        public MeasurementFormView()
        {
            InitializeComponent();
        }

        private Grid CreateValuesErrorsTemplate()
        {
            var grid = new Grid();
            // Each grid gets its own name scope, so registering the same name again in a later
            // grid does not collide with an earlier one.
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(grid, nameScope);

            // Both columns are Auto, so each takes the width of its content.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var errorButton = new FAButton
            {
                BackgroundColor = (Color)GetResource("WhiteColor"),
                CommandParameter = "ValuesErrors",
                FontSize = 14d,
                HeightRequest = 35d,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "\uF071",
                TextColor = (Color)GetResource("MeasurementFailColor"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(errorButton, 0);
            Grid.SetColumn(errorButton, 0);
            // For a point named "P1", the automation id becomes "ValuesErrors|P1".
            errorButton.SetBinding(AutomationBinding.AutomationIdProperty,
                new Binding("DataModel.MeasurementPointModel.MeasurementPointName", stringFormat: "ValuesErrors|{0}"));
            errorButton.SetBinding(Button.CommandProperty, new Binding("ShowErrorMessageCommand"));
            errorButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("DataModel.ValuesErrors", converter: (IValueConverter)GetResource("BooleanStringNotNullConverter")));
            grid.Children.Add(errorButton);

            var entriesView = new WrapView
            {
                StyleId = "MeasurementDoubleNumberEntry",
                Margin = new Thickness(5d, 0d),
                Padding = new Thickness(0d),
                VerticalOptions = LayoutOptions.Center
            };
            nameScope.RegisterName("MeasurementDoubleNumberEntry", entriesView);
            Grid.SetRow(entriesView, 0);
            Grid.SetColumn(entriesView, 1);
            entriesView.SetBinding(WrapView.ItemsSourceProperty, new Binding("DataModel.ActualEntries"));
            entriesView.SetValue(WrapView.OrientationProperty, StackOrientation.Horizontal);
            // A factory-based DataTemplate builds a fresh view for each item in the source.
            entriesView.SetValue(WrapView.ItemTemplateProperty, new DataTemplate(CreateActualEntryTemplate));
            grid.Children.Add(entriesView);

            return grid;
        }

        private object GetResource(string key)
        {
            // Keys in the view's own resources override the application's; if a key is in neither,
            // the application indexer throws KeyNotFoundException.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
