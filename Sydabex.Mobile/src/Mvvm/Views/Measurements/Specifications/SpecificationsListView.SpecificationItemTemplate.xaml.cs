/*
 * Builds, in code, the row template for a list of specifications. Each row is a six-column grid: a
 * select button, then five centred labels bound to the row item's Title, Subtitle,
 * SpecificationCount, Group and Source. The button takes its command from the list's binding
 * context and its parameter from the row item, so every row reuses the same command. Title also
 * feeds the automation ids of the button and the source label.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
    public partial class SpecificationsListView
    {
        public SpecificationsListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The returned template's factory runs each time a cell is created, building a fresh grid
        /// and ViewCell, so rows share no controls.
        /// </summary>
        private DataTemplate CreateSpecificationItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(5d, 15d),
                    ColumnSpacing = 5d
                };
                // Star widths split the row 5:18:18:18:18:18, a total of 95, so the button column
                // gets about 5% of the width and each label column about 19%.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

                var selectButton = new Button();
                Grid.SetColumn(selectButton, 0);
                // With Title "A" the id becomes "Select|A", so two rows with equal titles get
                // equal ids.
                selectButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Title", stringFormat: "Select|{0}"));
                // Setting source makes the path resolve from SpecificationsList's BindingContext
                // instead of the row item.
                selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectCurrentSpecificationsCommand", source: SpecificationsList));
                // The "." path hands the row item itself to the command.
                selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                selectButton.SetDynamicResource(VisualElement.StyleProperty, "NormalButton");
                selectButton.SetBinding(Button.TextProperty, new Binding("ApplyButtonTitle"));
                grid.Children.Add(selectButton);

                var titleLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(titleLabel, 1);
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                grid.Children.Add(titleLabel);

                var subtitleLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(subtitleLabel, 2);
                subtitleLabel.SetBinding(Label.TextProperty, new Binding("Subtitle"));
                grid.Children.Add(subtitleLabel);

                var countLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(countLabel, 3);
                countLabel.SetBinding(Label.TextProperty, new Binding("SpecificationCount"));
                grid.Children.Add(countLabel);

                var groupLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(groupLabel, 4);
                groupLabel.SetBinding(Label.TextProperty, new Binding("Group"));
                grid.Children.Add(groupLabel);

                var sourceLabel = new Label();
                Grid.SetColumn(sourceLabel, 5);
                // Uses the same Title-based id scheme as the button, here "Source|{0}".
                sourceLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Title", stringFormat: "Source|{0}"));
                sourceLabel.HorizontalTextAlignment = TextAlignment.Center;
                sourceLabel.SetBinding(Label.TextProperty, new Binding("Source"));
                grid.Children.Add(sourceLabel);

                return new ViewCell { View = grid };
            });
        }
    }
}
