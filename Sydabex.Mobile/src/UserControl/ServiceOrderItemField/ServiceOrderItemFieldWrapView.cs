/*
 * Turns each bound item into a tappable view and places the visible children in wrapping rows or
 * columns. CreateViewFor builds the view from a template. Horizontal layout also requires every
 * visible child to be bound to a field view model. Tapping a view runs ItemSelectedCommand with
 * that view's item as the parameter.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using System;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    public class ServiceOrderItemFieldWrapView : WrapView
    {
        /// <summary>
        /// The template may produce a bare View or a ViewCell; for a cell, its inner View is the
        /// element that gets placed and bound.
        /// </summary>
        protected override View CreateViewFor(object item)
        {
            var template = GetTemplateFor(item);
            var content = template.CreateContent();
            if (!(content is View view) && !(content is ViewCell cell))
                throw new ArgumentException($"{content.GetType()}");

            // Setting BindingContext on the extracted view, not the cell, is what lets its
            // bindings resolve against the item.
            var renderer = content is View ? content as View : ((ViewCell)content).View;
            renderer.BindingContext = item;

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = ItemSelectedCommand,
                CommandParameter = item
            };
            AddGesture(renderer, tapGestureRecognizer);
            return renderer;
        }

        /// <summary>
        /// A ServiceOrderItemFieldTemplateSelector overrides ItemTemplate; any other selector type
        /// is ignored.
        /// </summary>
        private DataTemplate GetTemplateFor(object item)
        {
            DataTemplate template = ItemTemplate;
            var selector = TemplateSelector as ServiceOrderItemFieldTemplateSelector;
            if (selector != null)
                template = selector.TemplateFor(item);

            return template;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {

            // Vertical fills a column top to bottom and starts a new column to the right when the
            // next child would pass the height.
            if (Orientation == StackOrientation.Vertical)
            {
                var rowWidth = 0.0;
                var containerY = y;
                var containerX = x;

                // BatchBegin and BatchCommit group the bounds changes made in the loop.
                this.BatchBegin();
                foreach (var child in Children.Where(c => c.IsVisible))
                {
                    var measure = child.Measure(width, height);
                    var measuredWidth = measure.Request.Width;
                    var measuredHeight = measure.Request.Height;

                    // With y 0, height 100, Spacing 10 and children 40 tall, children sit at 0 and
                    // 50, and the third (100 + 40 > 100) opens a new column.
                    if (containerY + measuredHeight > height)
                    {
                        containerY = y;
                        containerX += rowWidth + Spacing;
                        rowWidth = 0.0;
                    }
                    // The column's widest child sets how far the next column is shifted.
                    rowWidth = Math.Max(rowWidth, measuredWidth);

                    var bounding = new Rectangle(containerX, containerY, measuredWidth, measuredHeight);
                    LayoutChildIntoBoundingRegion(child, bounding);
                    containerY += bounding.Height + Spacing;
                }
                this.BatchCommit();
            }
            else
            {
                var rowHeight = 0.0;
                var containerY = y;
                var containerX = x;
                this.BatchBegin();

                foreach (var child in Children.Where(c => c.IsVisible))
                {
                    // Horizontal layout accepts only children bound to a field view model and
                    // throws on any other.
                    if (!(child.BindingContext is ServiceOrderItemFieldViewModel))
                    {
                        throw new ArgumentException(child.GetType().ToString());
                    }
                    var measure = child.Measure(width, height);
                    var measuredWidth = measure.Request.Width;
                    var measuredHeight = measure.Request.Height;


                    // With x 0, width 200, Spacing 10 and children 90 wide, children sit at 0 and
                    // 100, and the third (200 + 90 > 200) wraps to a new row.
                    if (containerX + measuredWidth > width)
                    {

                        containerX = x;
                        containerY += rowHeight + Spacing;
                        rowHeight = 0.0;
                    }
                    // The tallest child in the row sets the vertical step to the next row.
                    rowHeight = System.Math.Max(rowHeight, measuredHeight);

                    var bounding = new Rectangle(containerX, containerY, measuredWidth, measuredHeight);
                    LayoutChildIntoBoundingRegion(child, bounding);
                    containerX += bounding.Width + Spacing;
                }
                this.BatchCommit();

            }


        }
    }
}
