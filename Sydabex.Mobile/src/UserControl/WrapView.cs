/*
 * Turns each item of a bindable collection into a view from a data template and arranges those
 * views in wrapping lines: rows when Orientation is Horizontal, columns when it is Vertical.
 * Changes to the source, the template or the selector, and collection-change events of the source,
 * rebuild every child through Populate. Changes to Orientation or Spacing only invalidate the
 * layout. OnMeasure picks the measure that matches the orientation, and LayoutChildren places the
 * visible children by the same wrapping rule, each at its requested size. Hidden children are
 * skipped in both passes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// Lays out one view per item of ItemsSource in rows (Horizontal) or columns (Vertical),
    /// wrapping when the next view does not fit.
    /// </summary>
    public class WrapView : Layout<View>
    {
        /// <summary>
        /// Defaults to Vertical, so unless it is set, items fill columns from top to bottom and
        /// wrap to the right.
        /// </summary>
        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(WrapView), StackOrientation.Vertical,
                propertyChanged: (bindable, oldValue, newValue) => ((WrapView)bindable).InvalidateLayout());

        /// <summary>
        /// Gap between neighbouring items and between lines; the default is 6.
        /// </summary>
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(WrapView), 6d,
                propertyChanged: (bindable, oldValue, newValue) => ((WrapView)bindable).InvalidateLayout());

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(WrapView),
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(WrapView),
                propertyChanged: (bindable, oldValue, newValue) => ((WrapView)bindable).Populate());

        public static readonly BindableProperty TemplateSelectorProperty =
            BindableProperty.Create(nameof(TemplateSelector), typeof(TemplateSelector), typeof(WrapView),
                propertyChanged: (bindable, oldValue, newValue) => ((WrapView)bindable).Populate());

        public static readonly BindableProperty ItemSelectedCommandProperty =
            BindableProperty.Create(nameof(ItemSelectedCommand), typeof(ICommand), typeof(WrapView));

        public StackOrientation Orientation
        {
            get => (StackOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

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

        public TemplateSelector TemplateSelector
        {
            get => (TemplateSelector)GetValue(TemplateSelectorProperty);
            set => SetValue(TemplateSelectorProperty, value);
        }

        public ICommand ItemSelectedCommand
        {
            get => (ICommand)GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var wrapView = (WrapView)bindable;
            // Unhooks the old collection before hooking the new one, so only the current source
            // can rebuild the children and a replaced collection does not stay subscribed.
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= wrapView.OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += wrapView.OnCollectionChanged;
            }
            wrapView.Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any kind of change, from a single add to a reset, rebuilds all children from
            // scratch.
            Populate();
        }

        private void Populate()
        {
            // Cleared first, so a null source or a missing template leaves the view empty rather
            // than showing stale items.
            Children.Clear();
            if (ItemsSource == null || (ItemTemplate == null && TemplateSelector == null))
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                Children.Add(CreateViewFor(item));
            }
        }

        /// <summary>
        /// Builds the view of one item from ItemTemplate, bound to the item.
        /// </summary>
        protected virtual View CreateViewFor(object item)
        {
            var content = ItemTemplate.CreateContent();
            // Template content may be a View or a ViewCell, in which case the cell's View is
            // taken; content of any other type makes the cast throw.
            var view = content as View ?? ((ViewCell)content).View;
            view.BindingContext = item;
            return view;
        }

        /// <summary>
        /// Adds the gesture to the view and to every view inside it, so a tap anywhere on the item
        /// is caught.
        /// </summary>
        protected void AddGesture(View view, TapGestureRecognizer gesture)
        {
            // The same recognizer instance is added at each level. Recursion descends only into
            // Layout<View> children and ContentView content.
            view.GestureRecognizers.Add(gesture);
            if (view is Layout<View> layout)
            {
                foreach (var child in layout.Children)
                {
                    AddGesture(child, gesture);
                }
            }
            else if (view is ContentView contentView && contentView.Content != null)
            {
                AddGesture(contentView.Content, gesture);
            }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return Orientation == StackOrientation.Vertical
                ? DoVerticalMeasure(widthConstraint, heightConstraint)
                : DoHorizontalMeasure(widthConstraint, heightConstraint);
        }

        protected virtual SizeRequest DoVerticalMeasure(double widthConstraint, double heightConstraint)
        {
            var columns = 1;
            double columnHeight = 0, maxHeight = 0, maxWidth = 0, minWidth = 0, minHeight = 0;

            // Each column stacks children until the next one, plus Spacing, would exceed
            // heightConstraint. A column that is still empty always takes the child, so a child
            // taller than the constraint ends up in a column of its own.
            foreach (var child in Children.Where(c => c.IsVisible))
            {
                var size = child.Measure(widthConstraint, heightConstraint);
                maxWidth = Math.Max(maxWidth, size.Request.Width);
                minWidth = Math.Max(minWidth, size.Minimum.Width);
                minHeight = Math.Max(minHeight, size.Minimum.Height);

                var next = columnHeight + size.Request.Height + Spacing;
                if (columnHeight > 0 && next > heightConstraint)
                {
                    columns += 1;
                    maxHeight = Math.Max(maxHeight, columnHeight);
                    columnHeight = size.Request.Height + Spacing;
                }
                else
                {
                    columnHeight = next;
                }
            }

            maxHeight = Math.Max(maxHeight, columnHeight);
            // Every column is counted as wide as the widest child. Example: with heightConstraint
            // 100, Spacing 6 and three children 30 wide and 40 high, the running heights are 46,
            // then 92, then 138 > 100, which starts a second column. The request is then 66 wide
            // ((30+6)*2-6) and 92 high, trailing spacing included.
            var width = (maxWidth + Spacing) * columns - Spacing;
            return new SizeRequest(new Size(Math.Max(width, 0), maxHeight), new Size(minWidth, minHeight));
        }

        protected virtual SizeRequest DoHorizontalMeasure(double widthConstraint, double heightConstraint)
        {
            var rows = 1;
            double rowWidth = 0, maxRowWidth = 0, maxHeight = 0, minWidth = 0, minHeight = 0;

            // Mirrors the vertical measure: rows fill up to widthConstraint, each row is counted
            // as tall as the tallest child, and the widest row, trailing Spacing included, sets
            // the width.
            foreach (var child in Children.Where(c => c.IsVisible))
            {
                var size = child.Measure(widthConstraint, heightConstraint);
                maxHeight = Math.Max(maxHeight, size.Request.Height);
                minWidth = Math.Max(minWidth, size.Minimum.Width);
                minHeight = Math.Max(minHeight, size.Minimum.Height);

                var next = rowWidth + size.Request.Width + Spacing;
                if (rowWidth > 0 && next > widthConstraint)
                {
                    rows += 1;
                    maxRowWidth = Math.Max(maxRowWidth, rowWidth);
                    rowWidth = size.Request.Width + Spacing;
                }
                else
                {
                    rowWidth = next;
                }
            }

            maxRowWidth = Math.Max(maxRowWidth, rowWidth);
            // Example: Spacing 6 and two rows whose tallest child is 20 give a height of
            // (20+6)*2-6 = 46.
            var height = (maxHeight + Spacing) * rows - Spacing;
            return new SizeRequest(new Size(maxRowWidth, Math.Max(height, 0)), new Size(minWidth, minHeight));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            double left = x, top = y, lineSize = 0;

            foreach (var child in Children.Where(c => c.IsVisible))
            {
                // Each child is measured again against the final size and given a region of
                // exactly its requested size.
                var size = child.Measure(width, height).Request;
                if (Orientation == StackOrientation.Horizontal)
                {
                    // Wraps only when the row already holds a child and this one would cross the
                    // right edge; trailing Spacing is not counted here. Example: with width 100
                    // and Spacing 6, children 40 wide are placed at 0 and 46, and the third (92+40
                    // > 100) starts a new row.
                    if (left > x && left + size.Width > x + width)
                    {
                        left = x;
                        top += lineSize + Spacing;
                        lineSize = 0;
                    }
                    LayoutChildIntoBoundingRegion(child, new Rectangle(left, top, size.Width, size.Height));
                    left += size.Width + Spacing;
                    lineSize = Math.Max(lineSize, size.Height);
                }
                else
                {
                    // Same rule for columns: a child that would cross the bottom edge moves to the
                    // top of a new column, placed Spacing to the right of the widest child of the
                    // previous column.
                    if (top > y && top + size.Height > y + height)
                    {
                        top = y;
                        left += lineSize + Spacing;
                        lineSize = 0;
                    }
                    LayoutChildIntoBoundingRegion(child, new Rectangle(left, top, size.Width, size.Height));
                    top += size.Height + Spacing;
                    lineSize = Math.Max(lineSize, size.Width);
                }
            }
        }
    }
}
