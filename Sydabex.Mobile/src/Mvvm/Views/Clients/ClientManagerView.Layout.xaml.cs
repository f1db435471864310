/*
 * Builds the client manager page entirely in code: a top row of action buttons above a bordered
 * frame that holds a search panel and a client list with a column header and per-row template.
 * Every control binds to view-model property names, and text and styles come from the static
 * translation and resource helpers below.
 */
using Sydabex.Mobile.Converter.Boolean;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Clients
{
    public partial class ClientManagerView : ContentPage
    {
        private ClientManagerView ClientManagerViewPage;

        /// <summary>
        /// Cancel and logout share cell (0,0); because cancel binds FirstTimeConfiguration through
        /// BooleanNotConverter, only one of them is visible at a time.
        /// </summary>
        private void InitializeComponent()
        {
            var booleanNotConverter = new BooleanNotConverter();

            StyleId = "ClientManagerViewPage";
            ClientManagerViewPage = this;
            // The row template finds the page by this name to bind its commands.
            NameScope.SetNameScope(this, new NameScope());
            NameScope.GetNameScope(this).RegisterName("ClientManagerViewPage", this);
            Resources = new ResourceDictionary();
            Resources.Add("BooleanNotConverter", booleanNotConverter);
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var rootGrid = new Grid { Padding = new Thickness(0, 15, 0, 0) };
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var cancelButton = new Button
            {
                Margin = new Thickness(10),
                AutomationId = "Cancel",
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(cancelButton, 0);
            Grid.SetColumn(cancelButton, 0);
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
            cancelButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("FirstTimeConfiguration", converter: booleanNotConverter));
            cancelButton.Style = FindStaticResource<Style>("DefaultButton");
            cancelButton.Text = Translate("Common_Cancel");
            rootGrid.Children.Add(cancelButton);

            var logoutButton = new Button
            {
                Margin = new Thickness(10),
                AutomationId = "Logout",
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(logoutButton, 0);
            Grid.SetColumn(logoutButton, 0);
            logoutButton.SetBinding(Button.CommandProperty, new Binding("LogoutCommand"));
            logoutButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("FirstTimeConfiguration"));
            logoutButton.Style = FindStaticResource<Style>("DefaultButton");
            logoutButton.Text = Translate("Sydabex_Logout");
            rootGrid.Children.Add(logoutButton);

            var proceedButton = new Button
            {
                Margin = new Thickness(10),
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(proceedButton, 0);
            Grid.SetColumn(proceedButton, 1);
            proceedButton.SetBinding(Button.CommandProperty, new Binding("GoToServiceOrdersAndProceedToSyncCommand"));
            proceedButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("AllowProceedToServiceOrders"));
            proceedButton.Style = FindStaticResource<Style>("InfoButton");
            proceedButton.Text = Translate("Proceed_To_Service_Orders");

            var synchronizationTextTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("NeedMakeSynchronization"),
                Value = "True"
            };
            synchronizationTextTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = Translate("Proceed_To_Synchronization") });
            proceedButton.Triggers.Add(synchronizationTextTrigger);

            var serviceOrdersTextTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("NeedMakeSynchronization"),
                Value = "False"
            };
            serviceOrdersTextTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = Translate("Proceed_To_Service_Orders") });
            proceedButton.Triggers.Add(serviceOrdersTextTrigger);

            var synchronizationColorTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("NeedMakeSynchronization"),
                Value = "True"
            };
            synchronizationColorTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#FF036E8E") });
            synchronizationColorTrigger.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 1d });
            synchronizationColorTrigger.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = Color.FromHex("#FF036E8E") });
            synchronizationColorTrigger.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#FFFFFFFF") });
            proceedButton.Triggers.Add(synchronizationColorTrigger);
            rootGrid.Children.Add(proceedButton);

            var frame = new Frame
            {
                Margin = new Thickness(10),
                Padding = new Thickness(0)
            };
            Grid.SetRow(frame, 1);
            Grid.SetColumn(frame, 0);
            Grid.SetColumnSpan(frame, 2);
            frame.Style = FindStaticResource<Style>("DefaultFrameBorder");
            frame.VerticalOptions = LayoutOptions.Fill;

            var contentGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                RowSpacing = 0
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var panelGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            Grid.SetRow(panelGrid, 0);
            panelGrid.BackgroundColor = FindStaticResource<Color>("DefaultPanelBackgroudColor");
            panelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            panelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            panelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            panelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            panelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            panelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            var clientsLabel = new Label
            {
                Margin = new Thickness(10, 10, 0, 0),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(clientsLabel, 0);
            Grid.SetColumn(clientsLabel, 0);
            clientsLabel.Text = Translate("Common_Clients");
            clientsLabel.TextColor = FindStaticResource<Color>("DefaultPanelTextColor");
            panelGrid.Children.Add(clientsLabel);

            var activityIndicator = new ActivityIndicator
            {
                AutomationId = "ActivityLoader",
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(activityIndicator, 0);
            Grid.SetColumn(activityIndicator, 2);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            activityIndicator.VerticalOptions = LayoutOptions.Center;
            panelGrid.Children.Add(activityIndicator);

            var searchBar = new SearchBar
            {
                Margin = new Thickness(10, 10, 10, 0),
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(searchBar, 0);
            Grid.SetColumn(searchBar, 3);
            searchBar.Style = FindStaticResource<Style>("SearchBarStyle");
            searchBar.Placeholder = Translate("ClientManager_SearchCompanyName", "{0}...");
            searchBar.SetBinding(SearchBar.TextProperty, new Binding("SearchCompanyName"));
            var searchBehavior = new EventToCommandBehavior();
            searchBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("SearchCompanyNameCommand"));
            searchBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
            searchBar.Behaviors.Add(searchBehavior);
            panelGrid.Children.Add(searchBar);

            var reloadButton = new FAButton { Margin = new Thickness(10) };
            Grid.SetRow(reloadButton, 1);
            Grid.SetColumn(reloadButton, 0);
            reloadButton.SetBinding(Button.CommandProperty, new Binding("LoadClientsDataCommand"));
            reloadButton.HorizontalOptions = LayoutOptions.Start;
            reloadButton.Style = FindStaticResource<Style>("InfoButton");
            reloadButton.SetValue(Button.TextProperty, "\uF021");
            reloadButton.VerticalOptions = LayoutOptions.Center;
            reloadButton.WidthRequest = 50;
            panelGrid.Children.Add(reloadButton);

            var searchHintLabel = new Label { Margin = new Thickness(10, 0, 10, 0) };
            Grid.SetRow(searchHintLabel, 1);
            Grid.SetColumn(searchHintLabel, 3);
            searchHintLabel.Text = Translate("ClientManager_SearchHint");
            searchHintLabel.TextColor = FindStaticResource<Color>("SilverColor");
            panelGrid.Children.Add(searchHintLabel);

            contentGrid.Children.Add(panelGrid);

            var clientsList = new ListView { HasUnevenRows = true };
            Grid.SetRow(clientsList, 1);
            clientsList.SetBinding(VisualElement.IsVisibleProperty, new Binding("ClientsGridVisible"));
            clientsList.SetBinding(ListView.ItemsSourceProperty, new Binding("ClientInfoDataModels"));

            var headerGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(5, 0, 5, 5)
            };
            headerGrid.BackgroundColor = FindStaticResource<Color>("DefaultFrameBorderColor");
            headerGrid.ColumnSpacing = 5;
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });

            var synchronizeAllCheckbox = new CircleCheckbox { AutomationId = "Checkbox|SynchronizeAllCompany" };
            Grid.SetColumn(synchronizeAllCheckbox, 0);
            synchronizeAllCheckbox.CheckedTextColor = FindStaticResource<Color>("GreenColor");
            synchronizeAllCheckbox.SetBinding(CircleCheckbox.CommandProperty, new Binding("SynchronizeAllCommand"));
            synchronizeAllCheckbox.HorizontalOptions = LayoutOptions.Center;
            synchronizeAllCheckbox.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("SynchronizeAll"));
            synchronizeAllCheckbox.TextColor = FindStaticResource<Color>("SilverColor");
            headerGrid.Children.Add(synchronizeAllCheckbox);

            var companyLabel = new Label { FontAttributes = FontAttributes.Bold };
            Grid.SetColumn(companyLabel, 1);
            companyLabel.Text = Translate("ClientManager_Company");
            headerGrid.Children.Add(companyLabel);

            headerGrid.Children.Add(CreateHeaderLabel(2, "ClientManager_Assets"));
            headerGrid.Children.Add(CreateHeaderLabel(3, "ClientManager_Orders"));
            headerGrid.Children.Add(CreateHeaderLabel(4, "ClientManager_MyOrders"));
            headerGrid.Children.Add(CreateHeaderLabel(5, "ClientManager_FirstOrder"));
            headerGrid.Children.Add(CreateHeaderLabel(6, "ClientManager_LastOrder"));

            clientsList.Header = headerGrid;
            clientsList.ItemTemplate = new DataTemplate(new CompanyRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            contentGrid.Children.Add(clientsList);

            frame.Content = contentGrid;
            rootGrid.Children.Add(frame);

            Content = rootGrid;
        }

        private static Label CreateHeaderLabel(int column, string translationKey)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(label, column);
            label.Text = Translate(translationKey);
            return label;
        }

        /// <summary>
        /// Runs the translation extension with no service provider; a stringFormat such as "{0}..."
        /// wraps the translated text.
        /// </summary>
        private static string Translate(string key, string stringFormat = null)
        {
            var extension = new TranslateExtension();
            if (stringFormat != null)
            {
                extension.StringFormat = stringFormat;
            }
            extension.SetValue(TranslateExtension.TextProperty, key);
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }

        private static T FindStaticResource<T>(string key)
        {
            // Reads only the application-wide dictionary, not this page's Resources, so keys must
            // exist there.
            return (T)Application.Current.Resources[key];
        }
    }
}
