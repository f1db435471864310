/*
 * Builds, in code, the list row for a tool group: a four-column grid holding a select button and
 * three labels, all bound to the row's item. The button runs the page's SelectToolGroupCommand
 * with that item.
 */
using Sydabex.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    public partial class ToolsView : ContentPage
    {
        private ViewCell LoadToolGroupCell()
        {
            // Star widths 10, 35, 35 and 20 add up to 100, so the first column gets a tenth of the
            // row width left after padding and spacing.
            var grid = new Grid()
            {
                Padding = new Thickness(5, 15),

                ColumnSpacing = 5,

                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("35*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("35*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*") },
                },
            };

            // The translated text is read once here through ProvideValue, so the button text is a
            // plain string, not a binding.
            var selectText = new TranslateExtension();
            selectText.SetValue(TranslateExtension.TextProperty, "Common_Select");

            // The page's own style wins. Otherwise the application style is used, and the indexer
            // throws if neither has it.
            var selectButton = new Button()
            {
                Style = this.Resources.TryGetValue("NormalButton", out var normalButton)
                    ? (Style)normalButton
                    : (Style)Application.Current.Resources["NormalButton"],
                Text = (string)((IMarkupExtension)selectText).ProvideValue(null)
            };

            Grid.SetColumn(selectButton, 0);
            // A group named "Drills" gives the id "Select|Drills".
            selectButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("GroupName", stringFormat: "Select|{0}"));
            // The row's binding context is the group item, so the command is taken from the view
            // model on the element named ToolsPage.
            selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectToolGroupCommand", source: this.FindByName<object>("ToolsPage")));
            // "." passes the whole group item to the command.
            selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

            grid.Children.Add(selectButton);

            var classificationNameLbl = new Label();

            Grid.SetColumn(classificationNameLbl, 1);
            classificationNameLbl.SetBinding(Label.TextProperty, "ClassificationName");

            grid.Children.Add(classificationNameLbl);

            var groupNameLbl = new Label();

            Grid.SetColumn(groupNameLbl, 2);
            groupNameLbl.SetBinding(Label.TextProperty, "GroupName");

            grid.Children.Add(groupNameLbl);

            var toolCountLbl = new Label();

            Grid.SetColumn(toolCountLbl, 3);
            toolCountLbl.SetBinding(Label.TextProperty, "ToolsCount");

            grid.Children.Add(toolCountLbl);

            return new ViewCell { View = grid };
        }
    }
}
