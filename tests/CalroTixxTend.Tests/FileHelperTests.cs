/*
 * Tests FileHelper, Compressor and TempDirectory against real files that sit under a folder a
 * TempDirectory made, so disposing it removes what the tests wrote. The first test rewrites one
 * path several times, and each group of assertions checks only the latest content. The last test
 * checks that disposal leaves alone any folder the instance was handed or had its BaseDir pointed
 * at.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zaldazo.Utilities;

namespace CalroTixxTend.Tests
{
    public class FileHelperTests
    {
        [Fact]
        public void FilesAreReadNamedAndRecognised()
        {
            using (var work = new TempDirectory())
            {
                string path = Path.Combine(work.BaseDir, "report.final.csv");
                File.WriteAllText(path, "a,b\nc,d\n");
                Assert.Equal(Encoding.ASCII.GetBytes("a,b\nc,d\n"), FileHelper.ReadFile(path));
                // While this handle holds the file open for writing, ReadAllLines must still be
                // able to read it.
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    Assert.Equal(new[] { "a,b", "c,d" }, FileHelper.ReadAllLines(path));
                }
                Assert.True(FileHelper.VerifyFileAccess(path, FileMode.Open, FileAccess.Read, FileShare.Read));
                Assert.Equal("report.final.csv", FileHelper.GetFileName(path));
                // Only the last dot starts the extension, so "report.final.csv" keeps
                // "report.final" as its name.
                Assert.Equal("report.final", FileHelper.GetFileNameWithoutExtension(path));
                Assert.Equal(".csv", FileHelper.GetFileExtention(path));
                // A blank path gives an empty extension rather than an exception.
                Assert.Equal("", FileHelper.GetFileExtention(" "));
                Assert.Equal("a_b", FileHelper.CleanFileName("a/b", "_"));

                File.WriteAllBytes(path, new byte[0]);
                // An empty file reads as null, not as an empty array, and the signature check
                // fails because the file has none of the two bytes asked for.
                Assert.Null(FileHelper.ReadFile(path));
                Assert.False(FileHelper.CheckSignature(path, 2, "1F-8B"));
                File.WriteAllBytes(path, new byte[] { 0x1F, 0x8B, 0x08, 0x00 });
                // The expected signature is written as dash-separated hex pairs, one pair for each
                // of the bytes counted.
                Assert.True(FileHelper.CheckSignature(path, 3, "1F-8B-08"));
                Assert.Equal(CompressedFileType.GZip, FileHelper.IdentifyCompressedFileType(path));
                File.WriteAllBytes(path, Encoding.ASCII.GetBytes("Rar!\x1A\x07\x00"));
                Assert.Equal(CompressedFileType.Rar, FileHelper.IdentifyCompressedFileType(path));
            }
        }

        [Fact]
        public void CompressorRoundTripsAndPassesSmallOrPlainArraysThrough()
        {
            byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("zeta eta theta ", 20)));
            // The input is 20 copies of a 15-character phrase, 300 bytes in all, repetitive enough
            // that the packed form must come out shorter.
            byte[] packed = Compressor.CompressData(data);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, Compressor.DecompressData(packed));
            byte[] small = new byte[99];
            // Assert.Same checks identity: a 99-byte array comes back as the very same instance,
            // not compressed.
            Assert.Same(small, Compressor.CompressData(small));
            // Bytes that were never compressed also come back from DecompressData as the same
            // instance.
            Assert.Same(data, Compressor.DecompressData(data));
        }

        [Fact]
        public void TempDirectoryDeletesOnlyWhatItMade()
        {
            string made;
            using (var temp = new TempDirectory())
            {
                made = temp.BaseDir;
                File.WriteAllText(Path.Combine(made, "x.txt"), "x");
                using (var existing = new TempDirectory(made))
                {
                    Assert.Equal(made, existing.BaseDir);
                    // This instance was given an existing folder, and its BaseDir is then moved to
                    // a subfolder; disposing it must leave made and x.txt in place.
                    existing.BaseDir = Directory.CreateDirectory(Path.Combine(made, "sub")).FullName;
                }
                using (var other = new TempDirectory())
                {
                    // This instance made its own folder but now names made, and its disposal must
                    // still leave made alone.
                    other.BaseDir = made;
                }
                Assert.True(File.Exists(Path.Combine(made, "x.txt")));
            }
            // Only the outer instance, which created made, removes it along with its file.
            Assert.False(Directory.Exists(made));
        }
    }
}
