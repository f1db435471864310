/*
 * Builds one row of a company list as a ViewCell: a grid holding a sync checkbox, a tappable
 * company name and five centred count or date labels, all bound to the row's company item. Page
 * commands and colour resources come from outside the row: FindReference and FindResource walk
 * parentValues nearest first. So parentValues must be filled before LoadDataTemplate runs. The
 * checkbox and the name tap both invoke the same page command with the whole item as parameter.
 */
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Sydabex.Mobile.Mvvm.Views.Clients
{
    public partial class ClientManagerView : ContentPage
    {
        private sealed partial class CompanyRowTemplate
        {
            /// <summary>
            /// The page and its parents, nearest first, where names and resources are looked up.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Creates a fresh cell on every call, so each row gets its own controls and bindings.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rootView = new ViewCell();
                // Gives the cell its own name scope, kept apart from the page's scope.
                NameScope.SetNameScope(rootView, new NameScope());
                // Looked up once and used as the explicit source for both command bindings,
                // because the row's own binding context is the company item, not the page's view
                // model.
                var page = FindReference("ClientManagerViewPage");

                // The star weights add up to 100, so each works as a percentage of the row width:
                // the name column gets 41%, each count column 8% and each date column 15%.
                var grid = new Grid
                {
                    Padding = new Thickness(5, 15),
                    ColumnSpacing = 5D,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(41, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) }
                    }
                };

                var checkbox = new CircleCheckbox
                {
                    CheckedTextColor = (Color)FindResource("GreenColor"),
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = (Color)FindResource("SilverColor")
                };
                Grid.SetColumn(checkbox, 0);
                checkbox.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("CompanyName", stringFormat: "Checkbox|{0}"));
                checkbox.SetBinding(CircleCheckbox.CommandProperty, new Binding("BindingContext.EnableCompanySynchronizationCommand", source: page));
                // The "." path passes the row's whole bound item, not one property, as the command
                // parameter.
                checkbox.SetBinding(CircleCheckbox.CommandParameterProperty, new Binding("."));
                checkbox.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("SynchronizeCompany"));
                grid.Children.Add(checkbox);

                var companyLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(companyLabel, 1);
                companyLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("CompanyName", stringFormat: "Company|{0}"));
                companyLabel.SetBinding(Label.TextProperty, new Binding("CompanyName"));
                // Tapping the name runs the same command with the same parameter as the checkbox,
                // so either one toggles synchronisation for the company.
                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.EnableCompanySynchronizationCommand", source: page));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                companyLabel.GestureRecognizers.Add(tapGesture);
                grid.Children.Add(companyLabel);

                grid.Children.Add(CreateValueLabel(2, "Assets|{0}", new Binding("AssetsCount"), false));
                grid.Children.Add(CreateValueLabel(3, "Orders{0}", new Binding("OrdersCount"), false));
                grid.Children.Add(CreateValueLabel(4, "MyOrders|{0}", new Binding("ProcessingOrdersAssignedToEmployeeCount"), false));
                // "{0:d}" shows only the short date in the current culture, and the time is
                // dropped; the last two columns set noWrap so the date stays on one line.
                grid.Children.Add(CreateValueLabel(5, "FirstOrder|{0}", new Binding("FirstServiceOrderCreatedOnUtc", stringFormat: "{0:d}"), true));
                grid.Children.Add(CreateValueLabel(6, "LastOrder|{0}", new Binding("LastServiceOrderCreatedOnUtc", stringFormat: "{0:d}"), true));

                rootView.View = grid;
                return rootView;
            }

            /// <summary>
            /// Every value label shares the company-name automation id, told apart by the format
            /// prefix.
            /// </summary>
            static Label CreateValueLabel(int column, string automationIdFormat, Binding textBinding, bool noWrap)
            {
                var label = new Label
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                if (noWrap)
                    label.LineBreakMode = LineBreakMode.NoWrap;
                Grid.SetColumn(label, column);
                label.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("CompanyName", stringFormat: automationIdFormat));
                label.SetBinding(Label.TextProperty, textBinding);
                return label;
            }

            /// <summary>
            /// Returns the first non-null match from the nearest scope that has one. It returns
            /// null when no parent scope knows the name.
            /// </summary>
            object FindReference(string name)
            {
                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope)
                    {
                        var found = scope.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }

            object FindResource(string key)
            {
                foreach (var value in parentValues)
                {
                    // The nearest element holding the key wins, so a page resource hides one with
                    // the same key further out.
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                        return resource;
                }
                // Used only when no parent has the key, so the application dictionary is the last
                // fallback.
                return Application.Current.Resources[key];
            }
        }
    }
}
