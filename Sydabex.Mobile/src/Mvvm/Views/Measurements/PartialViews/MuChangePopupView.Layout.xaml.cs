/*
 * Builds, entirely in code, a popup for changing a measurement uncertainty: a budget picker with a
 * warning and the mean value, a scrollable parameter list, an uncertainty entry with CMC details,
 * and OK and Cancel buttons bound to view model commands. The view model is auto-wired, and IsBusy
 * both disables the layout and runs the footer spinner.
 */
using Sydabex.Mobile.Converter;
using Sydabex.Mobile.Converter.Boolean;
using Sydabex.Mobile.Converter.Events;
using Sydabex.Mobile.Converter.Measurement;
using Sydabex.Mobile.Converter.String;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.Numeric;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormattedString = Sydabex.Mobile.UserControl.FormattedString;
using Span = Sydabex.Mobile.UserControl.Span;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MuChangePopupView : PopupPage
    {
        public MuChangePopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Converters are placed in Resources first, because the bindings below use these instances
        /// and FindResource checks this dictionary before the application's.
        /// </summary>
        private void InitializeComponent()
        {
            var inverseBoolean = new BooleanNotConverter();
            var nullToBooleanConverter = new NullToBooleanConverter();
            var stringCaseConverter = new StringCaseConverter();
            var countToBooleanConverter = new CountToBooleanConverter();
            var applyDecimalPlacesToCmcConverter = new ApplyDecimalPlacesToCmcConverter();
            var selectedItemConverter = new SelectedItemEventArgsToSelectedItemConverter();
            var stringOrDashConverter = new StringOrDashConverter();

            Resources = new ResourceDictionary
            {
                { "InverseBoolean", inverseBoolean },
                { "NullToBooleanConverter", nullToBooleanConverter },
                { "StringCaseConverter", stringCaseConverter },
                { "CountToBooleanConverter", countToBooleanConverter },
                { "ApplyDecimalPlacesToCmcConverter", applyDecimalPlacesToCmcConverter },
                { "SelectedItemEventArgsToSelectedItemConverter", selectedItemConverter },
                { "StringOrDashConverter", stringOrDashConverter }
            };

            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            IsAnimationEnabled = true;
            Animation = new ScaleAnimation
            {
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8
            };

            var silverColor = FindResource<Color>("SilverColor");
            var panelTextColor = FindResource<Color>("DefaultPanelTextColor");

            var frame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                Style = FindResource<Style>("DefaultFrameBorder"),
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 700
            };

            var rootGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                IsClippedToBounds = true
            };
            rootGrid.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy", converter: inverseBoolean));
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Header
            var header = new ContentView
            {
                Margin = new Thickness(0),
                Padding = new Thickness(15),
                BackgroundColor = FindResource<Color>("DefaultPanelBackgroudColor")
            };
            Grid.SetRow(header, 0);
            header.Content = new Label
            {
                Margin = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                Text = Translate("Sydabex_Measurement_MeasurementUncertainty", stringCaseConverter),
                TextColor = panelTextColor
            };
            rootGrid.Children.Add(header);

            // Body
            var bodyGrid = new Grid { Padding = new Thickness(10) };
            Grid.SetRow(bodyGrid, 1);
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var budgetGrid = new Grid { RowSpacing = 0 };
            Grid.SetRow(budgetGrid, 0);
            for (var i = 0; i < 5; i++)
            {
                budgetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var warningLabel = new Label();
            Grid.SetRow(warningLabel, 0);
            warningLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.WarningMessage.Length", converter: countToBooleanConverter, converterParameter: "1"));
            warningLabel.SetBinding(Label.TextProperty, new Binding("Model.WarningMessage"));
            warningLabel.TextColor = FindResource<Color>("RedColor");
            budgetGrid.Children.Add(warningLabel);

            var budgetTitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                Text = Translate("Sydabex_Measurement_UncertaintyBudget", stringCaseConverter),
                TextColor = panelTextColor,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(budgetTitleLabel, 1);
            budgetGrid.Children.Add(budgetTitleLabel);

            var uncertaintiesPicker = new BindablePicker
            {
                AutomationId = "MUChangePopup|UncertaintiesDropdownList",
                DisplayMemberPath = "Name"
            };
            Grid.SetRow(uncertaintiesPicker, 2);
            uncertaintiesPicker.SetBinding(BindablePicker.ItemsSourceProperty, new Binding("Model.Uncertainties"));
            uncertaintiesPicker.SetBinding(BindablePicker.SelectedValueProperty, new Binding("Model.SelectedUncertaintyBudgetId"));
            uncertaintiesPicker.SelectedValuePath = "Id";
            var budgetChangedBehavior = new EventToCommandBehavior();
            budgetChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.UncertaintyBudgetIdChangedCommand", source: this));
            budgetChangedBehavior.Converter = selectedItemConverter;
            budgetChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemSelected");
            uncertaintiesPicker.Behaviors.Add(budgetChangedBehavior);
            budgetGrid.Children.Add(uncertaintiesPicker);

            var budgetDescriptionLabel = new Label();
            Grid.SetRow(budgetDescriptionLabel, 3);
            budgetDescriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.UncertaintyBudgetDescription.Length", converter: countToBooleanConverter, converterParameter: "1"));
            budgetDescriptionLabel.SetBinding(Label.TextProperty, new Binding("Model.UncertaintyBudgetDescription"));
            budgetDescriptionLabel.TextColor = silverColor;
            budgetGrid.Children.Add(budgetDescriptionLabel);

            var meanLabel = new CompositeLabel { HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(meanLabel, 4);
            meanLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.IsMeasuredMeanValueAvailable"));
            meanLabel.LineBreakMode = LineBreakMode.NoWrap;
            var meanText = new FormattedString();
            var meanCaption = new Span { ForegroundColor = silverColor };
            meanCaption.Text = Translate("Sydabex_Measurement_MeasurementMeanValue", stringFormat: "{0}:");
            meanText.BindableSpans.Add(meanCaption);
            var meanValue = new Span();
            meanValue.SetValue(Span.FontAttributesProperty, FontAttributes.Bold);
            meanValue.ForegroundColor = silverColor;
            meanValue.SetBinding(Span.TextProperty, new Binding("Model.Mean", stringFormat: " {0}"));
            meanText.BindableSpans.Add(meanValue);
            var meanUnit = new Span();
            meanUnit.SetValue(Span.FontAttributesProperty, FontAttributes.Bold);
            meanUnit.ForegroundColor = silverColor;
            meanUnit.SetBinding(Span.TextProperty, new Binding("Model.UnitOfMeasure", stringFormat: " {0}"));
            meanText.BindableSpans.Add(meanUnit);
            meanLabel.SetValue(Label.FormattedTextProperty, meanText);
            budgetGrid.Children.Add(meanLabel);

            bodyGrid.Children.Add(budgetGrid);

            var parametersScrollView = new ScrollView
            {
                Margin = new Thickness(0),
                Padding = new Thickness(10, 0)
            };
            Grid.SetRow(parametersScrollView, 1);
            var parametersStack = new ItemsStack();
            parametersStack.SetBinding(ItemsStack.ItemsSourceProperty, new Binding("Model.Parameters"));
            parametersStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(CreateCalculatorParameterView));
            parametersScrollView.Content = parametersStack;
            bodyGrid.Children.Add(parametersScrollView);

            var uncertaintyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 250
            };
            Grid.SetRow(uncertaintyGrid, 2);
            for (var i = 0; i < 4; i++)
            {
                uncertaintyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var uncertaintyTitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                Text = Translate("Sydabex_Measurement_MeasurementUncertainty", stringCaseConverter),
                TextColor = panelTextColor,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(uncertaintyTitleLabel, 0);
            uncertaintyGrid.Children.Add(uncertaintyTitleLabel);

            var uncertaintyEntry = new DecimalNumberEntry { AutomationId = "MUChangePopup|MeasurementUncertaintyEntry" };
            Grid.SetRow(uncertaintyEntry, 1);
            uncertaintyEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("Model.IsMeasurementUncertaintyEditable"));
            uncertaintyEntry.Keyboard = Keyboard.Numeric;
            uncertaintyEntry.SetBinding(Entry.TextProperty, new Binding("Model.DisplayUncertainty"));
            var completedBehavior = new EventToCommandBehavior();
            completedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("MuUpdateCommand"));
            completedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Completed");
            uncertaintyEntry.Behaviors.Add(completedBehavior);
            uncertaintyGrid.Children.Add(uncertaintyEntry);

            var cmcLabel = new CompositeLabel { HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(cmcLabel, 2);
            cmcLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.IsDisplayCmc"));
            cmcLabel.LineBreakMode = LineBreakMode.NoWrap;
            var cmcText = new FormattedString();
            var cmcCaption = new Span { ForegroundColor = silverColor };
            cmcCaption.Text = Translate("Sydabex_Measurement_CMC", stringFormat: "{0}:");
            cmcText.BindableSpans.Add(cmcCaption);
            var cmcValue = new Span();
            cmcValue.SetValue(Span.FontAttributesProperty, FontAttributes.Bold);
            cmcValue.ForegroundColor = silverColor;
            cmcValue.SetBinding(Span.TextProperty, new Binding("Model.DisplayCmc"));
            cmcText.BindableSpans.Add(cmcValue);
            cmcLabel.SetValue(Label.FormattedTextProperty, cmcText);
            uncertaintyGrid.Children.Add(cmcLabel);

            var cmcCommentsLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(cmcCommentsLabel, 3);
            cmcCommentsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.CMCComments.Length", converter: countToBooleanConverter, converterParameter: "1"));
            cmcCommentsLabel.SetBinding(Label.TextProperty, new Binding("Model.CMCComments"));
            cmcCommentsLabel.TextColor = silverColor;
            uncertaintyGrid.Children.Add(cmcCommentsLabel);

            bodyGrid.Children.Add(uncertaintyGrid);
            rootGrid.Children.Add(bodyGrid);

            // Footer
            var footerGrid = new Grid { Padding = new Thickness(5) };
            Grid.SetRow(footerGrid, 2);
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var activityIndicator = new ActivityIndicator { AutomationId = "ActivityLoader" };
            Grid.SetColumn(activityIndicator, 0);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            footerGrid.Children.Add(activityIndicator);

            var okButton = new Button { AutomationId = "MUChangePopup|MeasurementUncertaintyUpdateButton" };
            Grid.SetColumn(okButton, 1);
            okButton.SetBinding(Button.CommandProperty, new Binding("MuUpdateCommand"));
            okButton.Style = FindResource<Style>("NormalButton");
            okButton.Text = Translate("Common_Ok");
            okButton.WidthRequest = 75;
            footerGrid.Children.Add(okButton);

            var cancelButton = new Button { AutomationId = "MUChangePopup|MeasurementUncertaintyCancelButton" };
            Grid.SetColumn(cancelButton, 2);
            cancelButton.SetBinding(Button.CommandProperty, new Binding("MuUpdateCancelCommand"));
            cancelButton.Style = FindResource<Style>("CancelButton");
            cancelButton.Text = Translate("Common_Cancel");
            footerGrid.Children.Add(cancelButton);

            rootGrid.Children.Add(footerGrid);

            frame.Content = rootGrid;
            Content = frame;
        }

        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            Application.Current.Resources.TryGetValue(key, out var applicationValue);
            return (T)applicationValue;
        }

        private static string Translate(string key, IValueConverter converter = null, string stringFormat = null)
        {
            var extension = new TranslateExtension
            {
                Converter = converter,
                StringFormat = stringFormat
            };
            extension.SetValue(TranslateExtension.TextProperty, key);
            // The result is cast to a plain string rather than a binding, so each translated text
            // is resolved once, here.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
