/*
 * Builds the visual tree for one measurement set of the specification form in code and returns it
 * as the template's root grid. LoadDataTemplate lays out three rows. The first is a header with a
 * menu button, the set name, steppers for decimal places and significant figures, a precision-type
 * switch and a delete button. The second lists the set's points through a template taken from
 * resources, and the third holds an add-point button. Every resource, translation and name look-up
 * goes through ProvideValue, which puts the explicit ancestors in front of parentValues so each
 * markup extension can search the hierarchy before the elements are attached. parentValues must be
 * assigned before LoadDataTemplate runs.
 */
using System.Reflection;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class SpecificationFormView : ContentPage
    {
        private sealed partial class cm
        {
            // The template's parents, innermost first, for name and resource look-ups.
            internal object[] parentValues;

            /// <summary>
            /// Builds a new grid on every call, so each item gets its own controls, bindings and
            /// name scope. It reads parentValues through ProvideValue, so a null field makes the
            /// first look-up throw on its Length.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Opaque colour (alpha 1) given as RGB fractions in the 0 to 1 range; both the
                // menu button's border and its glyph use it.
                var accentColor = new Color(0.1568627506494522, 0.3764705955982208, 0.5647059082984924, 1d);

                var root = new Grid();
                // A fresh scope attached to root makes this instance its own name scope. The same
                // scope is handed to every ProvideValue call, so reference look-ups start there.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(root, nameScope);
                root.Margin = new Thickness(0, 5);
                root.Padding = new Thickness(0);

                // The target is the Converter property of BindingExtension, passed as a
                // PropertyInfo because the value goes into a Binding rather than onto a bindable
                // property. Only root is given as an explicit parent, so the search for
                // StringToColor runs from root outward through parentValues.
                var colorConverter = (IValueConverter)ProvideValue(
                    new StaticResourceExtension { Key = "StringToColor" },
                    typeof(BindingExtension).GetRuntimeProperty("Converter"),
                    nameScope,
                    root);
                // The item's MeasurementColor value passes through that converter, so the
                // background of the whole set, header and points alike, follows it.
                root.SetBinding(VisualElement.BackgroundColorProperty, new Binding("DataModel.MeasurementColor", converter: colorConverter));
                root.ColumnSpacing = 0;

                // Six columns: the first takes whatever width is left, and the rest are fixed at
                // 450, 120, 100, 70 and 70 units. Row 0 is the header strip, row 1 stretches for
                // the points list and row 2 sizes to the add button.
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(450) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
                root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Header: popup menu button and measurement name
                var headerGrid = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0
                };
                // The header takes the star-width first column of row 0. Inside it, the menu
                // button keeps its natural width and the name label gets the rest.
                Grid.SetRow(headerGrid, 0);
                Grid.SetColumn(headerGrid, 0);
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var menuButton = new FAButton();
                Grid.SetColumn(menuButton, 0);
                // For a set named Length this yields the id PointPopupMenu|Length. Other controls
                // use the same pattern with their own prefix, so ids stay distinct per set as long
                // as measurement names differ.
                menuButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "PointPopupMenu|{0}");
                menuButton.BackgroundColor = Color.Transparent;
                menuButton.BorderColor = accentColor;
                menuButton.SetValue(Button.BorderRadiusProperty, 25);
                // Command and data paths resolve against the item's binding context, not against
                // the page.
                menuButton.SetBinding(Button.CommandProperty, "DisplayPointPopupMenuCommand");
                menuButton.FontAttributes = FontAttributes.None;
                menuButton.HeightRequest = 36d;
                // A single private-use code point drawn with the icon font FAButton uses, not
                // readable text.
                menuButton.Text = "\uF0AB";
                menuButton.TextColor = accentColor;
                menuButton.WidthRequest = 36d;
                headerGrid.Children.Add(menuButton);

                var nameLabel = new Label();
                Grid.SetColumn(nameLabel, 1);
                nameLabel.FontAttributes = FontAttributes.Bold;
                nameLabel.SetBinding(Label.TextProperty, "DataModel.MeasurementName");
                // Parents are listed innermost first as nameLabel, headerGrid, root, although the
                // label is not yet in headerGrid and headerGrid is not yet in root. The explicit
                // chain lets the resource search walk the intended tree before anything is
                // attached.
                nameLabel.TextColor = (Color)ProvideValue(
                    new StaticResourceExtension { Key = "DefaultPanelTextColor" },
                    Label.TextColorProperty,
                    nameScope,
                    nameLabel, headerGrid, root);
                nameLabel.VerticalOptions = LayoutOptions.Center;
                headerGrid.Children.Add(nameLabel);

                // headerGrid is attached only after its children are built; its row and column
                // were fixed earlier.
                root.Children.Add(headerGrid);

                // Precision: decimal places and significant figures
                var precisionGrid = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0
                };
                Grid.SetRow(precisionGrid, 0);
                // Column 1 is the fixed 450-unit column, so all precision controls must fit within
                // that width.
                Grid.SetColumn(precisionGrid, 1);
                // Eight columns hold two stepper groups: button, value, button, caption. The value
                // columns are fixed at 15 and 20 units, and the last caption takes the remaining
                // width.
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var decimalPlacesDecreaseButton = new Button();
                Grid.SetColumn(decimalPlacesDecreaseButton, 0);
                decimalPlacesDecreaseButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "DecimalPlacesDecrease|{0}");
                decimalPlacesDecreaseButton.SetBinding(Button.CommandProperty, "DecimalPlacesDecreaseCommand");
                // The decimal-place buttons, value and caption all follow DecimalPlacesEnabled.
                // The significant-figure controls have no such binding and stay enabled.
                decimalPlacesDecreaseButton.SetBinding(VisualElement.IsEnabledProperty, "DataModel.DecimalPlacesEnabled");
                // The style is looked up from the button through precisionGrid and root, then
                // through parentValues.
                decimalPlacesDecreaseButton.Style = (Style)ProvideValue(
                    new StaticResourceExtension { Key = "SpecificationFormButton" },
                    VisualElement.StyleProperty,
                    nameScope,
                    decimalPlacesDecreaseButton, precisionGrid, root);
                decimalPlacesDecreaseButton.Text = "<";
                precisionGrid.Children.Add(decimalPlacesDecreaseButton);

                var decimalPlacesValueLabel = new Label();
                Grid.SetColumn(decimalPlacesValueLabel, 1);
                decimalPlacesValueLabel.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "MeasurementDecimalPlaces|{0}");
                decimalPlacesValueLabel.HorizontalTextAlignment = TextAlignment.Center;
                decimalPlacesValueLabel.SetBinding(VisualElement.IsEnabledProperty, "DataModel.DecimalPlacesEnabled");
                // The value sits in the 15-unit column and is centred both ways, so one or two
                // digits fit without moving the buttons.
                decimalPlacesValueLabel.SetBinding(Label.TextProperty, "DataModel.MeasurementDecimalPlaces");
                decimalPlacesValueLabel.VerticalTextAlignment = TextAlignment.Center;
                precisionGrid.Children.Add(decimalPlacesValueLabel);

                var decimalPlacesIncreaseButton = new Button();
                Grid.SetColumn(decimalPlacesIncreaseButton, 2);
                decimalPlacesIncreaseButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "DecimalPlacesIncrease|{0}");
                decimalPlacesIncreaseButton.BackgroundColor = Color.Transparent;
                decimalPlacesIncreaseButton.SetBinding(Button.CommandProperty, "DecimalPlacesIncreaseCommand");
                decimalPlacesIncreaseButton.SetBinding(VisualElement.IsEnabledProperty, "DataModel.DecimalPlacesEnabled");
                decimalPlacesIncreaseButton.Style = (Style)ProvideValue(
                    new StaticResourceExtension { Key = "SpecificationFormButton" },
                    VisualElement.StyleProperty,
                    nameScope,
                    decimalPlacesIncreaseButton, precisionGrid, root);
                decimalPlacesIncreaseButton.Text = ">";
                precisionGrid.Children.Add(decimalPlacesIncreaseButton);

                var decimalPlacesCaption = new Label();
                Grid.SetColumn(decimalPlacesCaption, 3);
                // Micro is a named size, so the point size is left to the platform.
                decimalPlacesCaption.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
                decimalPlacesCaption.SetBinding(VisualElement.IsEnabledProperty, "DataModel.DecimalPlacesEnabled");
                // The extension is set up through SetValue on its TextProperty, then ProvideValue
                // turns it into the caption like any other markup extension. The result is cast to
                // string.
                var decimalPlacesText = new TranslateExtension();
                decimalPlacesText.SetValue(TranslateExtension.TextProperty, "Sydabex_Measurement_DecimalPlaces");
                decimalPlacesCaption.Text = (string)ProvideValue(
                    decimalPlacesText,
                    Label.TextProperty,
                    nameScope,
                    decimalPlacesCaption, precisionGrid, root);
                decimalPlacesCaption.VerticalTextAlignment = TextAlignment.Center;
                precisionGrid.Children.Add(decimalPlacesCaption);

                var significantFiguresDecreaseButton = new Button();
                Grid.SetColumn(significantFiguresDecreaseButton, 4);
                significantFiguresDecreaseButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "SignificantFiguresDecrease|{0}");
                significantFiguresDecreaseButton.SetBinding(Button.CommandProperty, "SignificantFiguresDecreaseCommand");
                significantFiguresDecreaseButton.Style = (Style)ProvideValue(
                    new StaticResourceExtension { Key = "SpecificationFormButton" },
                    VisualElement.StyleProperty,
                    nameScope,
                    significantFiguresDecreaseButton, precisionGrid, root);
                significantFiguresDecreaseButton.Text = "<";
                precisionGrid.Children.Add(significantFiguresDecreaseButton);

                var significantFiguresValueLabel = new Label();
                Grid.SetColumn(significantFiguresValueLabel, 5);
                significantFiguresValueLabel.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "MeasurementSignificantFigures|{0}");
                significantFiguresValueLabel.HorizontalTextAlignment = TextAlignment.Center;
                // SignificantFigures shows in the 20-unit column, a little wider than the
                // decimal-places value.
                significantFiguresValueLabel.SetBinding(Label.TextProperty, "DataModel.SignificantFigures");
                significantFiguresValueLabel.VerticalTextAlignment = TextAlignment.Center;
                precisionGrid.Children.Add(significantFiguresValueLabel);

                var significantFiguresIncreaseButton = new Button();
                Grid.SetColumn(significantFiguresIncreaseButton, 6);
                significantFiguresIncreaseButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "SignificantFiguresIncrease|{0}");
                significantFiguresIncreaseButton.BackgroundColor = Color.Transparent;
                significantFiguresIncreaseButton.SetBinding(Button.CommandProperty, "SignificantFiguresIncreaseCommand");
                significantFiguresIncreaseButton.Style = (Style)ProvideValue(
                    new StaticResourceExtension { Key = "SpecificationFormButton" },
                    VisualElement.StyleProperty,
                    nameScope,
                    significantFiguresIncreaseButton, precisionGrid, root);
                significantFiguresIncreaseButton.Text = ">";
                precisionGrid.Children.Add(significantFiguresIncreaseButton);

                var significantFiguresCaption = new Label();
                // The last caption lands in the star column and takes whatever width the other
                // seven columns leave.
                Grid.SetColumn(significantFiguresCaption, 7);
                significantFiguresCaption.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
                var significantFiguresText = new TranslateExtension();
                significantFiguresText.SetValue(TranslateExtension.TextProperty, "Sydabex_Measurement_SignificantFigures");
                significantFiguresCaption.Text = (string)ProvideValue(
                    significantFiguresText,
                    Label.TextProperty,
                    nameScope,
                    significantFiguresCaption, precisionGrid, root);
                significantFiguresCaption.VerticalTextAlignment = TextAlignment.Center;
                precisionGrid.Children.Add(significantFiguresCaption);

                root.Children.Add(precisionGrid);

                var spacerLabel = new Label();
                Grid.SetRow(spacerLabel, 0);
                Grid.SetColumn(spacerLabel, 2);
                spacerLabel.Text = "";
                root.Children.Add(spacerLabel);

                var precisionTypeSwitchButton = new FAButton();
                Grid.SetRow(precisionTypeSwitchButton, 0);
                Grid.SetColumn(precisionTypeSwitchButton, 3);
                precisionTypeSwitchButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "PrecisionTypeSwitch|{0}");
                precisionTypeSwitchButton.BackgroundColor = Color.Transparent;
                // This command name is bound exactly as written on the item's context; the path
                // must match the view model property letter for letter, or the binding finds
                // nothing.
                precisionTypeSwitchButton.SetBinding(Button.CommandProperty, "BulkSwithcPrecisionTypeCommand");
                // This button sits directly in root, so its parent chain is only the button and
                // root ahead of parentValues.
                precisionTypeSwitchButton.Style = (Style)ProvideValue(
                    new StaticResourceExtension { Key = "SpecificationFormButton" },
                    VisualElement.StyleProperty,
                    nameScope,
                    precisionTypeSwitchButton, root);
                precisionTypeSwitchButton.Text = "\uF0EC";
                root.Children.Add(precisionTypeSwitchButton);

                var emptyLabel = new Label();
                Grid.SetRow(emptyLabel, 0);
                Grid.SetColumn(emptyLabel, 4);
                emptyLabel.Text = "";
                emptyLabel.VerticalOptions = LayoutOptions.Center;
                root.Children.Add(emptyLabel);

                var deleteSetButton = new FAButton();
                Grid.SetRow(deleteSetButton, 0);
                Grid.SetColumn(deleteSetButton, 5);
                deleteSetButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "DeleteMeasurementSetButton|{0}");
                deleteSetButton.BackgroundColor = Color.Transparent;
                deleteSetButton.SetBinding(Button.CommandProperty, "DeleteMeasurementSetCommand");
                deleteSetButton.HorizontalOptions = LayoutOptions.Center;
                // Finds the element named SpecificationForm through the name scope and the parent
                // chain. The template registers no names of its own, so the match comes from the
                // scopes reached through parentValues.
                var deleteSetSource = ProvideValue(
                    new ReferenceExtension { Name = "SpecificationForm" },
                    typeof(BindingExtension).GetRuntimeProperty("Source"),
                    nameScope,
                    deleteSetButton, root);
                // The path starts with BindingContext because the source is the found element, not
                // a view model. Visibility therefore follows that element's
                // DataModel.IsEditModeEnabled rather than anything on the item, so every set shows
                // or hides its delete button together.
                deleteSetButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.DataModel.IsEditModeEnabled", source: deleteSetSource));
                deleteSetButton.Text = "\uF05C";
                deleteSetButton.TextColor = (Color)ProvideValue(
                    new StaticResourceExtension { Key = "RedColor" },
                    Button.TextColorProperty,
                    nameScope,
                    deleteSetButton, root);
                deleteSetButton.VerticalOptions = LayoutOptions.Center;
                root.Children.Add(deleteSetButton);

                // Measurement points
                var pointsStack = new ItemsStack();
                Grid.SetRow(pointsStack, 1);
                Grid.SetColumn(pointsStack, 0);
                // Spans all six columns so the point rows line up under the full header width.
                Grid.SetColumnSpan(pointsStack, 6);
                pointsStack.Margin = new Thickness(0);
                pointsStack.Padding = new Thickness(0);
                // Each entry in MeasurementPoints is rendered with this shared resource template,
                // looked up from the stack through root.
                pointsStack.ItemTemplate = (DataTemplate)ProvideValue(
                    new StaticResourceExtension { Key = "MeasurementPointRowTemplate" },
                    ItemsStack.ItemTemplateProperty,
                    nameScope,
                    pointsStack, root);
                // Bound after the template is set, so items arriving through the binding already
                // have a template to render with.
                pointsStack.SetBinding(ItemsStack.ItemsSourceProperty, "DataModel.MeasurementPoints");
                root.Children.Add(pointsStack);

                var addPointButton = new FAButton();
                Grid.SetRow(addPointButton, 2);
                Grid.SetColumn(addPointButton, 0);
                // Spans all six columns but aligns to the start, so the button stays at the left
                // edge under the list.
                Grid.SetColumnSpan(addPointButton, 6);
                addPointButton.SetBinding(AutomationBinding.AutomationIdProperty, "DataModel.MeasurementName", stringFormat: "AddPoint|{0}");
                addPointButton.BackgroundColor = Color.Transparent;
                addPointButton.SetBinding(Button.CommandProperty, "CreateMeasurementPointCommand");
                addPointButton.HorizontalOptions = LayoutOptions.Start;
                // Repeats the reference look-up with this button's own chain, so add and delete
                // visibility follow the same edit-mode flag.
                var addPointSource = ProvideValue(
                    new ReferenceExtension { Name = "SpecificationForm" },
                    typeof(BindingExtension).GetRuntimeProperty("Source"),
                    nameScope,
                    addPointButton, root);
                addPointButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.DataModel.IsEditModeEnabled", source: addPointSource));
                addPointButton.Text = "\uF055";
                addPointButton.TextColor = (Color)ProvideValue(
                    new StaticResourceExtension { Key = "GreenColor" },
                    Button.TextColorProperty,
                    nameScope,
                    addPointButton, root);
                addPointButton.VerticalOptions = LayoutOptions.Center;
                root.Children.Add(addPointButton);

                // The caller gets the root grid only. Nested grids and controls are reachable only
                // through its children.
                return root;
            }

            /// <summary>
            /// Turns a markup extension into a concrete value as if it were written on the given
            /// target. The explicit parents go first, innermost first, followed by parentValues.
            /// The name scope and chain give the extension's look-ups their starting points.
            /// </summary>
            private object ProvideValue(IMarkupExtension extension, object targetProperty, Xamarin.Forms.Internals.INameScope nameScope, params object[] parents)
            {
                // With three explicit parents and two parentValues the chain has five entries:
                // indices 0 to 2 hold the explicit ones and 3 to 4 the template's outer parents.
                var chain = new object[parents.Length + parentValues.Length];
                parents.CopyTo(chain, 0);
                parentValues.CopyTo(chain, parents.Length);

                // Carries the target property, the ordered parent chain and the name scope the
                // extension may inspect.
                var valueTarget = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(chain, targetProperty, nameScope);
                var serviceProvider = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                // The same provider is registered as both the value-target and the reference
                // service, so resource look-ups see the parent chain and ReferenceExtension can
                // find names through the same object.
                serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
                serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
                // Returns the extension's result as object; each caller casts it to the type its
                // target needs.
                return extension.ProvideValue(serviceProvider);
            }
        }
    }
}
