/*
 * Builds the page's view tree in code: order-item info, a busy indicator and a framed panel for
 * reading environment conditions, listing condition factors and overriding, updating or
 * cancelling, all bound to the auto-wired view model.
 */
using Sydabex.Mobile.Converter.Boolean;
using Sydabex.Mobile.Converter.Measurement;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Conditions
{
    public partial class ConditionView : ContentPage
    {
        public ConditionView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("ConditionViewPage", this);
            if (StyleId == null)
            {
                StyleId = "ConditionViewPage";
            }
            ConditionViewPage = this;

            var resources = new ResourceDictionary();
            resources.Add("InverseBoolean", new BooleanNotConverter());
            resources.Add("EnvironmentFactorsToText", new EnvironmentFactorsToTextConverter());
            resources.Add("ConditionFactorLastModifiedOnUtcToText", new ConditionFactorLastModifiedOnUtcToTextConverter());
            resources.Add("ConditionFactorLastModifiedOnUtcToColor", new ConditionFactorLastModifiedOnUtcToColorConverter());
            resources.Add("ConditionFactorRangeToText", new ConditionFactorRangeToTextConverter());
            // The factor value entries' own colour, which their error and valid triggers replace.
            resources.Add("ConditionFactorEntry", new Style(typeof(Entry)) { Setters = { new Setter { Property = Entry.TextColorProperty, Value = Application.Current.Resources["TextColor"] } } });
            Resources = resources;

            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);

            var templatedContent = new ContentView
            {
                ControlTemplate = GetResource<ControlTemplate>("MeasurementPageTemplate")
            };

            var rootGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            var orderItemInfoView = new OrderItemInfoView();
            Grid.SetRow(orderItemInfoView, 0);
            orderItemInfoView.SetBinding(BindingContextProperty, new Binding("OrderItemInfoViewModel"));
            rootGrid.Children.Add(orderItemInfoView);

            var activityLoader = new ActivityIndicator { AutomationId = "ActivityLoader" };
            Grid.SetRow(activityLoader, 1);
            activityLoader.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            activityLoader.SetBinding(IsVisibleProperty, new Binding("IsBusy"));
            rootGrid.Children.Add(activityLoader);

            var frame = new Frame
            {
                Margin = new Thickness(5, 0),
                Padding = new Thickness(0),
                Style = GetResource<Style>("DefaultFrameBorder"),
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(frame, 2);

            var frameGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var headerGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(15),
                BackgroundColor = GetResource<Color>("DefaultPanelBackgroudColor"),
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(headerGrid, 0);

            var titleLabel = new Label
            {
                Margin = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                TextColor = GetResource<Color>("DefaultPanelTextColor")
            };
            Grid.SetColumn(titleLabel, 0);
            titleLabel.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("DataModel.Sandbox"),
                Value = "True",
                Setters =
                {
                    new Setter { Property = Label.TextProperty, Value = Translate("Sydabex_Environment_EnvironmentConditions") }
                }
            });
            titleLabel.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("DataModel.IsSandbox"),
                Value = "False",
                Setters =
                {
                    new Setter { Property = Label.TextProperty, Value = Translate("Sydabex_Environment_MeasurementConditions") }
                }
            });
            headerGrid.Children.Add(titleLabel);

            var readFromLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Text = (string)Translate("Sydabex_Environment_ReadFrom"),
                TextColor = GetResource<Color>("DefaultPanelTextColor"),
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(readFromLabel, 2);
            headerGrid.Children.Add(readFromLabel);

            var roomPicker = new BindablePicker
            {
                AutomationId = "RoomDropdownPicker",
                DisplayMemberPath = "Text"
            };
            Grid.SetColumn(roomPicker, 3);
            roomPicker.SetBinding(BindablePicker.ItemsSourceProperty, new Binding("DataModel.Environments"));
            roomPicker.SetBinding(BindablePicker.SelectedValueProperty, new Binding("DataModel.EnvironmentId"));
            roomPicker.SelectedValuePath = "Value";
            headerGrid.Children.Add(roomPicker);

            var readButton = new Button
            {
                Style = GetResource<Style>("CancelButton"),
                Text = (string)Translate("Sydabex_Environment_Read"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(readButton, 4);
            readButton.SetBinding(Button.CommandProperty, new Binding("ReadEnvironmentCommand"));
            headerGrid.Children.Add(readButton);

            frameGrid.Children.Add(headerGrid);

            var bodyGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(10),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(bodyGrid, 1);

            var sandboxLabel = new Label
            {
                Margin = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                Text = (string)Translate("Sydabex_Environment_SandboxDescriptiveMessage"),
                TextColor = GetResource<Color>("GreenColor")
            };
            Grid.SetRow(sandboxLabel, 0);
            sandboxLabel.SetBinding(IsVisibleProperty, new Binding("DataModel.Sandbox"));
            bodyGrid.Children.Add(sandboxLabel);

            var descriptiveLabel = new Label
            {
                Margin = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                TextColor = GetResource<Color>("TextColor")
            };
            Grid.SetRow(descriptiveLabel, 0);
            descriptiveLabel.SetBinding(IsVisibleProperty, new Binding("IsVisibleDescriptiveMessage"));
            descriptiveLabel.SetBinding(Label.TextProperty, new Binding("DescriptiveMessage"));
            bodyGrid.Children.Add(descriptiveLabel);

            var factorsScroll = new ScrollView { Padding = new Thickness(10) };
            Grid.SetRow(factorsScroll, 1);
            var factorsStack = new ItemsStack();
            factorsStack.SetBinding(ItemsStack.ItemsSourceProperty, new Binding("DataModel.ConditionFactors"));
            factorsStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(LoadDataTemplate));
            factorsScroll.Content = factorsStack;
            bodyGrid.Children.Add(factorsScroll);

            var buttonsGrid = new Grid
            {
                ColumnSpacing = 5,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(buttonsGrid, 2);

            var overrideButton = new Button
            {
                Margin = new Thickness(0, 0, 20, 0),
                AutomationId = "Override",
                HorizontalOptions = LayoutOptions.Start,
                Style = GetResource<Style>("DangerButton"),
                Text = (string)Translate("Common_Override")
            };
            Grid.SetColumn(overrideButton, 0);
            overrideButton.SetBinding(Button.CommandProperty, new Binding("OverrideConditionsCommand"));
            overrideButton.SetBinding(IsEnabledProperty, new Binding("DataModel.AnyOverrideFlagEnabled"));
            overrideButton.SetBinding(IsVisibleProperty, new Binding("DataModel.Sandbox"));
            buttonsGrid.Children.Add(overrideButton);

            var okButton = new Button
            {
                AutomationId = "Ok",
                HorizontalOptions = LayoutOptions.Start,
                Style = GetResource<Style>("SuccessButton"),
                Text = (string)Translate("Common_Update")
            };
            Grid.SetColumn(okButton, 1);
            okButton.SetBinding(Button.CommandProperty, new Binding("UpdateMeasurementConditionCommand"));
            buttonsGrid.Children.Add(okButton);

            var cancelButton = new Button
            {
                AutomationId = "Cancel",
                HorizontalOptions = LayoutOptions.Start,
                Style = GetResource<Style>("NormalButton"),
                Text = (string)Translate("Common_Cancel")
            };
            Grid.SetColumn(cancelButton, 2);
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
            buttonsGrid.Children.Add(cancelButton);

            bodyGrid.Children.Add(buttonsGrid);
            frameGrid.Children.Add(bodyGrid);
            frame.Content = frameGrid;
            rootGrid.Children.Add(frame);
            templatedContent.Content = rootGrid;
            Content = templatedContent;
        }

        private static T GetResource<T>(string key)
        {
            // Reads application-wide resources, so a missing key or mismatched type throws here.
            return (T)Application.Current.Resources[key];
        }

        private static object Translate(string key)
        {
            var extension = new TranslateExtension();
            extension.SetValue(TranslateExtension.TextProperty, key);
            // Passes a null service provider; callers cast the result to string where a property
            // needs text.
            return ((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
