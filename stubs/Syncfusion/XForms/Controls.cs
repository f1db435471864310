// Stand-in for Syncfusion's Xamarin.Forms controls that the code names: SfButton is a Forms
// button, SfTabView a content view, SfListView a Forms list view whose SelectedIndex selects the
// item at that index.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
    }
}

namespace Syncfusion.XForms.TabView
{
    public class SfTabView : ContentView
    {
    }
}

namespace Syncfusion.ListView.XForms
{
    public class SfListView : Xamarin.Forms.ListView
    {
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfListView), -1, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).SelectItemAt((int)newValue));

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        private void SelectItemAt(int index)
        {
            SelectedItem = ItemsSource is IList items && index >= 0 && index < items.Count ? items[index] : null;
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData)
        {
            ItemData = itemData;
        }

        public object ItemData { get; }
    }
}

namespace Syncfusion.ListView.XForms.Control.Helpers
{
    public class ItemSelectionChangedEventArgs : EventArgs
    {
    }
}
