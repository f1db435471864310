/*
 * Extends the Xamarin.Forms Picker with a two-way SelectedValue kept in step with SelectedItem.
 * Choosing an item writes that item's SelectedValuePath property, or the item itself when no path
 * is set, into SelectedValue. Setting SelectedValue, SelectedValuePath or ItemsSource goes the
 * other way and selects the first item whose value equals SelectedValue. DisplayMemberPath is
 * turned into the ItemDisplayBinding.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// Picker that shows each item's DisplayMemberPath and exposes the selected item's
    /// SelectedValuePath as a two-way SelectedValue.
    /// </summary>
    public class BindablePicker : Picker
    {
        public static readonly BindableProperty DisplayMemberPathProperty =
            BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(BindablePicker),
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((Picker)bindable).ItemDisplayBinding = string.IsNullOrEmpty((string)newValue) ? null : new Binding((string)newValue));

        public static readonly BindableProperty SelectedValuePathProperty =
            BindableProperty.Create(nameof(SelectedValuePath), typeof(string), typeof(BindablePicker),
                propertyChanged: (bindable, oldValue, newValue) => ((BindablePicker)bindable).SelectItemByValue());

        public static readonly BindableProperty SelectedValueProperty =
            BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(BindablePicker), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((BindablePicker)bindable).SelectItemByValue());

        /// <summary>
        /// Raised after a new item is chosen, with that item (behaviours bind commands to it).
        /// </summary>
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public BindablePicker()
        {
            SelectedIndexChanged += (sender, args) =>
            {
                if (SelectedItem != null)
                {
                    // Writing SelectedValue runs SelectItemByValue, which finds this same item;
                    // because it already equals SelectedItem, nothing is set again and the
                    // handlers do not loop.
                    SelectedValue = ValueOf(SelectedItem);
                    ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(SelectedItem, SelectedIndex));
                }
            };
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == ItemsSourceProperty.PropertyName)
                {
                    SelectItemByValue();
                }
            };
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public string SelectedValuePath
        {
            get => (string)GetValue(SelectedValuePathProperty);
            set => SetValue(SelectedValuePathProperty, value);
        }

        public object SelectedValue
        {
            get => GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        private object ValueOf(object item)
        {
            if (string.IsNullOrEmpty(SelectedValuePath))
            {
                return item;
            }

            // The path must name one property read by reflection; a dotted path such as "A.B" or
            // an unknown name finds no property and yields null.
            return item.GetType().GetProperty(SelectedValuePath)?.GetValue(item);
        }

        private void SelectItemByValue()
        {
            // A null SelectedValue leaves the current selection as it is rather than clearing it.
            if (ItemsSource == null || SelectedValue == null)
            {
                return;
            }

            // Items with Id 1, 2 and 3, path "Id" and SelectedValue 2 select the second item;
            // object.Equals on boxed values means a long 2 would not match an int Id of 2.
            var item = ItemsSource.Cast<object>().FirstOrDefault(i => Equals(ValueOf(i), SelectedValue));
            // Skipping an unchanged item avoids raising SelectedIndexChanged and ItemSelected
            // again.
            if (item != null && !Equals(item, SelectedItem))
            {
                SelectedItem = item;
            }
        }
    }
}
