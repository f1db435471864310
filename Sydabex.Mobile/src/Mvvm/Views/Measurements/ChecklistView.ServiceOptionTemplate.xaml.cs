/*
 * Builds a template that shows each service option as a bold label with a "+ " prefix, coloured by
 * a resource looked up in the page's resources first and then the application's.
 */
using FFImageLoading.Forms;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.UserControl.ServiceOrderItemField;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChecklistView : ContentPage
    {
        private DataTemplate CreateServiceOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    AutomationId = "ServiceOption",
                    FontAttributes = FontAttributes.Bold
                };

                // The "." path binds the whole item, so an item "Cleaning" shows as "+ Cleaning".
                label.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "+ {0}"));
                // Runs for every label created. The cast fails if the resource is not a Color.
                label.TextColor = (Color)FindStaticResource("TextColor");

                return label;
            });
        }

        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The indexer throws if the key is also missing here.
            return Application.Current.Resources[key];
        }
    }
}
