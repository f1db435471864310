/*
 * A Xamarin.Forms page that gives two bindable layouts their item templates, and brightens or dims
 * each comment's save button as its editor gains or loses focus.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class ChecklistView : ContentPage
    {
        ~ChecklistView()
        {
        }

        public ChecklistView()
        {
            // This must run first, since it creates the named elements used below.
            InitializeComponent();
            // LoadDataTemplate runs each time an item view is created.
            BindableLayout.SetItemTemplate(Checklist, new DataTemplate(LoadDataTemplate));
            BindableLayout.SetItemTemplate(ServiceOptions, CreateServiceOptionTemplate());
        }

        private void ServiceCommentFocused(object sender, FocusEventArgs e)
        {
            // Full opacity while focused; unfocusing returns it to 0.5.
            ServiceCommentsSavedButton.Opacity = 1;
        }

        private void ServiceCommentUnFocused(object sender, FocusEventArgs e)
        {
            ServiceCommentsSavedButton.Opacity = 0.5;
        }

        private void PrivateCommentFocused(object sender, FocusEventArgs e)
        {
            PrivateCommentsSavedButton.Opacity = 1;
        }

        private void PrivateCommentUnFocused(object sender, FocusEventArgs e)
        {
            PrivateCommentsSavedButton.Opacity = 0.5;
        }
    }
}
