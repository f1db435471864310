/*
 * Declares placing report byte arrays as labels in a page grid. The grid is set by page size,
 * margins, label size, label counts and spacing, and filling starts at a given row and column.
 * Also declares converting a PDF stream to image bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Sydabex.Core.Reports
{
    public interface ISydabexPdf
    {
        Task<byte[]> GetPdfRawAsync(int pageWidth, int pageHeight, int pageMarginLeft, int pageMarginTop,
            int labelWidth, int labelHeight, int horisontalLabelCount, int verticalLabelCount, int horisontalLabelSpace,
            int verticalLabelSpace, int startRow, int startColumn, IList<byte[]> reports);

        Task<byte[]> PdfToImageConverter(MemoryStream memoryStream);
    }
}
