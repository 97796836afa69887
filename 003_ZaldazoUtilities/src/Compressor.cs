/*
 * Wraps DeflateStream so a byte array can be stored compressed behind a header made of the tag
 * characters and a version number, and read back whether or not it was ever compressed.
 * CompressData returns null and short arrays unchanged and otherwise writes the header and then
 * the deflate output into one memory stream. DecompressData tries to read that header; when it is
 * absent or unreadable, or the array is too short to hold it, the input array itself is returned.
 * Both methods must agree on headerTag and on the header layout.
 */
using System.IO;
using System.IO.Compression;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Provides means of compressing and decompressing a byte array.
    /// </summary>
    /// <remarks>
    /// This utility provides a simple means of compressing and decompressing byte data using the
    /// DeflateStream class. The compressed byte arrays are prepended with a small header that denotes
    /// that it is a compressed array, and the version of the code that generated it. As such, if you pass
    /// an uncompressed array to the decompress feature, you will receive your same array back.
    /// Arrays smaller than a minimum size are returned uncompressed by the compress routine.
    /// </remarks>
    public static class Compressor
    {
        /// <summary>
        /// Identifies a comrpessed array.
        /// </summary>
        private const string headerTag = "ZALDAZO_COMPRESS";

        /// <summary>
        /// Version of our code.
        /// </summary>
        private const int writeVersion = 1;

        /// <summary>
        /// Minimum Size of the uncompressed array that returns a compressed array.
        /// </summary>
        private const int minSize = 100;

        /// <summary>
        /// Compress a byte array to another byte array that contains a small header and the compressed payload.
        /// If the array is smaller than the minimum size, it is returned as-is.
        /// </summary>
        /// <param name="source">a byte array that is uncompressed.</param>
        /// <returns>a byte array that is compressed.</returns>
        public static byte[] CompressData(byte[] source)
        {
            if (source == null)
            {
                return null;
            }

            // Arrays under minSize bytes come back as the same instance, uncompressed; e.g. a
            // 99-byte array is returned untouched while a 100-byte one is compressed.
            if (source.Length < minSize)
            {
                return source;
            }

            byte[] compressedData = null;

            using (MemoryStream uncompressedStream = new MemoryStream(source))
            {
                using (MemoryStream compressedStream = new MemoryStream())
                {
                    using (BinaryWriter compressorHeader = new BinaryWriter(compressedStream))
                    {
                        // First write the magic tag.
                        foreach (char c in headerTag)
                        {
                            // BinaryWriter encodes chars as UTF-8 by default, so each ASCII tag
                            // character takes one byte and the header is headerTag.Length bytes
                            // plus 4 for the int version, the size DecompressData checks for.
                            compressorHeader.Write(c);
                        }

                        // Second write the version
                        compressorHeader.Write(writeVersion);

                        // Positions the deflate output directly after the header bytes.
                        compressedStream.Seek(0, SeekOrigin.End);
                        using (DeflateStream compStream = new DeflateStream(compressedStream, CompressionMode.Compress))
                        {
                            uncompressedStream.CopyTo(compStream);
                        }
                    }

                    // The DeflateStream has to be disposed before ToArray so its final block is
                    // flushed; disposing it also closes compressedStream, which
                    // MemoryStream.ToArray still allows.
                    compressedData = compressedStream.ToArray();
                }
            }

            return compressedData;
        }

        /// <summary>
        /// Decompress a byte array that contains a small header and the compressed payload.
        /// If the input has not been previously compressed, it is returned as-is.
        /// </summary>
        /// <param name="source">a byte array that is compressed.</param>
        /// <returns>a byte array that is uncompressed.</returns>
        public static byte[] DecompressData(byte[] source)
        {
            if (source == null)
            {
                return null;
            }

            byte[] uncompressedData = null;

            using (MemoryStream compressedStream = new MemoryStream(source))
            {
                bool hasHeader = false;

                // Anything shorter than the header can't carry it and is returned as the same
                // instance.
                if (source.Length >= (headerTag.Length + sizeof(int)))
                {
                    using (BinaryReader compressorHeader = new BinaryReader(compressedStream))
                    {
                        bool invalid = false;

                        try
                        {
                            // See if we have the tag, first the magic tag
                            foreach (char c in headerTag)
                            {
                                // ReadChar decodes with UTF-8, so arbitrary bytes may throw or run
                                // past the end; the empty catch below leaves hasHeader false in
                                // those cases and the input is returned unchanged.
                                char x = compressorHeader.ReadChar();
                                if (x != c)
                                {
                                    invalid = true;
                                    break;
                                }
                            }
                            if (!invalid)
                            {
                                #pragma warning disable 0168
                                // The version is read only to move the stream past the header; its
                                // value isn't compared with writeVersion.
                                int version = compressorHeader.ReadInt32();
                                #pragma warning restore 0168
                                hasHeader = true;
                            }
                        }
                        catch
                        {
                        }

                        if (hasHeader)
                        {
                            using(MemoryStream uncompressedStream = new MemoryStream())
                            {
                                // The reader has left compressedStream positioned at the first
                                // payload byte, so decompression starts there.
                                using (DeflateStream compStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                                {
                                    compStream.CopyTo(uncompressedStream);
                                }

                                uncompressedData = uncompressedStream.ToArray();
                            }
                        }
                        else
                        {
                            uncompressedData = source;
                        }
                    }
                }
                else
                {
                    uncompressedData = source;
                }
            }

            return uncompressedData;
        }
    }
}
