/*
 * Uses Syncfusion to build label-sheet PDFs from images, to export a PDF page as an image, and to
 * merge several PDFs into one, returning each result as a byte array. GetPdfRawAsync places each
 * image in a grid of label slots. It asks PdfUtil for the slot number, whether a new page is
 * needed and the slot's coordinates, then scales the image to fit with CalculateScaleToFitSize.
 * RenderListToPdf merges its documents one after another into a single running result.
 */
using Sydabex.Core.Reports;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.SfPdfViewer.XForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Exceptions;
using Syncfusion.Drawing;

namespace Sydabex.Mobile.UWP.Utils.Reporting
{
   internal class SydabexPdf:ISydabexPdf,IPdfGenerator
    {
       public async Task<byte[]> GetPdfRawAsync(int pageWidth,
         int pageHeight,
          int pageMarginLeft,
          int pageMarginTop,
          int labelWidth,
          int labelHeight,
          int horisontalLabelCount,
          int verticalLabelCount,
          int horisontalLabelSpace,
          int verticalLabelSpace,
          int startRow,
          int startColumn,
          IList<byte[]> reports)

       {
           // A grid needs at least one column and one row, so a BusinessException is thrown before
           // any document is created.
           if (horisontalLabelCount <= 0 || verticalLabelCount <= 0)
           {
               throw  new BusinessException("HorizontalLabelCount and VerticalLabelCount should be greater than 0");
           }

           // An empty report list returns an empty array rather than a blank one-page PDF.
           if (!reports.Any())
           {
               return new byte[0];
           }
           int availableLabels = PdfUtil.AvailableLabelsCountOnPage(horisontalLabelCount, verticalLabelCount);
            using (PdfDocument doc = new PdfDocument())
               {
                   doc.PageSettings.Width =pageWidth;
                   doc.PageSettings.Height = pageHeight;
                   // With zero document margins, pageMarginLeft and pageMarginTop are the only
                   // offsets from the page edge.
                   doc.PageSettings.Margins = new PdfMargins {All = 0};
                   PdfPage page = doc.Pages.Add();
                   PdfGraphics graphics = page.Graphics;
                   for (int counter = 0; counter < reports.Count; counter++)
                   {
                       // PdfUtil derives the slot number from the image index, the starting row
                       // and column, and the number of slots per page; that slot number then
                       // decides the page break and both coordinates below.
                       int actualLabelPrintingNumber = PdfUtil.GetActualLabelPrintingNumber(counter,  startRow,     startColumn,  horisontalLabelCount, availableLabels);
                       Boolean isNextPageRequired = PdfUtil.IsAdditionalPageRequired(counter, actualLabelPrintingNumber,    availableLabels);
                       if (isNextPageRequired)
                       {
                           page = doc.Pages.Add();
                           graphics = page.Graphics;
                       }

                       int pointXaxis = PdfUtil.GetPrintingPositionPointOnAxisX(pageMarginLeft,
                         actualLabelPrintingNumber,horisontalLabelCount, labelWidth,horisontalLabelSpace);

                       int pointYaxis = PdfUtil.GetPrintingPositionPointOnAxisY((int) graphics.ClientSize.Height,
                         pageMarginTop, labelHeight,         actualLabelPrintingNumber,        horisontalLabelCount, verticalLabelSpace);

                       // Converts PdfUtil's Y value into the top edge of the label. For example,
                       // with a client height of 800, pointYaxis 100 and labelHeight 50, the image
                       // is drawn from y = 650.
                       int newLabelYaxis = (int) graphics.ClientSize.Height - pointYaxis - labelHeight;
                       byte[] imageInBytes = reports[counter];
                       using (MemoryStream ms = new MemoryStream(imageInBytes))
                       {
                           PdfImage image = PdfImage.FromStream(ms);
                           var imageRect = new Size(image.Width,image.Height);
                           var xamarinBitmapSize = new Size(labelWidth, labelHeight);
                           // The image is drawn at the label's top-left corner. When the image's
                           // aspect ratio differs from the label's, the space left over lies to
                           // its right or below it.
                           var rect2 = CalculateScaleToFitSize(imageRect, xamarinBitmapSize);
                           var newWidth = rect2.Width;
                           var newHeight = rect2.Height;
                           var bounds = new RectangleF(pointXaxis, newLabelYaxis, newWidth, newHeight);
                           graphics.DrawImage(image, bounds);
                           
                           image = null;
                           imageRect = default;
                           xamarinBitmapSize = default;
                           rect2 = default;
                           bounds = default;
                       }
                   }

                   using (MemoryStream fileMemoryStream = new MemoryStream())
                   {
                       // Save must write into the stream before Close(true) releases the document;
                       // the bytes are then read from the stream.
                       doc.Save(fileMemoryStream);
                       doc.Close(true);
                       return fileMemoryStream.ToArray();
                   }
               }
           
       }

       /// <summary>
       /// Loads the stream into an SfPdfViewer and exports page index 0 with ExportAsImage(0, 5).
       /// The exported stream is rewound before copying so the whole image is read.
       /// </summary>
       public async Task<byte[]> PdfToImageConverter(MemoryStream memoryStream)
       {
           using (var pdfLoadedDocument = new PdfLoadedDocument(memoryStream))
           {
               var curDocument = new SfPdfViewer();
               curDocument.LoadDocument(memoryStream);
               using (Stream stream = curDocument.ExportAsImage(0, 5))
               {
                   stream.Seek(0, SeekOrigin.Begin);
                   using (var imageMs = new MemoryStream())
                   {
                       await stream.CopyToAsync(imageMs);
                       return imageMs.ToArray();
                   }
               }
           }
       }

        /// <summary>
        /// Scales by the smaller of the width and height ratios so both dimensions fit and the
        /// aspect ratio is kept. For example, a 400x200 source in a 100x100 box gives ratios 0.25
        /// and 0.5, so the result is 100x50. A zero source dimension leaves its ratio at 0, which
        /// makes the result 0x0. Results are truncated to whole units.
        /// </summary>
        private static Size  CalculateScaleToFitSize(Size sourceBox, Size boundingBox)
        {
            double xRatio = 0;
            double yRatio = 0;
            if (sourceBox.Width != 0)
                xRatio = (double)boundingBox.Width / sourceBox.Width;
            if (sourceBox.Height != 0)
                yRatio = (double)boundingBox.Height / sourceBox.Height;

            var ratio = Math.Min(xRatio, yRatio);
            var newSize = new Size((int)(sourceBox.Width * ratio), (int)(sourceBox.Height * ratio));
            return newSize;
        }

        public async Task<byte[]> RenderListToPdf(List<byte[]> files)
        {
            // With zero or one file, or when every entry is null or empty, the first entry is
            // returned as a copy. The result is null when the list is empty or its first entry is
            // null.
            if (files.Count <= 1 || files.All(item => item == null || !item.Any()))
            {
                return files.FirstOrDefault()?.ToArray();
            }

            PdfLoadedDocument doc = new PdfLoadedDocument( files[0]);
            PdfLoadedDocument loadedDocument2 = new PdfLoadedDocument(files[1]);

            // The first two documents are merged; with exactly two files, this merged result is
            // saved and returned immediately.
            PdfDocumentBase mergedDocument = PdfDocument.Merge(doc, loadedDocument2);
            if (files.Count == 2)
            {
                using (MemoryStream memoryStream3 = new MemoryStream())
                {
                    mergedDocument.Save(memoryStream3);
                    return memoryStream3.ToArray();
                }
            }
            // Each remaining file is merged onto the running result in list order, and the final
            // merged document is saved below.
            for (int i = 2; i < files.Count; i++)
            {
                PdfLoadedDocument loadedDocument3 = new PdfLoadedDocument(files[i]);
                PdfDocumentBase mergedDocument3 = PdfDocument.Merge(mergedDocument, loadedDocument3);
                mergedDocument = mergedDocument3;
            }

            using (MemoryStream memoryStream3 = new MemoryStream())
            {
                mergedDocument.Save(memoryStream3);
                return memoryStream3.ToArray();
            }
        }
    }
}
