/*
 * Lays out measurement field views in wrapping columns or rows. CreateViewFor builds each item's
 * view from a template, which is either ItemTemplate or one picked by a
 * MeasurementFieldTemplateSelector, binds the view to the item and makes a tap run
 * ItemSelectedCommand with that item. LayoutChildren places children top to bottom in columns when
 * Orientation is Vertical, and left to right in rows otherwise, where a child's
 * MeasurementFieldViewModel can force a row break. The row pass also sets HeightRequest.
 * DoHorizontalMeasure counts rows the same way to report the size those rows need.
 */
using System;
using System.Linq;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    public sealed class MeasurementFieldWrapView : WrapView
    {
        ~MeasurementFieldWrapView()
        {
        }

        /// <summary>
        /// Template content must be a View or a ViewCell, and a ViewCell's inner View is used;
        /// anything else throws ArgumentException naming its type. The item becomes both the view's
        /// binding context and the tap command's parameter.
        /// </summary>
        protected override View CreateViewFor(object item)
        {
            var template = GetTemplateFor(item);
            var viewObj = template.CreateContent();

            if (viewObj is not View && viewObj is not ViewCell)
            {
                throw new ArgumentException($"{viewObj.GetType()}");
            }

            var view = viewObj as View ?? ((ViewCell)viewObj).View;
            view.BindingContext = item;

            var tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = ItemSelectedCommand,
                CommandParameter = item
            };
            AddGesture(view, tapGestureRecognizer);

            return view;
        }

        /// <summary>
        /// A TemplateSelector of any other type is ignored, and ItemTemplate is used instead.
        /// </summary>
        private DataTemplate GetTemplateFor(object item)
        {
            var template = ItemTemplate;
            if (TemplateSelector is MeasurementFieldTemplateSelector selector)
            {
                template = selector.TemplateFor(item);
            }

            return template;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            if (Orientation == StackOrientation.Vertical)
            {
                var maxWidth = 0d;

                var top = y;
                var left = x;

                // BatchBegin and BatchCommit bracket all placements, so layout updates are
                // deferred until the whole column pass ends.
                BatchBegin();

                // Hidden children take no space in columns, unlike the row branch, which places
                // every child.
                foreach (var child in Children.Where(c => c.IsVisible))
                {
                    var childSize = child.Measure(width, height);
                    var childWidth = childSize.Request.Width;
                    var childHeight = childSize.Request.Height;

                    // A child that would pass the bottom edge starts a new column at the top,
                    // shifted right by the widest child of the column it leaves plus spacing.
                    if (top + childHeight > height)
                    {
                        top = y;
                        left += maxWidth + Spacing;
                        maxWidth = 0;
                    }

                    maxWidth = Math.Max(maxWidth, childWidth);

                    var region = new Rectangle(left, top, childWidth, childHeight);
                    LayoutChildIntoBoundingRegion(child, region);

                    // The next child goes below this one, one Spacing lower.
                    top += region.Height + Spacing;
                }

                BatchCommit();
            }
            else
            {
                var maxHeight = 0d;

                var top = y;
                var left = x;

                var rows = 1;

                BatchBegin();

                // Every child's binding context must be a MeasurementFieldViewModel, else
                // ArgumentException names the child's type, because its LineBreakAfter flag drives
                // the row breaks.
                foreach (var child in Children)
                {
                    if (child.BindingContext is not MeasurementFieldViewModel meField)
                    {
                        throw new ArgumentException(child.GetType().ToString());
                    }

                    var childSize = child.Measure(width, height);
                    var childWidth = childSize.Request.Width;
                    var childHeight = childSize.Request.Height;

                    // A new row starts when the field would pass the right edge, and this field
                    // opens it. A field whose model sets LineBreakAfter ends its row.
                    if (left + childWidth > width)
                    {
                        left = x;
                        top += maxHeight + Spacing;
                        maxHeight = 0;
                        rows += 1;
                    }

                    maxHeight = Math.Max(maxHeight, childHeight);

                    var region = new Rectangle(left, top, childWidth, childHeight);
                    left += region.Width + Spacing;

                    LayoutChildIntoBoundingRegion(child, region);

                    // Skipped for the last child, so no empty row is counted after it.
                    if (meField.Model.LineBreakAfter && !Children.Last().Equals(child))
                    {
                        left = x;
                        top += maxHeight + Spacing;
                        maxHeight = 0;
                        rows += 1;
                    }
                }

                BatchCommit();

                // For one row the height is the tallest field plus Spacing. With fields 40 high
                // and Spacing 10, two rows give a top of 50, so 50 + 40 + 50 / 2 = 115.
                HeightRequest = rows == 1 ? maxHeight + Spacing : top + maxHeight + (top / rows);
            }
        }

        protected override SizeRequest DoHorizontalMeasure(double widthConstraint, double heightConstraint)
        {
            var rows = 1;

            // widthStep is the width of the current row so far, with each child adding its width
            // plus Spacing; maxRowWidth keeps the widest finished row.
            double widthStep = 0, maxHeight = 0, maxMinWidth = 0, maxMinHeight = 0, maxRowWidth = 0;

            foreach (var child in Children)
            {
                if (child.BindingContext is not MeasurementFieldViewModel meField)
                {
                    throw new ArgumentException(child.GetType().ToString());
                }

                var childSizeRequest = child.Measure(widthConstraint, heightConstraint);
                maxHeight = Math.Max(maxHeight, childSizeRequest.Request.Height);

                if (meField.Model.LineBreakAfter && !Children.Last().Equals(child))
                {
                    rows += 1;
                }

                var widthStepPlusChild = widthStep + childSizeRequest.Request.Width + Spacing;
                // A child that does not fit opens a new row whose width starts as that child's
                // width alone, without Spacing.
                if (widthStepPlusChild > widthConstraint)
                {
                    rows += 1;
                    maxRowWidth = Math.Max(widthStep, maxRowWidth);
                    widthStep = childSizeRequest.Request.Width;
                }
                else
                {
                    widthStep = widthStepPlusChild;
                }

                // A forced break, already counted in rows above, closes the row, so the next child
                // starts a row of width zero.
                if (meField.Model.LineBreakAfter && !Children.Last().Equals(child))
                {
                    maxRowWidth = Math.Max(widthStep, maxRowWidth);
                    widthStep = 0;
                }

                maxMinHeight = Math.Max(maxMinHeight, childSizeRequest.Minimum.Height);
                maxMinWidth = Math.Max(maxMinWidth, childSizeRequest.Minimum.Width);
            }

            if (rows <= 1)
            {
                // A single row reports its accumulated width, including the Spacing added after
                // its last child.
                return new SizeRequest(new Size(widthStep, maxHeight), new Size(maxMinWidth, maxMinHeight));
            }

            widthStep = Math.Max(widthStep, maxRowWidth);
            // Spacing falls only between rows: with fields 40 high, Spacing 10 and three rows, the
            // height is 50 * 3 - 10 = 140. The width is the widest of all rows.
            maxHeight = ((maxHeight + Spacing) * rows) - Spacing;

            return new SizeRequest(new Size(widthStep, maxHeight), new Size(maxMinWidth, maxMinHeight));
        }

        protected override void OnBindingContextChanged()
        {
            _ = BindingContext;
            base.OnBindingContextChanged();
        }

        protected override void OnParentSet()
        {
            _ = Parent;
            base.OnParentSet();
        }
    }
}
