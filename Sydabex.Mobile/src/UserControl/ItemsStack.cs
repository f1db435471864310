/*
 * Rebuilds its children from ItemsSource and ItemTemplate whenever either one changes. For
 * collections that raise CollectionChanged it also rebuilds on every change, moving its
 * subscription from the old collection to the new one. Each rebuild clears all children and
 * creates a fresh view per item, so state held in earlier views is lost. Every tap recognizer
 * binds to this stack's Command, so replacing Command also updates views already built.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// A StackLayout that shows one ItemTemplate view per item of ItemsSource; tapping a view runs
    /// Command with its item.
    /// </summary>
    public class ItemsStack : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsStack),
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsStack),
                propertyChanged: (bindable, oldValue, newValue) => ((ItemsStack)bindable).Populate());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ItemsStack));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var stack = (ItemsStack)bindable;
            // Unsubscribing stops a replaced collection from still triggering rebuilds of this
            // stack.
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= stack.OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += stack.OnCollectionChanged;
            }
            stack.Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change, even a single Add, rebuilds the whole list, so the cost grows with the
            // item count.
            Populate();
        }

        private void Populate()
        {
            // Clearing before the null check means setting ItemsSource or ItemTemplate to null
            // empties the stack.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                // A DataTemplateSelector is asked per item, so items in one list can use different
                // templates.
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                // ViewCell templates, as written for ListView, are accepted by taking their View;
                // other cell types yield no view and their item is skipped.
                var view = content as View ?? (content as ViewCell)?.View;
                if (view == null)
                {
                    continue;
                }

                // Set explicitly, so each view binds to its own item instead of inheriting the
                // stack's context.
                view.BindingContext = item;
                var tap = new TapGestureRecognizer { CommandParameter = item };
                // CommandParameter is fixed to the item, while the command itself follows this
                // stack's Command through the binding.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
                view.GestureRecognizers.Add(tap);
                Children.Add(view);
            }
        }
    }
}
