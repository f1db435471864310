/*
 * Code-behind for an order items view that fills a bindable layout from a template and brightens
 * each comment's save button while its field has focus.
 */
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderItemsListView
    {
        public OrderItemsListView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates OrderTasksLayout.
            BindableLayout.SetItemTemplate(OrderTasksLayout, LoadDataTemplate());
        }

        /// <summary>
        /// Full opacity shows the save button as active while the comment is edited; losing focus
        /// dims it to 0.5.
        /// </summary>
        void TechnicianCommentFocused(object sender, FocusEventArgs e)
        {
            TechnicianCommentSavedButton.Opacity = 1;
        }

        void TechnicianCommentUnFocused(object sender, FocusEventArgs e)
        {
            TechnicianCommentSavedButton.Opacity = 0.5;
        }


        void PrivateCommentFocused(object sender, FocusEventArgs e)
        {
            PrivateCommentSavedButton.Opacity = 1;
        }

        void PrivateCommentUnFocused(object sender, FocusEventArgs e)
        {
            PrivateCommentSavedButton.Opacity = 0.5;
        }

        ~OrderItemsListView()
        {
        }
    }
}
