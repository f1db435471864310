/*
 * Builds the reference-standard page in code: a three-row grid holds the order item info, a busy
 * indicator and a framed list of auxiliary tools with a header row and Delete, Add and Close
 * buttons. Bindings without a source resolve against the auto-wired view model. Helpers make
 * translated header labels and look up resources in the page first, then in the application.
 */
using Sydabex.Mobile.Converter.Boolean;
using Sydabex.Mobile.Converter.DateTime;
using Sydabex.Mobile.Converter.String;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
  public partial class ReferenceStandardView : ContentPage
  {
    /// <summary>
    /// Set to the page itself inside InitializeComponent.
    /// </summary>
    private ContentPage ReferenceStandardViewPage;

    public ReferenceStandardView()
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      if (StyleId == null)
      {
        StyleId = "ReferenceStandardViewPage";
      }
      ReferenceStandardViewPage = this;
      // The rows find the page by this name for their command source.
      var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
      Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
      nameScope.RegisterName("ReferenceStandardViewPage", this);

      Resources = new ResourceDictionary
      {
        { "InverseBoolean", new BooleanNotConverter() },
        { "DateTimesToColorConverter", new DateTimesToColorConverter() },
        { "DateTimeToShortTextConverter", new DateTimeToShortTextConverter() },
        { "StringEmptyConverter", new StringEmptyConverter() },
        { "BooleanStringNotNullConverter", new BooleanStringNotNullConverter() }
      };
      SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
      SetValue(IosPage.UseSafeAreaProperty, true);

      var contentView = new ContentView
      {
        ControlTemplate = FindResource<ControlTemplate>("MeasurementPageTemplate")
      };

      var layoutGrid = new Grid { Margin = new Thickness(0), Padding = new Thickness(0) };
      layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
      layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
      layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

      var orderItemInfoView = new OrderItemInfoView();
      Grid.SetRow(orderItemInfoView, 0);
      orderItemInfoView.SetBinding(BindableObject.BindingContextProperty, "OrderItemInfoViewModel");
      layoutGrid.Children.Add(orderItemInfoView);

      var activityLoader = new ActivityIndicator();
      Grid.SetRow(activityLoader, 1);
      activityLoader.AutomationId = "ActivityLoader";
      activityLoader.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
      activityLoader.SetBinding(IsVisibleProperty, "IsBusy");
      layoutGrid.Children.Add(activityLoader);

      var frame = new Frame();
      Grid.SetRow(frame, 2);
      frame.Margin = new Thickness(5, 0);
      frame.Padding = new Thickness(0);
      frame.Style = FindResource<Style>("DefaultFrameBorder");
      frame.VerticalOptions = LayoutOptions.Fill;

      var frameGrid = new Grid { Margin = new Thickness(0), Padding = new Thickness(0) };
      frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
      frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
      frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

      var titleGrid = new Grid();
      Grid.SetRow(titleGrid, 0);
      titleGrid.Margin = new Thickness(0);
      titleGrid.Padding = new Thickness(15);
      titleGrid.BackgroundColor = FindResource<Color>("DefaultPanelBackgroudColor");
      titleGrid.VerticalOptions = LayoutOptions.Center;

      var titleLabel = new Label
      {
        Margin = new Thickness(0),
        FontAttributes = FontAttributes.Bold,
        Text = Translate("Sydabex_Measurement_ToolsReferenceStandardsUsed"),
        TextColor = FindResource<Color>("DefaultPanelTextColor"),
        VerticalTextAlignment = TextAlignment.Center
      };
      titleGrid.Children.Add(titleLabel);
      frameGrid.Children.Add(titleGrid);

      var referenceStandardList = new ListView();
      Grid.SetRow(referenceStandardList, 1);
      referenceStandardList.Margin = new Thickness(5, 5);
      referenceStandardList.HasUnevenRows = true;
      referenceStandardList.SetBinding(IsEnabledProperty, new Binding("IsBusy", converter: FindResource<IValueConverter>("InverseBoolean")));
      referenceStandardList.SetBinding(ListView.ItemsSourceProperty, "DataModel.AuxiliaryTools");

      var headerGrid = new Grid
      {
        Margin = new Thickness(0),
        Padding = new Thickness(5, 0, 5, 5),
        ColumnSpacing = 5
      };
      headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });
      for (var column = 0; column < 6; column++)
      {
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
      }
      headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
      headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2) });

      var selectAllCheckbox = new CircleCheckbox();
      Grid.SetRow(selectAllCheckbox, 0);
      Grid.SetColumn(selectAllCheckbox, 0);
      selectAllCheckbox.CheckedTextColor = FindResource<Color>("GreenColor");
      selectAllCheckbox.SetBinding(CircleCheckbox.CommandProperty, new Binding("BindingContext.SelectAllReferenceStandardCommand", source: this));
      selectAllCheckbox.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("BindingContext.DataModel.SelectAllFlagChecked", source: this));
      selectAllCheckbox.TextColor = FindResource<Color>("SilverColor");
      headerGrid.Children.Add(selectAllCheckbox);

      headerGrid.Children.Add(CreateTwoLineHeader("Sydabex_ReferenceStandard_Name", "Sydabex_ReferenceStandard_Description", 1));
      headerGrid.Children.Add(CreateTwoLineHeader("Sydabex_ReferenceStandard_Manufacturer", "Sydabex_ReferenceStandard_ManufacturerPartNumber", 2));

      var assetTagGrid = new Grid();
      Grid.SetRow(assetTagGrid, 0);
      Grid.SetColumn(assetTagGrid, 3);
      assetTagGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
      assetTagGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
      assetTagGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
      assetTagGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

      var assetTagLabel = new Label { FontAttributes = FontAttributes.Bold, Text = Translate("Sydabex_Tool_AssetTag") };
      Grid.SetRow(assetTagLabel, 0);
      Grid.SetColumn(assetTagLabel, 0);
      assetTagGrid.Children.Add(assetTagLabel);

      var idLabel = new Label { FontAttributes = FontAttributes.Bold, Text = Translate("Sydabex_Common_Id", "/ {0}") };
      Grid.SetRow(idLabel, 0);
      Grid.SetColumn(idLabel, 1);
      assetTagGrid.Children.Add(idLabel);

      var serialNumberLabel = CreateHeaderLabel("Common_SerialNumber");
      Grid.SetRow(serialNumberLabel, 1);
      Grid.SetColumn(serialNumberLabel, 0);
      Grid.SetColumnSpan(serialNumberLabel, 2);
      assetTagGrid.Children.Add(serialNumberLabel);
      headerGrid.Children.Add(assetTagGrid);

      var assignedLabel = CreateHeaderLabel("Sydabex_ReferenceStandard_Assigned");
      Grid.SetRow(assignedLabel, 0);
      Grid.SetColumn(assignedLabel, 4);
      headerGrid.Children.Add(assignedLabel);

      headerGrid.Children.Add(CreateTwoLineHeader("Sydabex_ReferenceStandard_MeasurementQuantity", "Sydabex_Measurement_Labels_Reports_Certificates", 5));
      headerGrid.Children.Add(CreateTwoLineHeader("Sydabex_ReferenceStandard_LastServiceDate", "Sydabex_ReferenceStandard_ExpirationDate", 6));

      var headerLine = new BoxView();
      Grid.SetRow(headerLine, 1);
      Grid.SetColumn(headerLine, 0);
      Grid.SetColumnSpan(headerLine, 7);
      headerLine.BackgroundColor = FindResource<Color>("SilverLightColor");
      headerGrid.Children.Add(headerLine);

      referenceStandardList.Header = headerGrid;
      referenceStandardList.ItemTemplate = new DataTemplate(CreateReferenceStandardCell);
      frameGrid.Children.Add(referenceStandardList);

      var buttonGrid = new Grid();
      Grid.SetRow(buttonGrid, 2);
      buttonGrid.Padding = new Thickness(10);
      buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
      buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
      buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

      var deleteSelectedButton = new Button();
      Grid.SetColumn(deleteSelectedButton, 0);
      deleteSelectedButton.AutomationId = "DeleteSelectedReferenceStandard";
      deleteSelectedButton.SetBinding(Button.CommandProperty, "DeleteSelectedReferenceStandardCommand");
      deleteSelectedButton.HorizontalOptions = LayoutOptions.Start;
      deleteSelectedButton.SetBinding(IsEnabledProperty, "DataModel.AnySelectedFlagEnabled");
      deleteSelectedButton.Style = FindResource<Style>("DangerButton");
      deleteSelectedButton.Text = Translate("Common_DeleteSelected");
      buttonGrid.Children.Add(deleteSelectedButton);

      var addReferenceStandardButton = new Button();
      Grid.SetColumn(addReferenceStandardButton, 1);
      addReferenceStandardButton.AutomationId = "AddReferenceStandard";
      addReferenceStandardButton.SetBinding(Button.CommandProperty, "AddNewSensorCommand");
      addReferenceStandardButton.HorizontalOptions = LayoutOptions.Start;
      addReferenceStandardButton.IsEnabled = false;
      addReferenceStandardButton.Style = FindResource<Style>("NormalButton");
      addReferenceStandardButton.Text = Translate("Sydabex_Environment_AddReferenceStandard");
      buttonGrid.Children.Add(addReferenceStandardButton);

      var closeButton = new Button();
      Grid.SetColumn(closeButton, 2);
      closeButton.AutomationId = "Cancel";
      closeButton.SetBinding(Button.CommandProperty, "CancelCommand");
      closeButton.HorizontalOptions = LayoutOptions.End;
      closeButton.IsEnabled = true;
      closeButton.Style = FindResource<Style>("CancelButton");
      closeButton.Text = Translate("Common_Close");
      closeButton.WidthRequest = 150;
      buttonGrid.Children.Add(closeButton);

      frameGrid.Children.Add(buttonGrid);
      frame.Content = frameGrid;
      layoutGrid.Children.Add(frame);
      contentView.Content = layoutGrid;
      Content = contentView;
    }

    /// <summary>
    /// Stacks two translated labels in header row 0 at the given column.
    /// </summary>
    private static Grid CreateTwoLineHeader(string topTextKey, string bottomTextKey, int column)
    {
      var grid = new Grid();
      Grid.SetRow(grid, 0);
      Grid.SetColumn(grid, column);
      grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
      grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

      var topLabel = CreateHeaderLabel(topTextKey);
      Grid.SetRow(topLabel, 0);
      grid.Children.Add(topLabel);

      var bottomLabel = CreateHeaderLabel(bottomTextKey);
      Grid.SetRow(bottomLabel, 1);
      grid.Children.Add(bottomLabel);

      return grid;
    }

    private static Label CreateHeaderLabel(string textKey)
    {
      return new Label
      {
        FontAttributes = FontAttributes.Bold,
        LineBreakMode = LineBreakMode.WordWrap,
        Text = Translate(textKey)
      };
    }

    private static string Translate(string textKey, string stringFormat = null)
    {
      var extension = new TranslateExtension();
      // A null format leaves the extension's own StringFormat unchanged.
      if (stringFormat != null)
      {
        extension.StringFormat = stringFormat;
      }
      extension.SetValue(TranslateExtension.TextProperty, textKey);
      return (string)((IMarkupExtension)extension).ProvideValue(null);
    }

    private T FindResource<T>(string key)
    {
      // Page resources hold only the converters, so styles, colors and the control template come
      // from Application.Current, whose indexer throws KeyNotFoundException for a missing key.
      if (Resources != null && Resources.TryGetValue(key, out var value))
      {
        return (T)value;
      }
      return (T)Application.Current.Resources[key];
    }
  }
}
