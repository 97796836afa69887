/*
 * Exercises the static archive helpers in ChilkatUtils against input built fresh for each test.
 * The constructor makes a temporary folder "job" holding sub/a.txt and b.txt and tars it, and each
 * test then reads, converts or extracts that tar or that folder. The folder's own path is written
 * into a.txt, so extracted content is compared against a value that depends on this instance's
 * directory. Two local builders make input the helpers must read but that no helper here writes:
 * Unix compress data of literal codes only, and a stored RAR file. Tests that pass an empty dest
 * by ref then read extracted files from the folder the helper puts back into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Zaldazo.Utilities;

namespace CalroTixxTend.Tests
{
    // ChilkatUtils keeps its LastError in one static field: these classes run one after the other.
    [Collection("ChilkatUtils")]
    public class ArchiveTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary
        /// directory, which Dispose releases through work.Dispose.
        /// </summary>
        private readonly TempDirectory work = new TempDirectory();
        private readonly string folder;
        private readonly string tar;

        public ArchiveTests()
        {
            folder = Path.Combine(work.BaseDir, "job");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "a.txt"), "alpha " + folder);
            File.WriteAllText(Path.Combine(folder, "b.txt"), "beta");
            tar = Path.Combine(work.BaseDir, "job.tar");
            // LastError is the assertion message, so a failing WriteTar says why; every test
            // relies on this tar existing.
            Assert.True(ChilkatUtils.WriteTar(tar, folder), ChilkatUtils.LastError);
        }

        public void Dispose()
        {
            work.Dispose();
        }

        private string Write(string name, byte[] data)
        {
            string path = Path.Combine(work.BaseDir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        [Fact]
        public void FolderIsTarredListedAndExtracted()
        {
            // Tar entry names start with the folder's own name, job/, not with the full path the
            // folder was given.
            Assert.Contains("job/sub/a.txt", ChilkatUtils.ListTarXml(tar));
            Assert.Contains("job/b.txt", ChilkatUtils.GetTarXml(tar));
            Assert.True(ChilkatUtils.IsTar(tar, out string compression));
            Assert.Equal("NONE", compression);
            Assert.True(ChilkatUtils.IsTar(File.ReadAllBytes(tar)));

            string dest = string.Empty;
            // dest goes in empty and comes back as the folder Untar chose; the archive's job/
            // prefix is recreated beneath it.
            Assert.True(ChilkatUtils.Untar(tar, ref dest));
            Assert.Equal("alpha " + folder, File.ReadAllText(Path.Combine(dest, "job", "sub", "a.txt")));
            // Only a.txt may appear in job/sub, so extraction must add no stray files there.
            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(Path.Combine(dest, "job", "sub")).Select(Path.GetFileName));

            dest = string.Empty;
            Assert.True(ChilkatUtils.Untar(File.ReadAllBytes(tar), ref dest));
            Assert.True(File.Exists(Path.Combine(dest, "job", "b.txt")));

            Assert.Equal("beta", ChilkatUtils.UntarFileToString(tar, "B.TXT"));
            Assert.Equal("beta", Encoding.ASCII.GetString(ChilkatUtils.UntarFileToMemory(File.ReadAllBytes(tar), "*/b.txt")));
            Assert.Null(ChilkatUtils.UntarFileToMemory(File.ReadAllBytes(tar), "c.txt"));
        }

        [Theory]
        [InlineData("GZ")]
        [InlineData("BZ")]
        [InlineData("Z")]
        public void CompressedTarsAreRead(string kind)
        {
            // kind is both the file extension and the compression name IsTar must report for it.
            string packed = Path.Combine(work.BaseDir, "job.tar." + kind);
            if (kind == "GZ")
            {
                Assert.True(ChilkatUtils.WriteTarGz(packed, folder));
            }
            else if (kind == "BZ")
            {
                using (var input = File.OpenRead(tar))
                using (var output = File.Create(packed))
                {
                    // SharpZipLib's BZip2 makes the .bz2 form, owning and closing the streams,
                    // with block size 9, since no helper here writes one.
                    BZip2.Compress(input, output, true, 9);
                }
            }
            else
            {
                // The Z case runs the whole tar through UnixCompressed, so decoding depends on the
                // CLEAR and padding rules described there.
                Write(Path.GetFileName(packed), UnixCompressed(File.ReadAllBytes(tar)));
            }

            Assert.True(ChilkatUtils.IsTar(packed, out string compression));
            Assert.Equal(kind, compression);
            // Only the predicate matching kind may answer true; the other two must answer false
            // for the same file.
            Assert.Equal(kind == "GZ", ChilkatUtils.IsTarGZ(packed));
            Assert.Equal(kind == "BZ", ChilkatUtils.IsTarBZ(packed));
            Assert.Equal(kind == "Z", ChilkatUtils.IsTarZ(packed));
            Assert.Equal("alpha " + folder, ChilkatUtils.UntarFileToString(packed, "a.txt"));

            string dest = string.Empty;
            Assert.True(ChilkatUtils.TryUntar(packed, ref dest));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(dest, "job", "b.txt")));

            dest = string.Empty;
            // With a name filter only the matching entry is extracted, still under its job/sub
            // path.
            Assert.True(ChilkatUtils.TryUntar(packed, "a.txt", ref dest));
            Assert.True(File.Exists(Path.Combine(dest, "job", "sub", "a.txt")));
            Assert.False(File.Exists(Path.Combine(dest, "job", "b.txt")));

            dest = string.Empty;
            // The byte overload has no file name to go by, so kind tells it which decompressor to
            // use.
            Assert.True(ChilkatUtils.TryUntar(File.ReadAllBytes(packed), ref dest, kind));
            Assert.True(File.Exists(Path.Combine(dest, "job", "b.txt")));
        }

        [Fact]
        public void UnixCompressedDataIsRead()
        {
            // Worked number: the text is 1,089 bytes, 790 digits for 0 to 299 plus 299 commas, so
            // UnixCompressed inserts five CLEAR groups, before bytes 200, 400, 600, 800 and 1000.
            string text = string.Join(",", Enumerable.Range(0, 300));
            string z = Write("numbers.Z", UnixCompressed(Encoding.ASCII.GetBytes(text)));
            // The file and stream forms, returning text or bytes, must all give back the same
            // text.
            Assert.Equal(text, ChilkatUtils.LZWUncompressFileToString(z));
            Assert.Equal(text, Encoding.ASCII.GetString(ChilkatUtils.LZWUncompressFileToMem(z).ToArray()));
            Assert.Equal(text, ChilkatUtils.LZWUncompressMemToString(new MemoryStream(File.ReadAllBytes(z))));
            Assert.Equal(text, Encoding.ASCII.GetString(ChilkatUtils.LZWUncompressMemToMem(new MemoryStream(File.ReadAllBytes(z))).ToArray()));
            string output = Path.Combine(work.BaseDir, "numbers.txt");
            Assert.True(ChilkatUtils.LZWUncompressFile(z, output));
            Assert.Equal(text, File.ReadAllText(output));
        }

        [Fact]
        public void ZipAndGzipAreWrittenAndRead()
        {
            string zip = Path.Combine(work.BaseDir, "job.zip");
            // FastZip stores paths relative to folder, so, unlike the tar, b.txt lands at dest's
            // top level with no job/ prefix.
            new FastZip().CreateZip(zip, folder, true, null);
            Assert.True(ChilkatUtils.IsZip(zip));
            string dest = string.Empty;
            Assert.True(ChilkatUtils.UnzipToFolder(zip, ref dest));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(dest, "b.txt")));

            string tgz = Path.Combine(work.BaseDir, "job.tgz");
            // WriteGz gzips the tar whole; GetTarXml still lists its entries, so it reads through
            // the gzip layer.
            Assert.True(ChilkatUtils.WriteGz(tar, tgz));
            Assert.True(ChilkatUtils.IsGzip(tgz));
            Assert.Contains("job/sub/a.txt", ChilkatUtils.GetTarXml(tgz));
            Assert.False(ChilkatUtils.IsGzip(tar));
            // ReadBytes hands back the gunzipped bytes for a gzip file and the plain bytes for any
            // other file.
            Assert.Equal(File.ReadAllBytes(tar), ChilkatUtils.ReadBytes(tgz));
            Assert.Equal(File.ReadAllBytes(tar), ChilkatUtils.ReadBytes(tar));
            Assert.Equal(File.ReadAllBytes(tar), ChilkatUtils.UnzipGzToMemory(tgz));
            Assert.Equal(File.ReadAllBytes(tar), ChilkatUtils.UnzipGzToMemory(File.ReadAllBytes(tgz)));
            dest = string.Empty;
            // Given a gzipped tar, UnzipToFolder extracts the tar's entries, not just the inner
            // .tar file.
            Assert.True(ChilkatUtils.UnzipToFolder(tgz, ref dest));
            Assert.True(File.Exists(Path.Combine(dest, "job", "sub", "a.txt")));

            byte[] data = Encoding.UTF8.GetBytes("gamma " + folder);
            string gz = Path.Combine(work.BaseDir, "data.gz");
            // The true flag gzips data on the way out; the later call without it overwrites the
            // same path with the raw bytes.
            Assert.True(ChilkatUtils.WriteBytes(gz, data, true));
            Assert.True(ChilkatUtils.IsGzip(gz));
            Assert.True(ChilkatUtils.UnzipGzToFile(gz, gz + ".out"));
            Assert.Equal(data, File.ReadAllBytes(gz + ".out"));
            Assert.True(ChilkatUtils.WriteBytes(gz, data));
            Assert.Equal(data, File.ReadAllBytes(gz));
        }

        [Fact]
        public void RarIsExtracted()
        {
            // The stored file's content includes the folder path, so only a real extraction of
            // this archive can match it.
            string rar = Write("note.rar", StoredRar("note.txt", Encoding.ASCII.GetBytes("delta " + folder)));
            string dest = string.Empty;
            Assert.True(ChilkatUtils.UnrarToFolder(rar, ref dest), ChilkatUtils.LastError);
            Assert.Equal("delta " + folder, File.ReadAllText(Path.Combine(dest, "note.txt")));
        }

        [Fact]
        public void BytesAreCompressedAndBack()
        {
            // Fifty copies of one phrase give data that compresses well, so the size check can
            // hold.
            byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("epsilon " + folder, 50)));
            byte[] packed = ChilkatUtils.CompressBytes(data);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, ChilkatUtils.DecompressBytes(packed));
        }

        [Fact]
        public void NotAnArchiveOrAMissingFileFails()
        {
            // 2000 bytes of one character: not a tar, zip, rar, gzip or compress file.
            string text = Write("plain.txt", Encoding.ASCII.GetBytes(new string('x', 2000)));
            string missing = Path.Combine(work.BaseDir, "missing.tar");
            string dest = string.Empty;
            Assert.False(ChilkatUtils.Untar(text, ref dest));
            Assert.False(ChilkatUtils.Untar(File.ReadAllBytes(text), ref dest));
            Assert.False(ChilkatUtils.TryUntar(text, ref dest));
            Assert.False(ChilkatUtils.IsTar(text));
            Assert.False(ChilkatUtils.IsTar(File.ReadAllBytes(text)));
            // A failed listing returns null and leaves a message in the shared LastError.
            Assert.Null(ChilkatUtils.ListTarXml(text));
            Assert.NotEmpty(ChilkatUtils.LastError);
            Assert.Null(ChilkatUtils.UntarFileToMemory(text, "a.txt"));
            Assert.False(ChilkatUtils.IsZip(text));
            Assert.False(ChilkatUtils.UnzipToFolder(text, ref dest));
            Assert.False(ChilkatUtils.UnrarToFolder(text, ref dest));
            Assert.Null(ChilkatUtils.UnzipGzToMemory(text));
            Assert.Null(ChilkatUtils.LZWUncompressFileToString(text));
            // Two zero bytes aren't compressed data, so DecompressBytes returns null instead of
            // throwing.
            Assert.Null(ChilkatUtils.DecompressBytes(new byte[2]));

            Assert.False(ChilkatUtils.IsTar(missing));
            Assert.False(ChilkatUtils.IsZip(missing));
            Assert.Null(ChilkatUtils.ReadBytes(missing));
            // Reading a missing file also sets LastError.
            Assert.NotEmpty(ChilkatUtils.LastError);
            Assert.False(ChilkatUtils.LZWUncompressFile(missing, missing + ".out"));
            // Tarring a folder that doesn't exist fails even though the target tar path already
            // exists.
            Assert.False(ChilkatUtils.WriteTar(tar, missing));
        }

        /// <summary>
        /// Unix compress (.Z) data made of 9-bit literal codes only: a CLEAR code, padded to a whole
        /// group of 8 codes as compress does, comes before the code table could outgrow 9 bits.
        /// </summary>
        internal static byte[] UnixCompressed(byte[] data)
        {
            // The three header bytes come first; every code after them goes out as 9 bits, low
            // bits first.
            var output = new List<byte> { 0x1F, 0x9D, 0x90 };
            // bits holds the pending bits not yet written, held counts them, and codes counts
            // every code emitted, CLEAR and padding included.
            int bits = 0, held = 0, codes = 0;
            Action<int> put = code =>
            {
                // A new code goes above the held bits and whole bytes leave from the bottom.
                // Example: the first code leaves held at 9, one byte is written and 1 bit stays;
                // after 8 codes, 72 bits, exactly 9 bytes have left and held is back to 0.
                bits |= code << held;
                held += 9;
                codes++;
                for (; held >= 8; held -= 8, bits >>= 8)
                {
                    output.Add((byte)bits);
                }
            };
            for (int i = 0; i < data.Length; i++)
            {
                // Every 200 literals a CLEAR (256) resets the table: each literal after the first
                // adds an entry from 257 up, and 200 entries stay below the 512 that 9 bits can
                // address.
                if (i > 0 && i % 200 == 0)
                {
                    put(256);
                    // Pad to a multiple of 8 codes, because the reader skips to the next group
                    // after a CLEAR. Example: at i = 200 codes is 200, CLEAR makes it 201 and
                    // seven zero codes make 208.
                    while (codes % 8 != 0)
                    {
                        put(0);
                    }
                }
                put(data[i]);
            }
            // The leftover bits, fewer than 8, go out as a last byte with zeros above them.
            if (held > 0)
            {
                output.Add((byte)bits);
            }
            return output.ToArray();
        }

        /// <summary>
        /// A RAR 4 archive holding one stored (uncompressed) file, laid out block by block.
        /// </summary>
        private static byte[] StoredRar(string name, byte[] content)
        {
            var rar = new List<byte> { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 };
            // Each block is its body preceded by the low 16 bits of the body's CRC-32.
            Action<byte[]> block = body =>
            {
                rar.AddRange(BitConverter.GetBytes((ushort)Crc(body)));
                rar.AddRange(body);
            };
            block(new byte[] { 0x73, 0, 0, 13, 0, 0, 0, 0, 0, 0, 0 });
            byte[] fileName = Encoding.ASCII.GetBytes(name);
            var header = new List<byte> { 0x74, 0x00, 0x80 };
            // The size counts the 2 CRC bytes, the 30 fixed bytes assembled here and the name: for
            // note.txt, 32 + 8 = 40.
            header.AddRange(BitConverter.GetBytes((ushort)(32 + fileName.Length)));
            // Packed and unpacked sizes are both content.Length, since the file is stored without
            // compression.
            header.AddRange(BitConverter.GetBytes(content.Length));
            header.AddRange(BitConverter.GetBytes(content.Length));
            header.Add(0);
            // The full CRC-32 of the content lets the extractor check the data it reads back.
            header.AddRange(BitConverter.GetBytes(Crc(content)));
            header.AddRange(BitConverter.GetBytes(0x5A210000));
            header.AddRange(new byte[] { 20, 0x30 });
            header.AddRange(BitConverter.GetBytes((ushort)fileName.Length));
            header.AddRange(BitConverter.GetBytes(0x20));
            header.AddRange(fileName);
            block(header.ToArray());
            // The file's data follows its header block directly, outside any block CRC.
            rar.AddRange(content);
            block(new byte[] { 0x7B, 0x00, 0x40, 0x07, 0x00 });
            return rar.ToArray();
        }

        private static uint Crc(byte[] data)
        {
            // SharpZipLib's Crc32 exposes its value as a long; its low 32 bits are the checksum,
            // and block cuts it further to 16 bits.
            var crc = new Crc32();
            crc.Update(data);
            return (uint)crc.Value;
        }
    }
}
