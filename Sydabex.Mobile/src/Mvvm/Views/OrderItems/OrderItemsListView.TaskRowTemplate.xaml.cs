/*
 * Builds, in code, the row template for the order items list, where each row is a six-column grid
 * holding move buttons, a task name entry, a detail button and entry, a minutes entry, a price
 * entry with a per-hour checkbox and a delete button. Value bindings resolve against the row's own
 * item, while every command is read from the BindingContext of OrderItemsList, so the page-level
 * view model handles the action and receives the row item as its parameter. The entries send their
 * edits by raising a command on Unfocused through EventToCommandBehavior, and the delete button
 * does the same on Clicked. The three helpers are shared by all the controls: CreateNotBusyBinding
 * disables editing while the view model reports IsBusy, FindResource looks up styles, colors and
 * converters, and Translate resolves the visible text.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.FontAwesome;
using Sydabex.Mobile.UserControl.Numeric;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class OrderItemsListView : ContentPage
    {
        /// <summary>
        /// The factory lambda runs once for each row that is created, so every row gets its own
        /// controls and Binding objects; OrderItemsList is read on each run, so it must already
        /// refer to the list when rows are built.
        /// </summary>
        private DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                // The five fixed columns take 70+250+150+175+80 = 725 units, and the star column
                // for the task name gets the rest; on a row 1024 units wide that leaves 299.
                Grid grid = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = new GridLength(70, GridUnitType.Absolute)},
                        new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition {Width = new GridLength(250, GridUnitType.Absolute)},
                        new ColumnDefinition {Width = new GridLength(150, GridUnitType.Absolute)},
                        new ColumnDefinition {Width = new GridLength(175, GridUnitType.Absolute)},
                        new ColumnDefinition {Width = new GridLength(80, GridUnitType.Absolute)}
                    }
                };

                // Two Auto rows stack the up and down buttons in column 0 of the row, and the
                // 5-unit row spacing separates them.
                Grid gridMoveUpDown = new Grid
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.Start,
                    RowSpacing = 5,
                    RowDefinitions =
                    {
                        new RowDefinition {Height = GridLength.Auto},
                        new RowDefinition {Height = GridLength.Auto}
                    }
                };
                Grid.SetColumn(gridMoveUpDown, 0);

                FAButton MoveUpLabel = new FAButton
                {
                    Text = "\uF062"
                };
                Grid.SetRow(MoveUpLabel, 0);
                // The automation id joins a fixed prefix with the item's TaskName, so a task named
                // "Paint" gets "ArrowMoveUp|Paint"; two rows with the same TaskName get the same
                // id.
                MoveUpLabel.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "ArrowMoveUp|{0}"));
                // The source is the list rather than the row, because the row's context is the
                // item and has no move command; the path then walks to the page-level view model.
                MoveUpLabel.SetBinding(Button.CommandProperty,
                    new Binding("BindingContext.MoveUpOrderTaskCommand", source: OrderItemsList));
                // Path "." passes the whole row item, so the command knows which task to move.
                MoveUpLabel.SetBinding(Button.CommandParameterProperty, new Binding("."));
                gridMoveUpDown.Children.Add(MoveUpLabel);

                FAButton MoveDownLabel = new FAButton
                {
                    Text = "\uF063"
                };
                Grid.SetRow(MoveDownLabel, 1);
                MoveDownLabel.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "ArrowMoveDown|{0}"));
                // Same pattern as the up button, with the second glyph and the move-down command.
                MoveDownLabel.SetBinding(Button.CommandProperty,
                    new Binding("BindingContext.MoveDownOrderTaskCommand", source: OrderItemsList));
                MoveDownLabel.SetBinding(Button.CommandParameterProperty, new Binding("."));
                gridMoveUpDown.Children.Add(MoveDownLabel);
                grid.Children.Add(gridMoveUpDown);

                ExtendedTextEntry TaskerEntryField = new ExtendedTextEntry
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(TaskerEntryField, 1);
                TaskerEntryField.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "TaskName|{0}"));
                // Only the bottom edge gets a 0.5 border, so the entry reads as an underline.
                TaskerEntryField.SetValue(SydabexEntry<ExtendedTextEntry>.BorderThicknessProperty,
                    new Thickness(0, 0, 0, 0.5));
                TaskerEntryField.SetBinding(VisualElement.IsEnabledProperty, CreateNotBusyBinding());
                TaskerEntryField.SetBinding(Entry.TextProperty, new Binding("TaskName"));
                // Entry.Text binds two-way by default, so TaskName already holds the typed value
                // when UpdateOrderTaskCommand runs on Unfocused.
                TaskerEntryField.Behaviors.Add(
                    CreateCommandBehavior("BindingContext.UpdateOrderTaskCommand", "Unfocused"));
                grid.Children.Add(TaskerEntryField);

                // The nested grid puts a 30-unit button beside a detail entry that fills the rest
                // of column 2.
                Grid gridPrice = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = new GridLength(30, GridUnitType.Absolute)},
                        new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)}
                    }
                };
                Grid.SetColumn(gridPrice, 2);

                // The Style comes through "as", so a resource that is not a Style leaves the style
                // null instead of throwing.
                FAButton IconPriceIsDisabled = new FAButton
                {
                    Style = FindResource("CaretDownButton") as Style,
                    Text = "\uF0D7"
                };
                Grid.SetColumn(IconPriceIsDisabled, 0);
                IconPriceIsDisabled.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "PreDefinedTaskDetails|{0}"));
                // The caret button hands the row item to UpdateTaskDetailCommand on the view
                // model.
                IconPriceIsDisabled.SetBinding(Button.CommandProperty,
                    new Binding("BindingContext.UpdateTaskDetailCommand", source: OrderItemsList));
                IconPriceIsDisabled.SetBinding(Button.CommandParameterProperty, new Binding("."));
                gridPrice.Children.Add(IconPriceIsDisabled);

                ExtendedTextEntry taskDetailDisabled = new ExtendedTextEntry();
                Grid.SetColumn(taskDetailDisabled, 1);
                taskDetailDisabled.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "TaskDetails|{0}"));
                taskDetailDisabled.SetValue(SydabexEntry<ExtendedTextEntry>.BorderThicknessProperty,
                    new Thickness(0, 0, 0, 0.5));
                taskDetailDisabled.SetBinding(VisualElement.IsEnabledProperty, CreateNotBusyBinding());
                // TaskDetails is saved through the same UpdateOrderTaskCommand as the task name,
                // again when the entry loses focus.
                taskDetailDisabled.SetBinding(Entry.TextProperty, new Binding("TaskDetails"));
                taskDetailDisabled.Behaviors.Add(
                    CreateCommandBehavior("BindingContext.UpdateOrderTaskCommand", "Unfocused"));
                gridPrice.Children.Add(taskDetailDisabled);
                grid.Children.Add(gridPrice);

                // The entry's Value, not its Text, is bound to TimeSpent, and edits go to a
                // separate UpdateTimeSpentCommand rather than the general update command.
                TimeMinuteEntry timeEntry = new TimeMinuteEntry
                {
                    Keyboard = Keyboard.Numeric,
                    Placeholder = Translate("Common_MinutesPlaceHolder"),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(timeEntry, 0);
                Grid.SetColumn(timeEntry, 3);
                timeEntry.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "TimeSpent|{0}"));
                timeEntry.SetValue(SydabexEntry<TimeMinuteEntry>.BorderThicknessProperty,
                    new Thickness(0, 0, 0, 0.5));
                timeEntry.SetBinding(VisualElement.IsEnabledProperty, CreateNotBusyBinding());
                timeEntry.SetBinding(TimeMinuteEntry.ValueProperty, new Binding("TimeSpent"));
                timeEntry.Behaviors.Add(
                    CreateCommandBehavior("BindingContext.UpdateTimeSpentCommand", "Unfocused"));
                grid.Children.Add(timeEntry);

                // Column 4 is split into a 75-unit price entry and a checkbox that takes the
                // remaining 95 units after the 5-unit spacing.
                Grid gridRateIsHour = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 5,
                    VerticalOptions = LayoutOptions.Center,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = new GridLength(75, GridUnitType.Absolute)},
                        new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)}
                    }
                };
                Grid.SetColumn(gridRateIsHour, 4);

                // As a .NET custom format, "0.00" turns 12.5 into "12.50".
                DecimalNumberEntry PriceEntry = new DecimalNumberEntry
                {
                    CorrectValue = true,
                    FormatString = "0.00",
                    HorizontalOptions = LayoutOptions.Fill
                };
                Grid.SetColumn(PriceEntry, 0);
                PriceEntry.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "Price|{0}"));
                PriceEntry.SetValue(SydabexEntry<DecimalNumberEntry>.BorderThicknessProperty,
                    new Thickness(0, 0, 0, 0.5));
                PriceEntry.SetBinding(VisualElement.IsEnabledProperty, CreateNotBusyBinding());
                PriceEntry.SetValue(DecimalNumberEntry.IsOnTextChangedEventIgnoreProperty, true);
                // Price is bounded between 0 and 1,000,000; the values are set as nullable
                // decimals.
                PriceEntry.SetValue(DecimalNumberEntry.MaxValueProperty, (decimal?)1000000m);
                PriceEntry.SetValue(DecimalNumberEntry.MinValueProperty, (decimal?)0m);
                // Price goes through the same Unfocused update command as the name and detail
                // fields.
                PriceEntry.SetBinding(DecimalNumberEntry.ValueProperty, new Binding("Price"));
                PriceEntry.Behaviors.Add(
                    CreateCommandBehavior("BindingContext.UpdateOrderTaskCommand", "Unfocused"));
                gridRateIsHour.Children.Add(PriceEntry);

                // The colors are unboxed with (Color), so these keys must hold Color values,
                // unlike the "as Style" lookups, which tolerate a mismatch.
                CircleCheckbox checkBoxRateByHour = new CircleCheckbox
                {
                    CheckedTextColor = (Color)FindResource("GreenColor"),
                    Text = Translate("Sydabex_OrderTask_PerHour"),
                    TextColor = (Color)FindResource("SilverColor")
                };
                Grid.SetColumn(checkBoxRateByHour, 1);
                checkBoxRateByHour.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "PerHour|{0}"));
                // Toggling the checkbox calls SwitchIsHourlyCommand with the row item, while
                // IsChecked reflects the item's IsHourly value.
                checkBoxRateByHour.SetBinding(CircleCheckbox.CommandProperty,
                    new Binding("BindingContext.SwitchIsHourlyCommand", source: OrderItemsList));
                checkBoxRateByHour.SetBinding(CircleCheckbox.CommandParameterProperty, new Binding("."));
                checkBoxRateByHour.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("IsHourly"));
                checkBoxRateByHour.SetBinding(VisualElement.IsEnabledProperty, CreateNotBusyBinding());
                gridRateIsHour.Children.Add(checkBoxRateByHour);
                grid.Children.Add(gridRateIsHour);

                // Unlike the entries and the checkbox, the delete button has no IsBusy binding.
                Button deleteButton = new Button
                {
                    Margin = new Thickness(0, 0, 10, 0),
                    Style = FindResource("DangerButton") as Style,
                    Text = Translate("Common_Delete"),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(deleteButton, 5);
                deleteButton.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("TaskName", stringFormat: "Delete|{0}"));
                // Delete goes through a Clicked behavior rather than Button.Command, but it
                // reaches the view model the same way as the entries' Unfocused commands.
                deleteButton.Behaviors.Add(
                    CreateCommandBehavior("BindingContext.DeleteOrderTaskCommand", "Clicked"));
                grid.Children.Add(deleteButton);

                return grid;
            });
        }

        /// <summary>
        /// A new Binding is returned on each call, so no Binding object is shared between controls.
        /// The InverseBoolean converter turns IsBusy true into IsEnabled false.
        /// </summary>
        private Binding CreateNotBusyBinding()
        {
            return new Binding("BindingContext.IsBusy",
                converter: (IValueConverter)FindResource("InverseBoolean"),
                source: OrderItemsList);
        }

        /// <summary>
        /// Every call makes a new behavior, so each control gets its own instance. The command path
        /// resolves against OrderItemsList, and the event name selects which event of the attached
        /// control triggers it.
        /// </summary>
        private EventToCommandBehavior CreateCommandBehavior(string commandPath, string eventName)
        {
            EventToCommandBehavior behavior = new EventToCommandBehavior();
            behavior.SetBinding(EventToCommandBehavior.CommandProperty,
                new Binding(commandPath, source: OrderItemsList));
            // Path "." with no source gives the command whatever object the behavior's binding
            // context resolves to.
            behavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, eventName);
            return behavior;
        }

        /// <summary>
        /// Looks in the page's own Resources first, so a page-level key hides an application-level
        /// key with the same name; otherwise it falls back to the application dictionary.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Static and independent of the page, so it can run while the template is built. It sets
        /// the key as the extension's Text and calls ProvideValue with a null service provider,
        /// then casts the result to string.
        /// </summary>
        private static string Translate(string key)
        {
            TranslateExtension translateExtension = new TranslateExtension();
            translateExtension.SetValue(TranslateExtension.TextProperty, key);
            return (string)((IMarkupExtension)translateExtension).ProvideValue(null);
        }
    }
}
