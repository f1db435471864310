/*
 * Builds a list cell showing a horizontally scrolling row of measurement points, bound to
 * properties of the cell's binding context, and resolves the converters it needs through
 * GetStaticResource. That lookup searches this view, then its ancestors, then application
 * resources, so the result depends on the parents the view has when the cell is created.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.UserControl;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFormView : ContentView
    {
        private ViewCell CreateMeasurementPointsCell()
        {
            var cell = new ViewCell();

            var scrollView = new ScrollView
            {
                Padding = new Thickness(5),
                HorizontalScrollBarVisibility = ScrollBarVisibility.Default,
                Orientation = ScrollOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };
            // The automation id follows the measurement name: a name of "A" gives
            // "HorizontalScroll|A".
            scrollView.SetBinding(AutomationBinding.AutomationIdProperty,
                new Binding("MeasurementName", stringFormat: "HorizontalScroll|{0}"));
            // The row is hidden while IsBusy is true, because InverseBoolean flips the value.
            scrollView.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsBusy", converter: (IValueConverter)GetStaticResource("InverseBoolean")));

            var measurementPointsStack = new ItemsStack
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            measurementPointsStack.SetBinding(ItemsStack.ItemsSourceProperty, new Binding("MeasurementPoints"));

            // Whether the points can be edited depends on two inputs: the batch's commenced flag
            // and the work status converted to a bool. BoolsToEnableConverter decides how the two
            // are combined.
            var enabledBinding = new MultiBinding
            {
                Converter = (IMultiValueConverter)GetStaticResource("BoolsToEnableConverter")
            };
            enabledBinding.Bindings.Add(new Binding("MeasurementBatchModel.IsCommenced"));
            // The source is MeasurementForm, so this path reads the form's BindingContext rather
            // than the cell's own context.
            enabledBinding.Bindings.Add(new Binding("BindingContext.ServiceOrderItemStatus",
                converter: (IValueConverter)GetStaticResource("ServiceOrderItemWorkStatusToBoolConverter"),
                source: MeasurementForm));
            measurementPointsStack.SetBinding(VisualElement.IsEnabledProperty, enabledBinding);

            // The factory overload of DataTemplate calls CreateMeasurementPointTemplate once for
            // each item to build its own view.
            measurementPointsStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(CreateMeasurementPointTemplate));

            scrollView.Content = measurementPointsStack;
            cell.View = scrollView;
            return cell;
        }

        /// <summary>
        /// The nearest VisualElement that holds the key wins over any ancestor or the application.
        /// If no level has the key, a KeyNotFoundException is thrown instead of returning null.
        /// </summary>
        private object GetStaticResource(string key)
        {
            Element element = this;
            while (element != null)
            {
                if (element is VisualElement visualElement
                    && visualElement.Resources != null
                    && visualElement.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                // For a view that is not yet attached, Parent is null, so only application
                // resources are checked.
                element = element.Parent;
            }

            if (Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(key, out var applicationValue))
            {
                return applicationValue;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
