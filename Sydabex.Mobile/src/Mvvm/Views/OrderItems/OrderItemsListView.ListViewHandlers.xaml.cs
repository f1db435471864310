/*
 * Handles taps and selection changes on the order items list. A tap records the tapped item's id
 * on the page's OrderItemsViewModel, then opens an edit popup for that item with editing and
 * deletion allowed. A selection change resets the list's selected index to -1 whenever the index
 * is not already negative.
 */
using System;
using Sydabex.Mobile.Helpers.Enums;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Sync.Storage.Sqlite;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class OrderItemsListView : ContentPage
    {
        public OrderItemsListView()
        {
            InitializeComponent();
        }

        private void ListViewOrderItems_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (!(e.ItemData is OrderItemView model)) return;

            // Unlike the selection handler, which returns quietly, this throws when the page is
            // not bound to an OrderItemsViewModel.
            var context = BindingContext as OrderItemsViewModel ?? throw new InvalidOperationException("Cannot ViewContext");

            context.OrderItemId = model.ItemId;

            // The mode travels as an int, so ViewMode.Edition is cast.
            var editParams = new OrderItemViewParams()
            {
                ItemId = model.ItemId,
                ItemType = model.ItemType,
                CanDelete = true,
                CanEdit = true,
                Mode = (int) ViewMode.Edition
            };
            
            NavigationHelper.Current.PushPopupAsync<OrderItemEditViewModel>(editParams);
        }

        private void ListViewOrderItems_OnSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            if (!(sender is SfListView listView)) return;
            if (!(BindingContext is OrderItemsViewModel context)) return;

            // An index past the datasource's end is cleared first; with three rows, index 3
            // becomes -1.
            if (listView.SelectedIndex >= context.Datasource.Count)
            {
                listView.SelectedIndex = -1;
                return;
            }

            // A valid non-negative index is also cleared below, so both paths leave nothing
            // selected.
            if (listView.SelectedIndex < 0) return;

            listView.SelectedIndex = -1;
        }
    }
}
