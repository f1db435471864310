/*
 * Builds, in code, the list cell shown for each report item: a card with two action buttons in the
 * top row and, below them, a framed file icon above the file name. The buttons take their commands
 * from the page's BindingContext and pass the item itself as the parameter, while the label text
 * and the buttons' visibility and automation ids bind to the item. Colors and the converter are
 * looked up first in the page's resources, then in the application's.
 */
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.UserControl.FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelsReportsView : ContentPage
    {
        private sealed class ReportItemTemplate
        {
            /// <summary>
            /// The page serves both as the binding source for the commands and as the first place
            /// resources are looked up.
            /// </summary>
            private readonly LabelsReportsView page;

            internal ReportItemTemplate(LabelsReportsView page)
            {
                this.page = page;
            }

            /// <summary>
            /// Each call builds a new control tree, so no controls are shared between items; all
            /// resource lookups run here, at build time.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var regenerateButton = new FAButton
                {
                    BackgroundColor = (Color)FindResource("WhiteColor"),
                    HorizontalOptions = LayoutOptions.Start,
                    Text = "\uF021",
                    TextColor = (Color)FindResource("DefaultPanelTextColor")
                };
                Grid.SetRow(regenerateButton, 0);
                Grid.SetColumn(regenerateButton, 0);
                // The automation id is the file name behind a fixed prefix, so a FileName of
                // "a.pdf" gives "RegenerateReport|a.pdf".
                regenerateButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("FileName", stringFormat: "RegenerateReport|{0}"));
                // Setting source to the page resolves the path against the page, so the command
                // comes from the page's BindingContext and not from the item.
                regenerateButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RegenerateOrderReportCommand", source: page));
                regenerateButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // The converter inverts the flag, so the button shows only while
                // IsWorkStatusLocked is false.
                regenerateButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsWorkStatusLocked", converter: (IValueConverter)FindResource("InverseBoolean")));

                var removeButton = new FAButton
                {
                    BackgroundColor = (Color)FindResource("WhiteColor"),
                    HorizontalOptions = LayoutOptions.End,
                    Text = "\uF1F8",
                    TextColor = (Color)FindResource("DefaultPanelTextColor")
                };
                // Column 1 with End alignment sets this button against the right edge, opposite
                // the other button in column 0.
                Grid.SetRow(removeButton, 0);
                Grid.SetColumn(removeButton, 1);
                removeButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("FileName", stringFormat: "RegenerateReport|{0}"));
                removeButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RemoveOrderReportCommand", source: page));
                removeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                removeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsWorkStatusLocked", converter: (IValueConverter)FindResource("InverseBoolean")));

                var iconLabel = new FALabel
                {
                    FontSize = 25,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "\uF1C1",
                    TextColor = (Color)FindResource("RedColor")
                };
                // No column is set, so the icon takes the default column 0 of the one-column inner
                // grid.
                Grid.SetRow(iconLabel, 0);

                var fileNameLabel = new Label
                {
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetRow(fileNameLabel, 1);
                fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));

                // Within the requested height of 100, the Auto row sizes to the icon and the Star
                // row gives what is left to the wrapped file name.
                var fileGrid = new Grid
                {
                    HeightRequest = 100,
                    WidthRequest = 130,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star }
                    }
                };
                fileGrid.Children.Add(iconLabel);
                fileGrid.Children.Add(fileNameLabel);

                var fileFrame = new Frame
                {
                    BorderColor = (Color)FindResource("SilverColor"),
                    Content = fileGrid
                };
                Grid.SetRow(fileFrame, 1);
                Grid.SetColumn(fileFrame, 0);
                // Spanning both columns puts the file frame across the full card width, below the
                // two buttons.
                Grid.SetColumnSpan(fileFrame, 2);

                var cardGrid = new Grid
                {
                    WidthRequest = 150,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) }
                    }
                };
                cardGrid.Children.Add(regenerateButton);
                cardGrid.Children.Add(removeButton);
                cardGrid.Children.Add(fileFrame);

                var cardFrame = new Frame
                {
                    Padding = new Thickness(10),
                    BorderColor = (Color)FindResource("SilverColor"),
                    Content = cardGrid
                };

                // The card is wrapped in a ViewCell so that it can be used as a list cell.
                return new ViewCell { View = cardFrame };
            }

            private object FindResource(string key)
            {
                // The null check skips the page lookup when the page has no resource dictionary;
                // keys missing there fall through to the application resources.
                if (page.Resources != null && page.Resources.TryGetValue(key, out var value))
                    return value;
                return Application.Current.Resources[key];
            }
        }
    }
}
