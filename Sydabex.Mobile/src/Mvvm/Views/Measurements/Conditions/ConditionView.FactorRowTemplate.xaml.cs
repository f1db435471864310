/*
 * Builds in code the row layout for one condition factor. The row is a six-column grid holding an
 * override checkbox, the factor name, a decimal entry, a unit label, the valid range and
 * last-modified text. Data values bind to the row's own binding context. Commands bind through the
 * page's BindingContext, with the row item as the parameter, so row actions reach the page view
 * model. Data triggers recolor or restyle text from the item's error, valid, calculated and
 * unit-switch flags. Converters, colors and styles are resolved by FindResource, which checks page
 * resources before application resources.
 */
namespace Sydabex.Mobile.Mvvm.Views.Measurements.Conditions
{
    using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
    using Sydabex.Mobile.UserControl;
    using Sydabex.Mobile.UserControl.Numeric;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConditionView : ContentPage
    {
        /// <summary>
        /// Returns a fresh grid on each call, so every row gets its own controls and bindings. The
        /// object return type matches the Func&lt;object&gt; that a Xamarin.Forms DataTemplate
        /// constructor accepts.
        /// </summary>
        private object LoadDataTemplate()
        {
            var grid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                ColumnSpacing = 10,
                RowSpacing = 0
            };
            // The star weights 5, 10, 20, 10, 20 and 35 sum to 100, so each column gets that
            // percentage of the width left after the five 10-unit column gaps. For example, the
            // checkbox column gets 5% and the last-modified column gets 35%.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });

            var overrideCheckbox = new CircleCheckbox();
            Grid.SetColumn(overrideCheckbox, 0);
            // The AutomationId is the converted factor text with "|Checkbox" appended. The factor
            // label in column 1 uses the same converter and parameter without the suffix, so the
            // checkbox id and the visible name come from one lookup.
            overrideCheckbox.SetBinding(AutomationBinding.AutomationIdProperty, new Binding(
                "FactorId",
                converter: (IValueConverter)FindResource("EnvironmentFactorsToText"),
                converterParameter: "Sydabex_Environment_",
                stringFormat: "{0}|Checkbox"));
            overrideCheckbox.CheckedTextColor = (Color)FindResource("GreenColor");
            // Setting source: this resolves the path against the page, not the row item, so the
            // command is the page view model's UpdateOverridenFlagCommand. The next binding, ".",
            // passes the whole row item as the parameter.
            overrideCheckbox.SetBinding(CircleCheckbox.CommandProperty, new Binding("BindingContext.UpdateOverridenFlagCommand", source: this));
            overrideCheckbox.SetBinding(CircleCheckbox.CommandParameterProperty, new Binding("."));
            // The checked state follows the item's Overriden flag. The checkbox is shown only
            // while OverrideAvailable is true.
            overrideCheckbox.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("Overriden"));
            overrideCheckbox.SetBinding(VisualElement.IsVisibleProperty, new Binding("OverrideAvailable"));
            overrideCheckbox.TextColor = (Color)FindResource("SilverColor");
            overrideCheckbox.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(overrideCheckbox);

            var factorLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetColumn(factorLabel, 1);
            factorLabel.SetBinding(Label.TextProperty, new Binding(
                "FactorId",
                converter: (IValueConverter)FindResource("EnvironmentFactorsToText"),
                converterParameter: "Sydabex_Environment_",
                stringFormat: "{0}"));
            grid.Children.Add(factorLabel);

            var valueEntry = new DecimalNumberEntry();
            Grid.SetColumn(valueEntry, 2);
            // This id puts the fixed text before the raw FactorId, for example
            // "NumberEntryFactor|7". The checkbox id instead puts its suffix after the converted
            // text.
            valueEntry.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("FactorId", stringFormat: "NumberEntryFactor|{0}"));
            // As a .NET custom numeric format, "0.#####" keeps at least one integer digit and at
            // most five optional decimals. For example, 2.50 formats as 2.5 and 0.1234567 as
            // 0.12346.
            valueEntry.FormatString = "0.#####";
            // InverseBoolean turns IsCalculated true into IsEnabled false, so calculated factors
            // cannot be edited. The range label below uses the same converter to hide itself.
            valueEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsCalculated", converter: (IValueConverter)FindResource("InverseBoolean")));
            valueEntry.Keyboard = Keyboard.Numeric;
            valueEntry.Style = (Style)FindResource("ConditionFactorEntry");
            valueEntry.SetBinding(DecimalNumberEntry.ValueProperty, new Binding("FactorValue.Value"));

            // Two behaviors forward entry events to page commands, each with the row item as the
            // parameter. TextChanged raises FactorValueTextChangedCommand as the text is edited.
            // Unfocused raises FactorValueChangedCommand when the user leaves the field.
            var textChangedBehavior = new EventToCommandBehavior();
            textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.FactorValueTextChangedCommand", source: this));
            textChangedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            textChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
            valueEntry.Behaviors.Add(textChangedBehavior);

            var unfocusedBehavior = new EventToCommandBehavior();
            unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.FactorValueChangedCommand", source: this));
            unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            unfocusedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
            valueEntry.Behaviors.Add(unfocusedBehavior);

            // When FactorValue.IsError is true the entry text turns red, and when
            // FactorValue.IsValid is true it turns black. If both flags are false, neither trigger
            // applies and the color comes from the ConditionFactorEntry style.
            var valueErrorTrigger = new DataTrigger(typeof(DecimalNumberEntry))
            {
                Binding = new Binding("FactorValue.IsError"),
                Value = "True"
            };
            valueErrorTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = FindResource("RedColor") });
            valueEntry.Triggers.Add(valueErrorTrigger);

            var valueValidTrigger = new DataTrigger(typeof(DecimalNumberEntry))
            {
                Binding = new Binding("FactorValue.IsValid"),
                Value = "True"
            };
            valueValidTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });
            valueEntry.Triggers.Add(valueValidTrigger);
            grid.Children.Add(valueEntry);

            var uomLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(uomLabel, 3);
            // SwitchUomAvailable drives both the enabled state and the text color of the unit
            // label. The paired true and false triggers give each state its own color: the panel
            // text color when switching is possible, silver when it is not.
            uomLabel.SetBinding(VisualElement.IsEnabledProperty, new Binding("SwitchUomAvailable"));
            uomLabel.SetBinding(Label.TextProperty, new Binding("FactorUom"));

            var uomAvailableTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("SwitchUomAvailable"),
                Value = "True"
            };
            uomAvailableTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource("DefaultPanelTextColor") });
            uomLabel.Triggers.Add(uomAvailableTrigger);

            var uomUnavailableTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("SwitchUomAvailable"),
                Value = "False"
            };
            uomUnavailableTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Silver });
            uomLabel.Triggers.Add(uomUnavailableTrigger);

            // Units of calculated factors are shown in bold. The matching false trigger resets the
            // font to normal.
            var calculatedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsCalculated"),
                Value = "True"
            };
            calculatedTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            uomLabel.Triggers.Add(calculatedTrigger);

            var notCalculatedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsCalculated"),
                Value = "False"
            };
            notCalculatedTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None });
            uomLabel.Triggers.Add(notCalculatedTrigger);

            // Tapping the unit calls the page's ChangeFactorUomCommand with the row item as the
            // parameter.
            var uomTap = new TapGestureRecognizer();
            uomTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ChangeFactorUomCommand", source: this));
            uomTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            uomLabel.GestureRecognizers.Add(uomTap);
            grid.Children.Add(uomLabel);

            var rangeLabel = new Label();
            Grid.SetColumn(rangeLabel, 4);
            rangeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCalculated", converter: (IValueConverter)FindResource("InverseBoolean")));
            // The converter receives the values in the order the bindings are added, ValidRangeMin
            // first and ValidRangeMax second, and turns them into a single text.
            var rangeBinding = new MultiBinding
            {
                Converter = (IMultiValueConverter)FindResource("ConditionFactorRangeToText")
            };
            rangeBinding.Bindings.Add(new Binding("ValidRangeMin", BindingMode.TwoWay));
            rangeBinding.Bindings.Add(new Binding("ValidRangeMax", BindingMode.TwoWay));
            rangeLabel.SetBinding(Label.TextProperty, rangeBinding);

            // The range text uses the same valid and error coloring as the entry, so the value and
            // its range turn red together.
            var rangeValidTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("FactorValue.IsValid"),
                Value = "True"
            };
            rangeValidTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            rangeLabel.Triggers.Add(rangeValidTrigger);

            var rangeErrorTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("FactorValue.IsError"),
                Value = "True"
            };
            rangeErrorTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource("RedColor") });
            rangeLabel.Triggers.Add(rangeErrorTrigger);
            grid.Children.Add(rangeLabel);

            var lastModifiedLabel = new Label();
            Grid.SetColumn(lastModifiedLabel, 5);
            // Two separate converters turn the same LastModifiedOnUtc value into the displayed
            // text and into its color.
            lastModifiedLabel.SetBinding(Label.TextProperty, new Binding("LastModifiedOnUtc", converter: (IValueConverter)FindResource("ConditionFactorLastModifiedOnUtcToText")));
            lastModifiedLabel.SetBinding(Label.TextColorProperty, new Binding("LastModifiedOnUtc", converter: (IValueConverter)FindResource("ConditionFactorLastModifiedOnUtcToColor")));
            grid.Children.Add(lastModifiedLabel);

            return grid;
        }

        /// <summary>
        /// Looks up the page's Resources first, then Application.Current.Resources. A page entry
        /// therefore hides an application entry with the same key. If the key is in neither
        /// dictionary, the ResourceDictionary indexer throws KeyNotFoundException. Callers cast the
        /// result, so a resource of an unexpected type causes an InvalidCastException at the call
        /// site.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
