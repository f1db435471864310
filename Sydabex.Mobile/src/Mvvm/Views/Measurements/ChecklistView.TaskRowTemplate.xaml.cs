/*
 * Builds in code the visual tree for one checklist task row and returns it as a six-column,
 * three-row grid. Bindings without an explicit source resolve against the task item that becomes
 * the row's binding context. Bindings sourced from the Checklist element reach the page's view
 * model through "BindingContext." paths, and most commands receive the task item itself as their
 * parameter. The two note cells share one builder, and converters and styles are looked up
 * page-first through GetStaticResource.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.FontAwesome;
using Sydabex.Mobile.UserControl.ServiceOrderItemField;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class ChecklistView : ContentPage
    {
        /// <summary>
        /// Loads the data template.
        /// </summary>
        /// <returns>The data template.</returns>
        private object LoadDataTemplate()
        {
            var editModeColumn = new ColumnDefinition();
            // Column 4 holds the remove button, so its width follows the page model's edit-mode
            // flag through the BoolToGridColumnWidth converter, with "90" passed as the converter
            // parameter; the source is Checklist because the row's own context has no Model
            // property.
            editModeColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("BindingContext.Model.OrderItemTasksEditMode", converter: (IValueConverter)GetStaticResource("BoolToGridColumnWidth"), converterParameter: "90", source: Checklist));

            // Columns are arrow (32), name or fields (star), As Found notes (170), As Left notes
            // (170), edit-mode remove button and document icon (30); rows are a one-unit border
            // line, the main content and the expandable description.
            var grid = new Grid
            {
                ColumnSpacing = 15,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(32, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(170, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(170, GridUnitType.Absolute) },
                    editModeColumn,
                    new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute) }
                },
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        // A one-unit absolute row leaves just enough height for the top border
                        // label to draw a separator line between rows.
                        Height = new GridLength(1, GridUnitType.Absolute)
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Auto)
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Auto)
                    }
                }
            };

            var topBorder = new Label
            {
                BackgroundColor = (Color)Application.Current.Resources["SilverLightColor"]
            };
            Grid.SetRow(topBorder, 0);
            Grid.SetColumn(topBorder, 0);
            // Spanning columns 0 to 4 draws the separator under every column except the final
            // document icon column.
            Grid.SetColumnSpan(topBorder, 5);
            grid.Children.Add(topBorder);

            var arrowTap = new TapGestureRecognizer();
            // This binding has no source, so the toggle command is taken from the task item itself
            // rather than from the page view model.
            arrowTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowHideTaskDescriptionCommand"));

            var arrow = new FALabel
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)Application.Current.Resources["DefaultPanelTextColor"],
                VerticalTextAlignment = TextAlignment.Center,
                GestureRecognizers =
                {
                    arrowTap
                },
                Triggers =
                {
                    new DataTrigger(typeof(FALabel))
                    {
                        // The two triggers are complementary, so the glyph is swapped each time
                        // the task's IsDescriptionVisible value changes between its two states.
                        Binding = new Binding("IsDescriptionVisible"),
                        Value = "True",
                        Setters =
                        {
                            new Setter
                            {
                                Property = Label.TextProperty,
                                Value = "\uF078"
                            }
                        }
                    },
                    new DataTrigger(typeof(FALabel))
                    {
                        Binding = new Binding("IsDescriptionVisible"),
                        Value = "False",
                        Setters =
                        {
                            new Setter
                            {
                                Property = Label.TextProperty,
                                Value = "\uF054"
                            }
                        }
                    }
                }
            };
            Grid.SetRow(arrow, 1);
            Grid.SetColumn(arrow, 0);
            arrow.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: "Arrow|{0}"));
            // Visibility of the toggle is derived from TaskDescription through the
            // BooleanStringNotNull converter.
            arrow.SetBinding(VisualElement.IsVisibleProperty, new Binding("TaskDescription", converter: (IValueConverter)GetStaticResource("BooleanStringNotNull")));
            grid.Children.Add(arrow);

            var taskName = new Label
            {
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(taskName, 1);
            Grid.SetColumn(taskName, 1);
            taskName.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: "TaskName|{0}"));
            // The task name and the field wrap view below share row 1, column 1; InverseBoolean
            // makes them show opposite values of ShowServiceOrderItemFields, so the cell displays
            // one or the other.
            taskName.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowServiceOrderItemFields", converter: (IValueConverter)GetStaticResource("InverseBoolean")));
            taskName.SetBinding(Label.TextProperty, new Binding("TaskName"));
            grid.Children.Add(taskName);

            var serviceOrderItemFields = new ServiceOrderItemFieldWrapView
            {
                Margin = new Thickness(0),
                Spacing = 10,
                TemplateSelector = (TemplateSelector)GetStaticResource("ServiceOrderItemFieldTemplate"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(serviceOrderItemFields, 1);
            Grid.SetColumn(serviceOrderItemFields, 1);
            // The fields can be edited only while the page model reports IsCommenced, the same
            // gate used by the note entries and code buttons.
            serviceOrderItemFields.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.Model.IsCommenced", source: Checklist));
            serviceOrderItemFields.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowServiceOrderItemFields"));
            serviceOrderItemFields.SetBinding(WrapView.ItemsSourceProperty, new Binding("ServiceOrderItemFields"));
            // The orientation is set directly rather than bound, so every row lays its fields out
            // horizontally and wraps them.
            serviceOrderItemFields.SetValue(WrapView.OrientationProperty, StackOrientation.Horizontal);
            grid.Children.Add(serviceOrderItemFields);

            var taskDescription = new Label
            {
                TextColor = (Color)Application.Current.Resources["SilverColor"],
                TextType = TextType.Html,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Row 2 appears only when the arrow toggles IsDescriptionVisible; the description text
            // is rendered as HTML because of TextType.Html.
            Grid.SetRow(taskDescription, 2);
            Grid.SetColumn(taskDescription, 1);
            taskDescription.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: "TaskDescription|{0}"));
            taskDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescriptionVisible"));
            taskDescription.SetBinding(Label.TextProperty, new Binding("TaskDescription"));
            grid.Children.Add(taskDescription);

            // Both note cells go into row 1 beside the name: column 2 gets the As Found paths and
            // commands, column 3 the As Left ones; the paths start with "BindingContext." because
            // the helper resolves them against Checklist.
            grid.Children.Add(CreateDetailsGrid(2, "ShowAsFoundTaskCodes|{0}", "BindingContext.ShowAsFoundTaskCodesCommand", "AsFoundDetails|{0}", "AsFoundDetails", "BindingContext.AsFoundDetailsChangedCommand"));
            grid.Children.Add(CreateDetailsGrid(3, "ShowAsLeftTaskCodes|{0}", "BindingContext.ShowAsLeftTaskCodesCommand", "AsLeftDetails|{0}", "AsLeftDetails", "BindingContext.AsLeftDetailsChangedCommand"));

            var removeText = new TranslateExtension();
            // The translation key is resolved once, when the row is built, by calling ProvideValue
            // directly instead of using a binding.
            removeText.SetValue(TranslateExtension.TextProperty, "Common_Remove");

            var removeTask = new Button
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["DangerButton"],
                Text = (string)((IMarkupExtension)removeText).ProvideValue(null),
                TextColor = (Color)Application.Current.Resources["WhiteColor"],
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 100
            };
            Grid.SetRow(removeTask, 1);
            Grid.SetColumn(removeTask, 4);
            removeTask.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: "RemoveOrderItemTask|{0}"));
            removeTask.SetBinding(Button.CommandProperty, new Binding("BindingContext.RemoveOrderItemTaskCommand", source: Checklist));
            // Binding to "." passes the whole task item, so the page's remove command knows which
            // task to drop.
            removeTask.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // Visibility uses the same edit-mode flag as the width of column 4, so the button and
            // its column appear and disappear together.
            removeTask.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.Model.OrderItemTasksEditMode", source: Checklist));
            grid.Children.Add(removeTask);

            var taskDocument = new FAButton
            {
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                FontSize = 18,
                Text = "\uF0F6",
                TextColor = (Color)Application.Current.Resources["ClickableLabelColor"],
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(taskDocument, 1);
            Grid.SetColumn(taskDocument, 5);
            taskDocument.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: "TaskDocumentIcon|{0}"));
            taskDocument.SetBinding(Button.CommandProperty, new Binding("BindingContext.OpenDocumentCommand", source: Checklist));
            taskDocument.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // The document icon is shown only for tasks whose IsDocumentExist is true; when tapped
            // it hands the task item to the page's OpenDocumentCommand.
            taskDocument.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDocumentExist"));
            grid.Children.Add(taskDocument);

            return grid;
        }

        /// <summary>
        /// Builds a two-column note cell in row 1 of the chosen parent column: a 30-unit button
        /// that runs the codes command, and a star-width Entry bound to the note text. The caller
        /// supplies the automation formats and every property and command path, so the same method
        /// serves both As Found and As Left.
        /// </summary>
        private Grid CreateDetailsGrid(int column, string codesButtonAutomationFormat, string codesCommandPath, string detailsAutomationFormat, string detailsPath, string detailsChangedCommandPath)
        {
            var detailsGrid = new Grid
            {
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                }
            };
            Grid.SetRow(detailsGrid, 1);
            Grid.SetColumn(detailsGrid, column);
            // The whole cell is hidden while the page view model's HideAsFoundAsLeftNotes is true;
            // InverseBoolean flips that flag into IsVisible.
            detailsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HideAsFoundAsLeftNotes", converter: (IValueConverter)GetStaticResource("InverseBoolean"), source: Checklist));

            var codesButton = new FAButton
            {
                Style = (Style)Application.Current.Resources["CaretDownButton"],
                Text = "\uF0D7"
            };
            Grid.SetColumn(codesButton, 0);
            codesButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: codesButtonAutomationFormat));
            // The command path comes from the caller and is resolved against Checklist, while the
            // parameter is the task item from the row's context.
            codesButton.SetBinding(Button.CommandProperty, new Binding(codesCommandPath, source: Checklist));
            codesButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            codesButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.Model.IsCommenced", source: Checklist));
            detailsGrid.Children.Add(codesButton);

            var detailsChanged = new Mvvm.ViewModels.Behavior.EventToCommandBehavior();
            detailsChanged.SetBinding(Mvvm.ViewModels.Behavior.EventToCommandBehavior.CommandProperty, new Binding(detailsChangedCommandPath, source: Checklist));
            detailsChanged.SetBinding(Mvvm.ViewModels.Behavior.EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            // The change command runs when the Entry loses focus rather than on each keystroke,
            // and receives the task item so the page can read the note already written back
            // through the Entry's text binding.
            detailsChanged.SetValue(Mvvm.ViewModels.Behavior.EventToCommandBehavior.EventNameProperty, "Unfocused");

            var details = new Entry();
            Grid.SetColumn(details, 1);
            details.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("TaskName", stringFormat: detailsAutomationFormat));
            details.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.Model.IsCommenced", source: Checklist));
            // Entry.Text binds two-way by default, so typed text flows back into the task item's
            // note property before the Unfocused command runs.
            details.SetBinding(Entry.TextProperty, new Binding(detailsPath));
            details.Behaviors.Add(detailsChanged);
            detailsGrid.Children.Add(details);

            return detailsGrid;
        }

        /// <summary>
        /// Resolves a resource by key, checking the page's own Resources first and falling back to
        /// the application dictionary.
        /// </summary>
        private object GetStaticResource(string key)
        {
            // The null check covers a page that has no resource dictionary; a key found here
            // overrides one of the same name at application level.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The application dictionary is read through its indexer without a prior check, so a
            // key missing from both dictionaries fails here instead of returning null.
            return Application.Current.Resources[key];
        }
    }
}
