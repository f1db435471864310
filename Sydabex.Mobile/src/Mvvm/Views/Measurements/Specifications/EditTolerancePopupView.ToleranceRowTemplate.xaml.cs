/*
 * Builds one row of the tolerance editing popup in code. The row is a four-column grid: the first
 * column holds either a single "±" accuracy editor or a separate minus/plus offset pair, and the
 * other columns hold the resolution count, accuracy class and precision editors. Value bindings
 * set no Source, so they resolve against the row's own binding context. Visibility flags, unit
 * text, automation ids and the mode-switch command bind to the BindingContext of an element found
 * by name. parentValues must be populated before LoadDataTemplate runs, because both
 * FindReferencedElement and FindStaticResource enumerate it, and a null array throws on the first
 * look-up.
 */
namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class EditTolerancePopupView : global::Rg.Plugins.Popup.Pages.PopupPage
    {
        private sealed partial class cj
        {
            // The template's parents, innermost first, for name and resource look-ups.
            internal object[] parentValues;

            /// <summary>
            /// Creates a fresh, unshared visual tree on each call and returns its root grid. The
            /// named element is looked up once and reused as the Source of every binding that reads
            /// popup-level state. Static resources are resolved immediately while the tree is
            /// built, not kept as live references.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Null when no name scope along parentValues knows this name. In that case every
                // binding below that uses it gets a null Source.
                object viewModelReference = FindReferencedElement("EditTolerancePopupViewModel");

                // The first column is fixed at 350 units for the accuracy editors, and the
                // remaining width is split equally among three star columns. The margin pads the
                // row by 15 units on the left and right only.
                global::Xamarin.Forms.Grid rootGrid = new global::Xamarin.Forms.Grid();
                rootGrid.Margin = new global::Xamarin.Forms.Thickness(15, 0, 15, 0);
                rootGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(350) });
                rootGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                rootGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                rootGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });

                // The "±" layout. It shares column 0 with offsetRangeGrid, and the two are
                // switched by the same IsOffsetRangeVisible flag: this grid reads the flag through
                // the InverseBoolean converter, while offsetRangeGrid reads it directly.
                global::Xamarin.Forms.Grid plusMinusGrid = new global::Xamarin.Forms.Grid();
                plusMinusGrid.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                // The cast unboxes into Color, a value type, so a missing key (a null result)
                // throws NullReferenceException here instead of falling back to a default color.
                plusMinusGrid.BackgroundColor = (global::Xamarin.Forms.Color)FindStaticResource("SilverLightColor");
                plusMinusGrid.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                plusMinusGrid.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsOffsetRangeVisible", Converter = (global::Xamarin.Forms.IValueConverter)FindStaticResource("InverseBoolean") });
                plusMinusGrid.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                // The columns are 20 units for the "±" symbol, a star column for the value entry,
                // and an auto-sized column for whichever unit label is visible.
                plusMinusGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(20) });
                plusMinusGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                plusMinusGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });

                global::Xamarin.Forms.Label plusMinusLabel = new global::Xamarin.Forms.Label();
                plusMinusLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                // The id is composed from the popup's ToleranceType. For example, if ToleranceType
                // formats as "Gain", the id becomes
                // "EditTolerancePopup|GainAccuracyPlusMinusButton". Each editor below follows the
                // same pattern with its own suffix, so ids stay distinct per tolerance type.
                plusMinusLabel.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}AccuracyPlusMinusButton" });
                plusMinusLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
                plusMinusLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("EditTolerancePopupLabel");
                // The spaces on both sides of the symbol widen the tappable text area of the
                // label.
                plusMinusLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, " ± ");
                plusMinusLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
                global::Xamarin.Forms.TapGestureRecognizer plusMinusTap = new global::Xamarin.Forms.TapGestureRecognizer();
                // Tapping "±" runs the same SwitchOffsetMode command as the "-" label in
                // offsetRangeGrid. The pair acts as a toggle between the two layouts, with the
                // view model deciding the new state of IsOffsetRangeVisible.
                plusMinusTap.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.SwitchOffsetMode" });
                plusMinusLabel.GestureRecognizers.Add(plusMinusTap);
                plusMinusGrid.Children.Add(plusMinusLabel);

                global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry accuracyEntry = new global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry();
                accuracyEntry.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                accuracyEntry.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}AccuracyReading" });
                accuracyEntry.SetValue(global::Sydabex.Mobile.UserControl.SydabexControls.SydabexEntry<global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>.BorderThicknessProperty, new global::Xamarin.Forms.Thickness(1));
                // As a .NET custom numeric format, this pattern shows at least one integer digit
                // and up to seven optional decimals. For example, 2 shows as "2", 0.25 as "0.25"
                // and 0.123456789 as "0.1234568".
                accuracyEntry.FormatString = "0.#######";
                // Only the lower bound is set here. Unlike minimumEntry and maximumEntry, this
                // entry gets no 999999999 upper bound.
                accuracyEntry.SetValue(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.MinValueProperty, (decimal?)0m);
                // Binds to Maximum, the same property that maximumEntry edits. The symmetric "±"
                // value is therefore stored as Maximum, and this layout never writes Minimum.
                accuracyEntry.SetBinding(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.ValueProperty, new global::Xamarin.Forms.Binding { Path = "Maximum" });
                plusMinusGrid.Children.Add(accuracyEntry);

                // Three unit labels share column 2 and are shown by separate flags
                // (IsTolerancePercentage, IsTolerancePpm, IsToleranceUom). If more than one flag
                // is true, the labels draw on top of each other.
                global::Xamarin.Forms.Label plusMinusPercentLabel = new global::Xamarin.Forms.Label();
                plusMinusPercentLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                plusMinusPercentLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsTolerancePercentage" });
                plusMinusPercentLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("UnitOfMeasureLabel");
                plusMinusPercentLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "%");
                plusMinusGrid.Children.Add(plusMinusPercentLabel);

                global::Xamarin.Forms.Label plusMinusPpmLabel = new global::Xamarin.Forms.Label();
                plusMinusPpmLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                plusMinusPpmLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsTolerancePpm" });
                plusMinusPpmLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("UnitOfMeasureLabel");
                global::Sydabex.Mobile.Extensions.TranslateExtension plusMinusPpmText = new global::Sydabex.Mobile.Extensions.TranslateExtension();
                plusMinusPpmText.SetValue(global::Sydabex.Mobile.Extensions.TranslateExtension.TextProperty, "Sydabex_Measurement_Ppm");
                // The translated text is produced once, with a service provider that carries no
                // context. It is assigned as a plain string rather than bound, so it holds
                // whatever ProvideValue returned at build time.
                plusMinusPpmLabel.Text = (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)plusMinusPpmText).ProvideValue(new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider());
                plusMinusGrid.Children.Add(plusMinusPpmLabel);

                global::Xamarin.Forms.Label plusMinusUomLabel = new global::Xamarin.Forms.Label();
                plusMinusUomLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                plusMinusUomLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsToleranceUom" });
                plusMinusUomLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("UnitOfMeasureLabel");
                // Only this unit label takes its text from the popup, via UnitOfMeasure. The
                // percent and ppm labels use fixed or translated text.
                plusMinusUomLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.UnitOfMeasure" });
                plusMinusGrid.Children.Add(plusMinusUomLabel);

                rootGrid.Children.Add(plusMinusGrid);

                // The offset layout lets the lower and upper deviation differ. The columns are 20
                // units for "-", a star column for the minimum, 20 units for "+", a star column
                // for the maximum, and an auto column for the unit label.
                global::Xamarin.Forms.Grid offsetRangeGrid = new global::Xamarin.Forms.Grid();
                offsetRangeGrid.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                offsetRangeGrid.BackgroundColor = (global::Xamarin.Forms.Color)FindStaticResource("SilverLightColor");
                offsetRangeGrid.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                // This binding has no converter, so this grid shows exactly when plusMinusGrid's
                // inverted binding hides it.
                offsetRangeGrid.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsOffsetRangeVisible" });
                offsetRangeGrid.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                offsetRangeGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(20) });
                offsetRangeGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                offsetRangeGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(20) });
                offsetRangeGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                offsetRangeGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });

                global::Xamarin.Forms.Label minusLabel = new global::Xamarin.Forms.Label();
                minusLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                minusLabel.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}AccuracyMinusButton" });
                minusLabel.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, global::Xamarin.Forms.FontAttributes.Bold);
                minusLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.End);
                minusLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("EditTolerancePopupLabel");
                // The "-" label is the only tappable symbol in this layout. It carries the
                // SwitchOffsetMode command.
                minusLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "-");
                minusLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
                global::Xamarin.Forms.TapGestureRecognizer minusTap = new global::Xamarin.Forms.TapGestureRecognizer();
                minusTap.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.SwitchOffsetMode" });
                minusLabel.GestureRecognizers.Add(minusTap);
                offsetRangeGrid.Children.Add(minusLabel);

                global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry minimumEntry = new global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry();
                minimumEntry.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                minimumEntry.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}AccuracyMinReading" });
                minimumEntry.SetValue(global::Sydabex.Mobile.UserControl.SydabexControls.SydabexEntry<global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>.BorderThicknessProperty, new global::Xamarin.Forms.Thickness(1));
                minimumEntry.FormatString = "0.#######";
                // Both offset entries are bounded to the range 0 to 999999999, so a negative
                // deviation is expressed by the side it is entered on, not by its sign.
                minimumEntry.SetValue(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.MaxValueProperty, (decimal?)999999999m);
                minimumEntry.SetValue(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.MinValueProperty, (decimal?)0m);
                // Minimum is edited only in this layout. Switching back to "±" hides this entry
                // but leaves the bound value as the view model holds it.
                minimumEntry.SetBinding(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.ValueProperty, new global::Xamarin.Forms.Binding { Path = "Minimum" });
                offsetRangeGrid.Children.Add(minimumEntry);

                // Unlike the "-" label, "+" gets no tap recognizer, so tapping it does nothing.
                global::Xamarin.Forms.Label plusLabel = new global::Xamarin.Forms.Label();
                plusLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                plusLabel.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, global::Xamarin.Forms.FontAttributes.Bold);
                plusLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.End);
                plusLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("EditTolerancePopupLabel");
                plusLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "+");
                plusLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
                offsetRangeGrid.Children.Add(plusLabel);

                global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry maximumEntry = new global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry();
                maximumEntry.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
                maximumEntry.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}AccuracyMaxReading" });
                maximumEntry.SetValue(global::Sydabex.Mobile.UserControl.SydabexControls.SydabexEntry<global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>.BorderThicknessProperty, new global::Xamarin.Forms.Thickness(1));
                maximumEntry.FormatString = "0.#######";
                maximumEntry.SetValue(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.MaxValueProperty, (decimal?)999999999m);
                maximumEntry.SetValue(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.MinValueProperty, (decimal?)0m);
                // This binds the same Maximum property as accuracyEntry. The value carries over
                // unchanged when the mode switches, because both editors read one property.
                maximumEntry.SetBinding(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.ValueProperty, new global::Xamarin.Forms.Binding { Path = "Maximum" });
                offsetRangeGrid.Children.Add(maximumEntry);

                // These unit labels repeat the ones in plusMinusGrid with the same visibility
                // flags, but sit in column 4 after the maximum entry.
                global::Xamarin.Forms.Label offsetPercentLabel = new global::Xamarin.Forms.Label();
                offsetPercentLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 4);
                offsetPercentLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsTolerancePercentage" });
                offsetPercentLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("UnitOfMeasureLabel");
                offsetPercentLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "%");
                offsetRangeGrid.Children.Add(offsetPercentLabel);

                global::Xamarin.Forms.Label offsetPpmLabel = new global::Xamarin.Forms.Label();
                offsetPpmLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 4);
                offsetPpmLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsTolerancePpm" });
                offsetPpmLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("UnitOfMeasureLabel");
                global::Sydabex.Mobile.Extensions.TranslateExtension offsetPpmText = new global::Sydabex.Mobile.Extensions.TranslateExtension();
                offsetPpmText.SetValue(global::Sydabex.Mobile.Extensions.TranslateExtension.TextProperty, "Sydabex_Measurement_Ppm");
                offsetPpmLabel.Text = (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)offsetPpmText).ProvideValue(new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider());
                offsetRangeGrid.Children.Add(offsetPpmLabel);

                global::Xamarin.Forms.Label offsetUomLabel = new global::Xamarin.Forms.Label();
                offsetUomLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 4);
                offsetUomLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsToleranceUom" });
                offsetUomLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource("UnitOfMeasureLabel");
                offsetUomLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.UnitOfMeasure" });
                offsetRangeGrid.Children.Add(offsetUomLabel);

                rootGrid.Children.Add(offsetRangeGrid);

                // The resolution editor in root column 1 is shown only while the popup's
                // IsResolutionRow is true. When it is hidden, that star column stays reserved but
                // empty.
                global::Xamarin.Forms.Grid resolutionGrid = new global::Xamarin.Forms.Grid();
                resolutionGrid.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                resolutionGrid.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.IsResolutionRow" });
                resolutionGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(10) });
                resolutionGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });

                global::Xamarin.Forms.Label resolutionPlusLabel = new global::Xamarin.Forms.Label();
                resolutionPlusLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                // A fixed "+" prefix in a 10-unit column. It has no style, automation id or tap
                // handler.
                resolutionPlusLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "+");
                resolutionGrid.Children.Add(resolutionPlusLabel);

                global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry resolutionCountEntry = new global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry();
                resolutionCountEntry.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                resolutionCountEntry.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}ResolutionCountReading" });
                // The border is thicker (2) than on the accuracy entries (1).
                resolutionCountEntry.SetValue(global::Sydabex.Mobile.UserControl.SydabexControls.SydabexEntry<global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>.BorderThicknessProperty, new global::Xamarin.Forms.Thickness(2));
                resolutionCountEntry.FormatString = "0.#######";
                resolutionCountEntry.SetValue(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.MinValueProperty, (decimal?)0m);
                // Bound to the row's ResolutionCount with a lower bound of 0 and no upper bound.
                resolutionCountEntry.SetBinding(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.ValueProperty, new global::Xamarin.Forms.Binding { Path = "ResolutionCount" });
                resolutionGrid.Children.Add(resolutionCountEntry);

                rootGrid.Children.Add(resolutionGrid);

                // A plain text Entry, so AccuracyClass is free text with no numeric format, range
                // or custom border. It is always visible, with no visibility binding.
                global::Xamarin.Forms.Entry accuracyClassEntry = new global::Xamarin.Forms.Entry();
                accuracyClassEntry.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                accuracyClassEntry.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}AccuracyClassReading" });
                accuracyClassEntry.SetBinding(global::Xamarin.Forms.Entry.TextProperty, new global::Xamarin.Forms.Binding { Path = "AccuracyClass" });
                rootGrid.Children.Add(accuracyClassEntry);

                // A star column for the value and a 15-unit column for a fixed "%" suffix.
                global::Xamarin.Forms.Grid precisionGrid = new global::Xamarin.Forms.Grid();
                precisionGrid.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
                precisionGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                precisionGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(15) });

                global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry precisionEntry = new global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry();
                precisionEntry.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                precisionEntry.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding { Source = viewModelReference, Path = "BindingContext.ToleranceType", StringFormat = "EditTolerancePopup|{0}PrecisionReading" });
                precisionEntry.SetValue(global::Sydabex.Mobile.UserControl.SydabexControls.SydabexEntry<global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>.BorderThicknessProperty, new global::Xamarin.Forms.Thickness(2));
                precisionEntry.FormatString = "0.#######";
                // A width request of 170 asks for a fixed size inside the star column. The final
                // width still depends on how wide root column 3 ends up.
                precisionEntry.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 170d);
                // No MinValue or MaxValue is set, so unlike the other numeric entries this one
                // applies no range bounds of its own.
                precisionEntry.SetBinding(global::Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry.ValueProperty, new global::Xamarin.Forms.Binding { Path = "Precision" });
                precisionGrid.Children.Add(precisionEntry);

                global::Xamarin.Forms.Label precisionPercentLabel = new global::Xamarin.Forms.Label();
                precisionPercentLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                // This "%" is always shown, not switched by the unit flags the accuracy labels
                // use, so precision is always displayed as a percentage.
                precisionPercentLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "%");
                precisionGrid.Children.Add(precisionPercentLabel);

                rootGrid.Children.Add(precisionGrid);

                // The caller receives the root grid and owns the whole tree built here.
                return rootGrid;
            }

            /// <summary>
            /// Walks parentValues in order, innermost first, and returns the first non-null match
            /// from a BindableObject's name scope. Entries that are not BindableObjects, or have no
            /// name scope, are skipped. If nothing matches, the result is null.
            /// </summary>
            private object FindReferencedElement(string name)
            {
                foreach (object parent in parentValues)
                {
                    if (parent is global::Xamarin.Forms.BindableObject bindable)
                    {
                        // GetNameScope yields null for objects that have no scope attached. The
                        // null-conditional stops the look-up there, so the loop moves on to the
                        // next parent.
                        object found = global::Xamarin.Forms.Internals.NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Resolves a resource key with the same innermost-first walk, checking each
            /// VisualElement's own Resources. If no parent has the key, it falls back to the
            /// current application's resources, and null is returned when neither has it.
            /// </summary>
            private object FindStaticResource(string key)
            {
                foreach (object parent in parentValues)
                {
                    // Only VisualElements are checked in the loop. Parents of other types
                    // contribute nothing, even if they have resources of their own.
                    if (parent is global::Xamarin.Forms.VisualElement provider
                        && provider.Resources != null
                        && provider.Resources.TryGetValue(key, out object resource))
                    {
                        return resource;
                    }
                }

                object applicationResource = null;
                // If there is no current Application, or it has no resource dictionary, the
                // null-conditional skips TryGetValue and applicationResource stays null.
                global::Xamarin.Forms.Application.Current?.Resources?.TryGetValue(key, out applicationResource);
                // Callers cast the result. The reference-type casts (Style, IValueConverter)
                // simply yield null on a miss, while the Color casts throw.
                return applicationResource;
            }
        }
    }
}
