// Stand-in for Syncfusion.Pdf.Parsing: a PDF read from bytes or a stream. It is checked with
// PdfSharpCore's reader when loaded and saved as it was read.
using System;
using System.IO;
using PdfSharpCore.Pdf.IO;

namespace Syncfusion.Pdf.Parsing
{
    public class PdfLoadedDocument : PdfDocumentBase, IDisposable
    {
        private readonly byte[] _bytes;

        public PdfLoadedDocument(byte[] file)
        {
            _bytes = file ?? throw new ArgumentNullException(nameof(file));
            using (PdfReader.Open(new MemoryStream(_bytes), PdfDocumentOpenMode.Import))
            {
            }
        }

        public PdfLoadedDocument(Stream file)
            : this(ReadAll(file))
        {
        }

        public override void Save(Stream stream)
        {
            stream.Write(_bytes, 0, _bytes.Length);
        }

        public void Dispose()
        {
        }

        private static byte[] ReadAll(Stream file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            if (file.CanSeek)
            {
                file.Position = 0;
            }

            var buffer = new MemoryStream();
            file.CopyTo(buffer);
            return buffer.ToArray();
        }
    }
}
