/*
 * Stand-in for the commercial Chilkat .NET component: only the classes and members that
 * Zaldazo.Utilities.ChilkatUtils calls (Tar, Gzip, Bz2, Zip, Rar, UnixCompress, Compression, DirTree),
 * written from those calls. The archive work is handed to SharpZipLib (tar, gzip, bzip2, Unix .Z, zip)
 * and SharpCompress (rar, PPMd). As the callers expect, no method throws: a failed call answers -1,
 * false, null or an empty array and leaves the reason in LastErrorText. UnlockComponent reads no code
 * and grants nothing: this free stand-in has nothing to unlock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DeflateStream = System.IO.Compression.DeflateStream;
using CompressionMode = System.IO.Compression.CompressionMode;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Lzw;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Common;
using SharpCompress.Compressors.PPMd;

namespace Chilkat
{
    /// <summary>
    /// What the stand-in classes share: the error text of the last call and disposal.
    /// </summary>
    public abstract class Component : IDisposable
    {
        public string LastErrorText { get; protected set; } = string.Empty;

        /// <summary>
        /// Nothing to unlock in this free stand-in: the code is not read and nothing is granted.
        /// </summary>
        public void UnlockComponent(string unlockCode)
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Runs one call: clears the error text, and on an exception keeps its message and answers failed.
        /// </summary>
        protected T Run<T>(Func<T> call, T failed)
        {
            LastErrorText = string.Empty;
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return failed;
            }
        }
    }

    /// <summary>
    /// Tar reading and writing shared by Tar and Gzip.
    /// </summary>
    internal static class Archive
    {
        internal static Stream Open(string path)
        {
            return Open(File.ReadAllBytes(path));
        }

        internal static Stream Open(byte[] data)
        {
            if (data.Length == 0)
            {
                throw new InvalidDataException("The archive is empty.");
            }
            return new MemoryStream(data);
        }

        internal static Stream Unpack(Stream input, string compression)
        {
            return compression == "GZ" ? new GZipInputStream(input) : compression == "BZ" ? new BZip2InputStream(input) : compression == "Z" ? new LzwInputStream(input) : input;
        }

        internal static byte[] ReadAll(Stream input)
        {
            using (input)
            {
                var output = new MemoryStream();
                input.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// A pattern with * and ? wildcards matches an entry's whole path or its last name, ignoring case;
        /// an empty pattern matches every entry.
        /// </summary>
        internal static bool Matches(string entryName, string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return true;
            }
            string regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            string name = entryName.TrimEnd('/');
            return Regex.IsMatch(name, regex, RegexOptions.IgnoreCase) || Regex.IsMatch(name.Substring(name.LastIndexOf('/') + 1), regex, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Reads every header of a tar stream and hands each matching entry to onEntry, which answers
        /// whether to go on. Returns the number of matching entries handed on.
        /// </summary>
        internal static int Read(Stream tar, string pattern, Func<TarEntry, TarInputStream, bool> onEntry)
        {
            int count = 0;
            using (var input = new TarInputStream(tar, Encoding.UTF8))
            {
                TarEntry entry;
                while ((entry = input.GetNextEntry()) != null)
                {
                    if (Matches(entry.Name, pattern))
                    {
                        count++;
                        if (!onEntry(entry, input))
                        {
                            break;
                        }
                    }
                }
            }
            return count;
        }

        internal static int Extract(Stream tar, string destDir, string pattern, bool noAbsolutePaths)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(destDir) ? "." : destDir);
            return Read(tar, pattern, (entry, input) =>
            {
                string path = Path.GetFullPath(Path.Combine(root, noAbsolutePaths ? entry.Name.TrimStart('/') : entry.Name));
                if (!(path + Path.DirectorySeparatorChar).StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                {
                    throw new InvalidDataException(entry.Name + " lies outside " + root);
                }
                if (entry.IsDirectory)
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var file = File.Create(path))
                {
                    input.CopyEntryContents(file);
                }
                return true;
            });
        }

        /// <summary>
        /// Writes each root folder with everything below it, named from the root folder's own name down.
        /// </summary>
        internal static bool Write(Stream output, IEnumerable<string> roots)
        {
            using (var tar = new TarOutputStream(output, Encoding.UTF8))
            {
                foreach (string root in roots)
                {
                    int nameStart = Path.GetDirectoryName(root).Length + 1;
                    foreach (string path in new[] { root }.Concat(Directory.EnumerateFileSystemEntries(root, "*", SearchOption.AllDirectories)))
                    {
                        TarEntry entry = TarEntry.CreateEntryFromFile(path);
                        bool isDir = Directory.Exists(path);
                        entry.Name = path.Substring(nameStart).Replace('\\', '/') + (isDir ? "/" : string.Empty);
                        tar.PutNextEntry(entry);
                        if (!isDir)
                        {
                            using (var file = File.OpenRead(path))
                            {
                                file.CopyTo(tar);
                            }
                        }
                        tar.CloseEntry();
                    }
                }
            }
            return true;
        }

        internal static byte[] Gzip(byte[] data)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipOutputStream(output))
            {
                gzip.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }
    }

    public class Tar : Component
    {
        private readonly List<string> dirRoots = new List<string>();

        public bool NoAbsolutePaths { get; set; } = true;

        public string UntarFromDir { get; set; } = string.Empty;

        public string UntarMatchPattern { get; set; } = string.Empty;

        /// <summary>
        /// Returns the number of entries untarred, or -1 on failure.
        /// </summary>
        public int Untar(string tarPath)
        {
            return Run(() => Archive.Extract(Archive.Open(tarPath), UntarFromDir, UntarMatchPattern, NoAbsolutePaths), -1);
        }

        public int UntarFromMemory(byte[] tarBytes)
        {
            return Run(() => Archive.Extract(Archive.Open(tarBytes), UntarFromDir, UntarMatchPattern, NoAbsolutePaths), -1);
        }

        public bool UntarGz(string tgzPath)
        {
            return UntarCompressed(tgzPath, "GZ");
        }

        public bool UntarBz2(string tbzPath)
        {
            return UntarCompressed(tbzPath, "BZ");
        }

        public bool UntarZ(string tarZPath)
        {
            return UntarCompressed(tarZPath, "Z");
        }

        private bool UntarCompressed(string path, string compression)
        {
            return Run(() => Archive.Extract(Archive.Unpack(Archive.Open(path), compression), UntarFromDir, UntarMatchPattern, NoAbsolutePaths) >= 0, false);
        }

        public bool VerifyTar(string tarPath)
        {
            return Run(() => Archive.Read(Archive.Open(tarPath), null, (entry, input) => true) >= 0, false);
        }

        /// <summary>
        /// Returns the first file matching matchPattern, or an empty array when none does.
        /// </summary>
        public byte[] UntarFirstMatchingToMemory(byte[] tarBytes, string matchPattern)
        {
            byte[] found = null;
            Run(() => Archive.Read(Archive.Open(tarBytes), matchPattern, (entry, input) =>
            {
                if (!entry.IsDirectory)
                {
                    var content = new MemoryStream();
                    input.CopyEntryContents(content);
                    found = content.ToArray();
                }
                return found == null;
            }), 0);
            if (found == null && LastErrorText.Length == 0)
            {
                LastErrorText = "No file in the archive matches " + matchPattern;
            }
            return found ?? new byte[0];
        }

        /// <summary>
        /// Lists the entries of a tar file as &lt;tar&gt; with one &lt;file&gt; or &lt;dir&gt; element each.
        /// </summary>
        public string ListXml(string tarPath)
        {
            return Run(() =>
            {
                var list = new XElement("tar");
                Archive.Read(Archive.Open(tarPath), null, (entry, input) =>
                {
                    list.Add(new XElement(entry.IsDirectory ? "dir" : "file", new XAttribute("path", entry.Name.TrimEnd('/')), new XAttribute("size", entry.Size), new XAttribute("modified", entry.ModTime.ToString("s"))));
                    return true;
                });
                return list.ToString();
            }, null);
        }

        public bool AddDirRoot(string dirPath)
        {
            LastErrorText = Directory.Exists(dirPath) ? string.Empty : "No such folder: " + dirPath;
            if (LastErrorText.Length == 0)
            {
                dirRoots.Add(Path.GetFullPath(dirPath).TrimEnd(Path.DirectorySeparatorChar));
            }
            return LastErrorText.Length == 0;
        }

        public bool WriteTar(string tarPath)
        {
            return Run(() => Archive.Write(File.Create(tarPath), dirRoots), false);
        }

        public bool WriteTarGz(string tgzPath)
        {
            return Run(() => Archive.Write(new GZipOutputStream(File.Create(tgzPath)), dirRoots), false);
        }
    }

    public class Gzip : Component
    {
        public bool VerboseLogging { get; set; }

        public bool CompressFile(string inPath, string outPath)
        {
            return Run(() => WriteAll(outPath, Archive.Gzip(File.ReadAllBytes(inPath))), false);
        }

        public bool CompressMemToFile(byte[] data, string outPath)
        {
            return Run(() => WriteAll(outPath, Archive.Gzip(data)), false);
        }

        public bool UncompressFile(string inPath, string outPath)
        {
            return Run(() => WriteAll(outPath, Archive.ReadAll(new GZipInputStream(Archive.Open(inPath)))), false);
        }

        /// <summary>
        /// Returns the uncompressed bytes, or an empty array when the file is not gzip.
        /// </summary>
        public byte[] UncompressFileToMem(string inPath)
        {
            return Run(() => Archive.ReadAll(new GZipInputStream(Archive.Open(inPath))), new byte[0]);
        }

        public byte[] UncompressMemory(byte[] data)
        {
            return Run(() => Archive.ReadAll(new GZipInputStream(Archive.Open(data))), new byte[0]);
        }

        /// <summary>
        /// True when the whole file reads as gzip.
        /// </summary>
        public bool ExamineFile(string inPath)
        {
            return Run(() => Archive.ReadAll(new GZipInputStream(Archive.Open(inPath))) != null, false);
        }

        public byte[] ReadFile(string path)
        {
            return Run(() => File.ReadAllBytes(path), null);
        }

        public bool WriteFile(string path, byte[] data)
        {
            return Run(() => WriteAll(path, data), false);
        }

        public bool UnTarGz(string tgzPath, string destDir, bool noAbsolute)
        {
            return Run(() => Archive.Extract(Archive.Unpack(Archive.Open(tgzPath), "GZ"), destDir, null, noAbsolute) >= 0, false);
        }

        private static bool WriteAll(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
            return true;
        }
    }

    public class Bz2 : Component
    {
        /// <summary>
        /// Returns the uncompressed bytes, or an empty array when the file is not bzip2.
        /// </summary>
        public byte[] UncompressFileToMem(string inPath)
        {
            return Run(() => Archive.ReadAll(new BZip2InputStream(Archive.Open(inPath))), new byte[0]);
        }
    }

    /// <summary>
    /// Unix compress (.Z, LZW) reading; each call returns null on failure.
    /// </summary>
    public class UnixCompress : Component
    {
        public byte[] UncompressFileToMem(string inPath)
        {
            return Run(() => Archive.ReadAll(new LzwInputStream(Archive.Open(inPath))), null);
        }

        public byte[] UncompressMemory(byte[] data)
        {
            return Run(() => Archive.ReadAll(new LzwInputStream(Archive.Open(data))), null);
        }

        public bool UncompressFile(string inPath, string outPath)
        {
            return Run(() =>
            {
                File.WriteAllBytes(outPath, Archive.ReadAll(new LzwInputStream(Archive.Open(inPath))));
                return true;
            }, false);
        }

        public string UncompressFileToString(string inPath, string charset)
        {
            return Run(() => Encoding.GetEncoding(charset).GetString(Archive.ReadAll(new LzwInputStream(Archive.Open(inPath)))), null);
        }

        public string UncompressString(byte[] data, string charset)
        {
            return Run(() => Encoding.GetEncoding(charset).GetString(Archive.ReadAll(new LzwInputStream(Archive.Open(data)))), null);
        }
    }

    public class Zip : Component
    {
        private string zipPath;

        public bool OpenZip(string path)
        {
            return Run(() =>
            {
                using (new ZipFile(path))
                {
                    zipPath = path;
                }
                return true;
            }, false);
        }

        /// <summary>
        /// Returns the number of entries unzipped, or -1 on failure.
        /// </summary>
        public int Unzip(string dirPath)
        {
            return Run(() =>
            {
                new FastZip().ExtractZip(zipPath, dirPath, null);
                using (var zip = new ZipFile(zipPath))
                {
                    return (int)zip.Count;
                }
            }, -1);
        }
    }

    public class Rar : Component
    {
        private string rarPath;

        public bool Open(string path)
        {
            return Run(() =>
            {
                if (!RarArchive.IsRarFile(path))
                {
                    throw new InvalidDataException(path + " is not a RAR archive.");
                }
                rarPath = path;
                return true;
            }, false);
        }

        public bool Unrar(string dirPath)
        {
            return Run(() =>
            {
                using (var rar = RarArchive.Open(rarPath))
                {
                    rar.WriteToDirectory(dirPath, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                }
                return true;
            }, false);
        }
    }

    /// <summary>
    /// Byte-array compression: the original length (4 bytes, little-endian) and then the compressed data.
    /// Algorithm is "deflate" or "ppmd".
    /// </summary>
    public class Compression : Component
    {
        public string Algorithm { get; set; } = "deflate";

        public byte[] CompressBytes(byte[] data)
        {
            return Run(() =>
            {
                var output = new MemoryStream();
                output.Write(BitConverter.GetBytes(data.Length), 0, 4);
                using (Stream codec = Codec(output, true))
                {
                    codec.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }, null);
        }

        public byte[] DecompressBytes(byte[] data)
        {
            return Run(() =>
            {
                byte[] result = new byte[BitConverter.ToInt32(data, 0)];
                int done = 0, read = 1;
                using (Stream codec = Codec(new MemoryStream(data, 4, data.Length - 4), false))
                {
                    while (done < result.Length && (read = codec.Read(result, done, result.Length - done)) > 0)
                    {
                        done += read;
                    }
                }
                if (done < result.Length)
                {
                    throw new InvalidDataException("The compressed data ends early.");
                }
                return result;
            }, null);
        }

        private Stream Codec(Stream stream, bool compress)
        {
            switch (Algorithm.ToLowerInvariant())
            {
                case "ppmd":
                    return new PpmdStream(new PpmdProperties(), stream, compress);
                case "deflate":
                    return new DeflateStream(stream, compress ? CompressionMode.Compress : CompressionMode.Decompress, true);
                default:
                    throw new NotSupportedException("Unknown compression algorithm " + Algorithm);
            }
        }
    }

    /// <summary>
    /// A folder tree to walk; ChilkatUtils only sets where it starts and whether it recurses.
    /// </summary>
    public class DirTree
    {
        public string BaseDir { get; set; }

        public bool Recurse { get; set; }
    }
}
