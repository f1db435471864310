namespace Sydabex.Core.Lib.Utils
{
    /// <summary>
    /// Places labels on a grid of pages. Labels are numbered row by row from 0 at the top left of
    /// a page; the first label goes to the start row and column (both from 1).
    /// </summary>
    public static class PdfUtil
    {
        public static int AvailableLabelsCountOnPage(int horizontalLabelCount, int verticalLabelCount)
        {
            return horizontalLabelCount * verticalLabelCount;
        }

        /// <summary>
        /// The place on its page of the label at this position of the list.
        /// </summary>
        public static int GetActualLabelPrintingNumber(int counter, int startRow, int startColumn,
            int horizontalLabelCount, int availableLabels)
        {
            var first = (startRow - 1) * horizontalLabelCount + (startColumn - 1);
            return (first + counter) % availableLabels;
        }

        /// <summary>
        /// Every label after the first that lands on the first place starts a new page.
        /// </summary>
        public static bool IsAdditionalPageRequired(int counter, int actualLabelPrintingNumber, int availableLabels)
        {
            return counter > 0 && actualLabelPrintingNumber % availableLabels == 0;
        }

        /// <summary>
        /// The left edge of the label's column.
        /// </summary>
        public static int GetPrintingPositionPointOnAxisX(int pageMarginLeft, int actualLabelPrintingNumber,
            int horizontalLabelCount, int labelWidth, int horizontalLabelSpace)
        {
            var column = actualLabelPrintingNumber % horizontalLabelCount;
            return pageMarginLeft + column * (labelWidth + horizontalLabelSpace);
        }

        /// <summary>
        /// The bottom edge of the label's row, measured from the bottom of the page.
        /// </summary>
        public static int GetPrintingPositionPointOnAxisY(int pageHeight, int pageMarginTop, int labelHeight,
            int actualLabelPrintingNumber, int horizontalLabelCount, int verticalLabelSpace)
        {
            var row = actualLabelPrintingNumber / horizontalLabelCount;
            var top = pageMarginTop + row * (labelHeight + verticalLabelSpace);
            return pageHeight - top - labelHeight;
        }
    }
}
