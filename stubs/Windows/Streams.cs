// Stand-in for Windows.Storage.Streams (an in-memory random access stream, a data reader over it,
// a byte buffer) and for System.Runtime.InteropServices.WindowsRuntime's IBuffer.ToArray.
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Capacity { get; }

        uint Length { get; }
    }

    public interface IInputStream : IDisposable
    {
    }

    public interface IRandomAccessStream : IDisposable
    {
        ulong Size { get; }

        void Seek(ulong position);

        IInputStream GetInputStreamAt(ulong position);
    }

    internal sealed class ByteBuffer : IBuffer
    {
        public ByteBuffer(byte[] bytes)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; }

        public uint Capacity => (uint)Bytes.Length;

        public uint Length => (uint)Bytes.Length;
    }

    public sealed class InMemoryRandomAccessStream : IRandomAccessStream
    {
        internal MemoryStream Stream { get; } = new MemoryStream();

        public ulong Size => (ulong)Stream.Length;

        public void Seek(ulong position)
        {
            Stream.Position = (long)position;
        }

        public IInputStream GetInputStreamAt(ulong position)
        {
            // The input stream reads a copy of the bytes taken at this call, so it does not see
            // anything written to the stream afterwards. The Windows input stream reads from the
            // same storage as the stream it came from.
            return new InputStream(new MemoryStream(Stream.ToArray(), (int)position, (int)(Stream.Length - (long)position)));
        }

        public void Dispose()
        {
            Stream.Dispose();
        }

        private sealed class InputStream : IInputStream
        {
            public InputStream(Stream stream)
            {
                Stream = stream;
            }

            public Stream Stream { get; }

            public void Dispose()
            {
                Stream.Dispose();
            }
        }

        internal static Stream Of(IInputStream stream)
        {
            return ((InputStream)stream).Stream;
        }
    }

    public sealed class DataReader : IDisposable
    {
        private readonly Stream _stream;
        private readonly MemoryStream _loaded = new MemoryStream();

        public DataReader(IInputStream inputStream)
        {
            // Only an input stream from this file's InMemoryRandomAccessStream is accepted; any
            // other IInputStream fails the cast, while the Windows DataReader takes any input
            // stream.
            _stream = InMemoryRandomAccessStream.Of(inputStream);
        }

        public async Task<uint> LoadAsync(uint count)
        {
            var buffer = new byte[count];
            var read = await _stream.ReadAsync(buffer, 0, buffer.Length);
            var position = _loaded.Position;
            _loaded.Seek(0, SeekOrigin.End);
            _loaded.Write(buffer, 0, read);
            _loaded.Position = position;
            return (uint)read;
        }

        public void ReadBytes(byte[] value)
        {
            if (_loaded.Read(value, 0, value.Length) != value.Length)
            {
                throw new InvalidOperationException("The operation attempted to access data outside the valid range.");
            }
        }

        public void Dispose()
        {
            _loaded.Dispose();
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static byte[] ToArray(this IBuffer source)
        {
            return (byte[])((ByteBuffer)source).Bytes.Clone();
        }
    }
}
