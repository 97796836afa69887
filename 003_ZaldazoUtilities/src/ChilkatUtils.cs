/*
 * Wraps the Chilkat archive and compression components in static helpers. The Create* factories
 * construct a component and, for most types, unlock it with the matching code. The other helpers
 * build one inside a using block, run a single operation and copy the component's LastErrorText
 * into the shared LastError when it fails. Extraction helpers take destDir by ref, pass it to
 * TempDirectory and hand back that object's BaseDir, so callers must read destDir after the call.
 * Most byte-array overloads write the data to a temporary file, call the path overload and then
 * delete the file. Format probing tries gzip, bzip2, Unix .Z and plain tar in that order.
 */
using Chilkat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Zaldazo.Utilities
{
    public static class ChilkatUtils
    {
        /// <summary>
        /// Unlock codes handed to UnlockComponent by the Create* factories; the UnixCompress, Zip
        /// and Gzip factories all use UC_ZIP.
        /// </summary>
        public static readonly string UC_ZIP = "CHILKAT_ZIP_UNLOCK_CODE";
        public static readonly string UC_TAR = "CHILKAT_TAR_UNLOCK_CODE";
        public static readonly string UC_MAIL = "CHILKAT_MAIL_UNLOCK_CODE";
        public static readonly string UC_CRYPT = "CHILKAT_CRYPT_UNLOCK_CODE";
        public static readonly string UC_MHT = "CHILKAT_MHT_UNLOCK_CODE";
        public static readonly string UC_MIME = "CHILKAT_MIME_UNLOCK_CODE";
        public static readonly string UC_CHARSET = "CHILKAT_CHARSET_UNLOCK_CODE";
        public static readonly string UC_IMAP = "CHILKAT_IMAP_UNLOCK_CODE";
        public static readonly string UC_BOUNCE = "CHILKAT_BOUNCE_UNLOCK_CODE";
        public static readonly string UC_PFX = "CHILKAT_PFX_UNLOCK_CODE";
        public static readonly string UC_FTP2 = "CHILKAT_FTP2_UNLOCK_CODE";
        public static readonly string UC_HTTP = "CHILKAT_HTTP_UNLOCK_CODE";
        public static readonly string UC_HTML2XML = "CHILKAT_HTML2XML_UNLOCK_CODE";
        public static readonly string UC_XMP = "CHILKAT_XMP_UNLOCK_CODE";
        public static readonly string UC_RSA = "CHILKAT_RSA_UNLOCK_CODE";
        public static readonly string UC_DSA = "CHILKAT_DSA_UNLOCK_CODE";
        public static readonly string UC_SSHSFTP = "CHILKAT_SSH_UNLOCK_CODE";
        public static readonly string UC_DIFFHELL = "CHILKAT_DIFFIE_UNLOCK_CODE";
        public static readonly string UC_COMPRESS = "CHILKAT_COMPRESS_UNLOCK_CODE";
        public static readonly string UC_SOCKET = "CHILKAT_SOCKET_UNLOCK_CODE";

        /// <summary>
        /// Charset names for the charset parameters of the LZW string helpers, whose default is the
        /// same text as ENC_USASCII.
        /// </summary>
        public static readonly string ENC_USASCII = "us-ascii";
        public static readonly string ENC_UNICODE = "unicode";
        public static readonly string ENC_ISO8859_1 = "iso-8859-1";
        public static readonly string ENC_WIN1250 = "windows-1250";
        public static readonly string ENC_WIN1251 = "windows-1251";
        public static readonly string ENC_UTF8 = "utf-8";

        /// <summary>
        /// Static and shared by every helper: most reset it on entry and fill it from the
        /// component's LastErrorText on failure, so it only describes the most recent call and
        /// concurrent calls overwrite each other.
        /// </summary>
        public static string LastError = string.Empty;

        #region Unix Compression (.Z files)

        public static Chilkat.UnixCompress CreateUnixCompress()
        {
            // The returned component belongs to the caller, which should dispose it, as every
            // helper here does with a using block.
            Chilkat.UnixCompress u = new Chilkat.UnixCompress();
            u.UnlockComponent(ChilkatUtils.UC_ZIP);
            return u;
        }

        #endregion

        #region Tar

        /// <summary>
        /// Unlocked with UC_TAR; every tar helper below starts from this factory.
        /// </summary>
        public static Chilkat.Tar CreateTar()
        {
            Chilkat.Tar t = new Chilkat.Tar();
            t.UnlockComponent(ChilkatUtils.UC_TAR);
            return t;
        }

        #endregion

        #region DirTree

        public static Chilkat.DirTree CreateDirTree(string baseDir, bool recurse = true)
        {
            Chilkat.DirTree t = new Chilkat.DirTree();
            // Only the base folder and recursion flag are set; DirTree is not unlocked, and
            // recursion stays on unless the caller passes false.
            t.BaseDir = baseDir;
            t.Recurse = recurse;
            return t;
        }

        #endregion

        #region Zip

        public static Chilkat.Zip CreateZip()
        {
            Chilkat.Zip z = new Chilkat.Zip();
            z.UnlockComponent(ChilkatUtils.UC_ZIP);
            return z;
        }

        #endregion

        #region Rar

        public static Chilkat.Rar CreateRar()
        {
            // Unlike the other factories, the Rar component is returned without an UnlockComponent
            // call.
            return new Rar();
        }

        #endregion Rar

        #region GZip

        public static Gzip CreateGzip()
        {
            Gzip g = new Gzip();
            g.UnlockComponent(UC_ZIP);
            return g;
        }

        #endregion

        #region Compression

        public static Compression CreateCompression()
        {
            // Unlocked with UC_COMPRESS; the byte helpers at the end of the class set its
            // Algorithm after creation.
            Compression c = new Compression();
            c.UnlockComponent(UC_COMPRESS);
            return c;
        }

        #endregion

        #region Unix Z compression

        /// <summary>
        /// Read a .z file and convents its contents to a string.
        /// </summary>
        public static string LZWUncompressFileToString(string inFile, string charset = "us-ascii")
        {
            // Returns null when decompression fails and leaves the reason in LastError; charset
            // decides how the decompressed bytes are decoded into text.
            LastError = string.Empty;
            string s;
            using (UnixCompress uc = CreateUnixCompress())
            {
                s = uc.UncompressFileToString(inFile, charset);
                if (s == null)
                {
                    LastError = uc.LastErrorText;
                }
            }
            return s;
        }
 
        /// <summary>
        /// Reads a LZW compressed (.z) file and uncompresses its ocntents to a file.
        /// </summary>
        public static bool LZWUncompressFile(string inFile, string outFile)
        {
            bool success = true;
            LastError = string.Empty;
            using (UnixCompress uc = CreateUnixCompress())
            {
                // Returns false on failure with LastError set; on success LastError stays empty
                // from the reset above.
                if (!uc.UncompressFile(inFile, outFile))
                {
                    LastError = uc.LastErrorText;
                    success = false;
                }
            }
            return success;
        }
        /// <summary>
        /// Reads a LZW compressed (.z) file and uncompresses its ocntents to a memory stream.
        /// </summary>
        public static MemoryStream LZWUncompressFileToMem(string inFile)
        {
            LastError = string.Empty;
            byte[] bytes;
            using (UnixCompress uc = CreateUnixCompress())
            {
                // A null result means failure and returns null; otherwise the bytes are wrapped in
                // a new MemoryStream positioned at its start.
                bytes = uc.UncompressFileToMem(inFile);
                if (bytes == null)
                {
                    LastError = uc.LastErrorText;
                    return null;
                }
            }
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Uncompress a LZW compressed memory stream.
        /// </summary>
        public static MemoryStream LZWUncompressMemToMem(MemoryStream inStream)
        {
            LastError = string.Empty;
            byte[] bytes;
            using (UnixCompress uc = CreateUnixCompress())
            {
                // The whole stream is passed as one array whatever its position; the caller's
                // stream is left at position zero.
                inStream.Seek(0, SeekOrigin.Begin);
                bytes = uc.UncompressMemory(inStream.ToArray());
                if (bytes == null)
                {
                    LastError = uc.LastErrorText;
                    return null;
                }
            }

            return new MemoryStream(bytes);
        }
        /// <summary>
        /// Uncompresses a LZW compressed memory stream to a string.
        /// </summary>
        public static string LZWUncompressMemToString(MemoryStream inStream, string charset = "us-ascii")
        {
            LastError = string.Empty;
            string s;
            using (UnixCompress uc = CreateUnixCompress())
            {
                inStream.Seek(0, SeekOrigin.Begin);
                // The bytes are decoded with charset; a null result means failure and sets
                // LastError.
                s = uc.UncompressString(inStream.ToArray(), charset);
                if (s == null)
                {
                    LastError = uc.LastErrorText;
                }
            }
            return s;
        }


        #endregion

        #region Zip

        public static bool UnzipToFolder(string zipFile, ref string destDir)
        {
            bool status = true;
            // destDir is replaced by the BaseDir of a TempDirectory built from it, so the caller
            // learns which folder was actually used.
            var temp = new TempDirectory(destDir);
            {
                destDir = temp.BaseDir;
                // Create the zip (or Tar-gz) component or could simply untar or unzip
                // Depending on the situation. 
                using (Zip zip = CreateZip())
                {
                    // unzip is reporting <0
                    if ((zip.OpenZip(zipFile) == false) || (zip.Unzip(destDir) < 0))
                    {
                        status = false;
                    }
                }
                // When the file can't be opened as a zip or its extraction returns a negative
                // count, it is retried as a .tar.gz into the same folder, and the result is true
                // if either route works. This method never writes LastError.
                if (!status)
                {
                    using (Gzip gzip = ChilkatUtils.CreateGzip())
                    {
                        if (gzip.UnTarGz(zipFile, destDir, true))
                        {
                            status = true;
                        }
                    }
                }
            }
            return status;
        }
        
        public static bool IsZip(string zipFile)
        {
            bool status = true;

            using (Zip zip = ChilkatUtils.CreateZip())
            {
                // Only a failed open writes LastError; LastError is not cleared first, so after a
                // successful check it still holds any earlier message.
                if (zip.OpenZip(zipFile) == false)
                {
                    LastError = zip.LastErrorText;
                    status = false;
                }
            }
            return status;
        }

        #endregion

        #region GZip

        /// <summary>
        /// Zips a file.
        /// </summary>
        public static bool WriteGz(string inputFile, string outputFile)
        {
            bool success = true;
            LastError = string.Empty;
            using (Gzip g = ChilkatUtils.CreateGzip())
            {
                // Gzip-compresses inputFile into outputFile; returns false with LastError on
                // failure.
                if (!g.CompressFile(inputFile, outputFile))
                {
                    LastError = g.LastErrorText;
                    success = false;
                }
            }
            return success;
        }
        /// <summary>
        /// Read bytes from a file that is gzipped or not. 
        /// </summary>
        public static byte[] ReadBytes(string fileName)
        {
            LastError = string.Empty;
             byte[] bytes;
             using( Gzip g = ChilkatUtils.CreateGzip())
             {
                // Gunzip is tried first; when that yields no bytes the file is read raw, so a
                // gzipped file comes back decompressed and any other file comes back unchanged.
                bytes = g.UncompressFileToMem(fileName);
                if (!bytes.Any())
                {
                    bytes = g.ReadFile(fileName);
                    if (bytes == null)
                    { 
                        LastError = g.LastErrorText;
                    }
                }
            }
			return bytes;
        }
        /// <summary>
        /// Write a file - either with an compressed or uncompressed format.
        /// </summary>
        public static bool WriteBytes(string fileName, byte[] bytes, bool compress = false)
        {
            bool success = true;
            LastError = string.Empty;
            using (Gzip g = ChilkatUtils.CreateGzip())
            {
                // compress selects a gzip-compressed file; otherwise the bytes are written as they
                // are.
                if (compress)
                {
                    if (!g.CompressMemToFile(bytes, fileName))
                    {
                        LastError = g.LastErrorText;
                        success = false;
                    }
                }
                else
                {
                    if (!g.WriteFile(fileName, bytes))
                    {
                        LastError = g.LastErrorText;
                        success = false;
                    }
                }
            }
            return success;
        }
        public static bool IsGzip(string fileName)
        {
            LastError = string.Empty;
            bool isGzip;
            using( Gzip g = ChilkatUtils.CreateGzip())
            {
                // Returns the component's verdict on the file; LastError is cleared but never
                // filled here.
                isGzip = g.ExamineFile(fileName);
            }
            return isGzip;
        }

        #endregion

        #region Rar

        public static bool UnrarToFolder(string rarFile, ref string destDir)
        {
             bool success = true;
             var temp = new TempDirectory(destDir);
             {
                 // destDir comes back as the TempDirectory's BaseDir even if extraction fails.
                 destDir = temp.BaseDir;
                LastError = string.Empty;
                using (Rar r = ChilkatUtils.CreateRar())
                {
                    // Open must succeed before Unrar is attempted; a failure in either step puts
                    // the reason in LastError.
                    if ((!r.Open(rarFile)) || (r.Unrar(destDir) == false))
                    {
                        LastError = r.LastErrorText;
                        success = false;
                    }
                }
             }
            return success;
        }

        #endregion

        #region Untar

        public static bool Untar(string tarFile, ref string destDir)
        {
            bool success = true;
            TempDirectory temp = new TempDirectory(destDir);
            // destDir is rewritten before extraction, so it holds the temporary folder even when
            // the call fails.
            destDir = temp.BaseDir;
            LastError = string.Empty;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                // Absolute entry paths are made relative, so every entry lands under UntarFromDir.
                t.NoAbsolutePaths = true;
                t.UntarFromDir = destDir;
                // Untar returns the count of extracted entries and a negative value on failure;
                // only that failure path disposes the TempDirectory.
                if (t.Untar(tarFile) < 0)
                {
                    LastError = t.LastErrorText;
                    temp.Dispose();
                    success = false;
                }
            }
            return success;
        }
        public static string GetTarXml(string tarFile)
        {
            string xml = null;
            using (Tar tar = ChilkatUtils.CreateTar())
            {
                // A gzip-compressed tar is first decompressed to list.tar inside a temporary
                // directory and the plain tar is listed; the listing runs before the using block
                // disposes that directory.
                if (IsTarGZ(tarFile))
                {
                    using (Gzip g = ChilkatUtils.CreateGzip())
                    {
                        using(TempDirectory temp = new TempDirectory())
                        {
                            g.VerboseLogging = true;
                            string tarPath = Path.Combine(temp.BaseDir, "list.tar");
                            // If decompression fails, the returned string is the gzip
                            // LastErrorText, not a tar listing.
                            xml = g.UncompressFile(tarFile, tarPath) ? tar.ListXml(tarPath) : g.LastErrorText;
                        }
                    }
                }
                else
                {
                    xml = tar.ListXml(tarFile);
                }
            }
            return xml;
            
        }

        /// <summary>
        /// Same as the path overload, but parses the tar straight from memory with no temporary
        /// file.
        /// </summary>
        public static bool Untar(byte[] tarData, ref string destDir)
        {
            bool success = true;
            TempDirectory temp = new TempDirectory(destDir);
            destDir = temp.BaseDir;
            LastError = string.Empty;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                t.NoAbsolutePaths = true;
                t.UntarFromDir = destDir;
                if (t.UntarFromMemory(tarData) < 0)
                {
                    LastError = t.LastErrorText;
                    temp.Dispose();
                    success = false;
                }
            }
            return success;
        }
        public static bool UntarGZ(byte[] tgzData, ref string destDir)
        {
            // The data is written to a fresh temp file so the path overload can read it; the temp
            // file is deleted once that call returns.
            string tempFile = Path.GetTempFileName();
            using (var writer = new BinaryWriter(File.Open(tempFile, FileMode.Create)))
            {
                writer.Write(tgzData);
                writer.Flush();
            }
            {
                bool success = ChilkatUtils.UntarGZ(tempFile, ref destDir);
                File.Delete(tempFile);
                return success;
            }
        }
        public static byte[] UnzipGzToMemory(string gzFile)
        {
            LastError = string.Empty;
            byte[] resultBytes;
            using (Gzip g = ChilkatUtils.CreateGzip())
            {
                resultBytes = g.UncompressFileToMem(gzFile);
                // An empty result counts as failure and returns null, so a gzip holding zero bytes
                // is reported the same way as invalid input.
                if (resultBytes.Length == 0)
                {
                    LastError = g.LastErrorText;
                    resultBytes = null;
                }
            }
            return resultBytes;
        }
        public static byte[] UnzipGzToMemory(byte[] gzFile)
        {
            LastError = string.Empty;
            byte[] resultBytes;
            using (Gzip g = ChilkatUtils.CreateGzip())
            {
                // Same rule for in-memory data; IsTar(byte[]) relies on this null result to fall
                // back to the raw bytes.
                resultBytes = g.UncompressMemory(gzFile);
                if (resultBytes.Length == 0)
                {
                    LastError = g.LastErrorText;
                    resultBytes = null;
                }
            }
            return resultBytes;
        }

        public static bool UnzipGzToFile(string gzFile, string outputFile)
        {
            bool success = true;
            LastError = string.Empty;
            using (Gzip g = ChilkatUtils.CreateGzip())
            {
                // Returns the component's result directly; LastError is cleared but not filled on
                // failure.
                success = g.UncompressFile(gzFile, outputFile);
            }
            return success;
        }
        public static bool UntarGZ(string tgzFile, ref string destDir)
        {
            bool success = true;
            TempDirectory temp = new TempDirectory(destDir);
            destDir = temp.BaseDir;
            LastError = string.Empty;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                t.NoAbsolutePaths = true;
                t.UntarFromDir = destDir;
                // UntarGz reports success as a bool, unlike Untar's count; on failure the
                // TempDirectory is disposed and LastError is set.
                if (!t.UntarGz(tgzFile))
                {
                    LastError = t.LastErrorText;
                    temp.Dispose();
                    success = false;
                }
            }
            return success;
        }
        public static bool UntarBZ(byte[] tbzData, ref string destDir)
        {
            string tempFile = Path.GetTempFileName();
            using (var writer = new BinaryWriter(File.Open(tempFile, FileMode.Create)))
            {
                writer.Write(tbzData);
                writer.Flush();
            }
            {
                bool success = ChilkatUtils.UntarBZ(tempFile, ref destDir);
                File.Delete(tempFile);
                return success;
            }
        }
        public static bool UntarBZ(string tbzFile, ref string destDir)
        {
            bool success = true;
            TempDirectory temp = new TempDirectory(destDir);
            destDir = temp.BaseDir;
            LastError = string.Empty;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                t.NoAbsolutePaths = true;
                t.UntarFromDir = destDir;
                // Same flow as UntarGZ, with bzip2 decompression.
                if (!t.UntarBz2(tbzFile))
                {
                    LastError = t.LastErrorText;
                    temp.Dispose();
                    success = false;
                }
            }
            return success;
        }

        public static bool UntarZ(byte[] zData, ref string destDir)
        {
            string tempFile = Path.GetTempFileName();
            using (var writer = new BinaryWriter(File.Open(tempFile, FileMode.Create)))
            {
                writer.Write(zData);
                writer.Flush();
            }
            {
                bool success = ChilkatUtils.UntarZ(tempFile, ref destDir);
                File.Delete(tempFile);
                return success;
            }
        }

        public static bool UntarZ(string zFile, ref string destDir)
        {
            bool success = true;
            TempDirectory temp = new TempDirectory(destDir);
            destDir = temp.BaseDir;
            LastError = string.Empty;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                t.NoAbsolutePaths = true;
                t.UntarFromDir = destDir;
                // Same flow for Unix .Z compressed tars.
                if (!t.UntarZ(zFile))
                {
                    LastError = t.LastErrorText;
                    temp.Dispose();
                    success = false;
                }
            }
            return success;
        }

        #endregion

        #region Write Tar

        public static bool WriteTarGz(string tgzFile, params string[] directories)
        {
            bool success = true;
            LastError = string.Empty;
            using (Tar tar = ChilkatUtils.CreateTar())
            {
                // Any stops at the first directory that AddDirRoot rejects, so later directories
                // are never added and no archive is written; with no directories, the write runs
                // with no roots added.
                if (directories.Any(directory => !tar.AddDirRoot(directory)))
                {
                    LastError = tar.LastErrorText;
                    return false;
                }
                if (!tar.WriteTarGz(tgzFile))
                {
                    LastError = tar.LastErrorText;
                    success = false;
                }
            }
            return success;
        }

        public static bool WriteTar(string tarFile, params string[] directories)
        {
            bool success = true;
            LastError = string.Empty;
            using (Tar tar = ChilkatUtils.CreateTar())
            {
                // Same rule as WriteTarGz, but writes an uncompressed tar.
                if (directories.Any(directory => !tar.AddDirRoot(directory)))
                {
                    LastError = tar.LastErrorText;
                    return false;
                }
                if (!tar.WriteTar(tarFile))
                {
                    LastError = tar.LastErrorText;
                    success = false;
                }
            }
            return success;
        }

        #endregion

        #region List Tar File(s)

        public static string ListTarXml(string fileName)
        {
            LastError = string.Empty;
            string s;
            using (Tar tar = ChilkatUtils.CreateTar())
            {
                // A null listing means failure, with the reason in LastError.
                s = tar.ListXml(fileName);
                if (s == null)
                {
                    LastError = tar.LastErrorText;
                }
            }
            return s;


        }

        #endregion

        #region IsTarFile

        public static bool IsTar(byte[] fileBytes)
        {
            bool isTar = false;
            LastError = string.Empty;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                // Only analyze the bytes (plain or gzipped tar), untar nothing.
                t.UntarMatchPattern = " ";
                // Gunzip is tried first, and its null result falls back to the original bytes, so
                // plain and gzipped tars are both parsed; a non-negative count means the bytes
                // parsed as a tar. LastError is overwritten with the tar log even on success.
                if (t.UntarFromMemory(UnzipGzToMemory(fileBytes) ?? fileBytes) >= 0)
                {
                    isTar = true;
                }
                LastError = t.LastErrorText;
            }
            return isTar;
        }

        public static bool IsTar(string fileName)
        {
            // Probes in the fixed order GZ, BZ, Z, NONE, each with a new Tar component, and stops
            // at the first that succeeds.
            return IsTar(fileName, "GZ") || IsTar(fileName, "BZ") || IsTar(fileName, "Z") || IsTar(fileName, "NONE");
        }
        public static bool IsTar(string fileName, out string compression)
        {
            // compression names the first probe that succeeds, e.g. "GZ" for a gzipped tar; when
            // every probe fails it stays empty and the result is false.
            compression = "";
            if (IsTar(fileName, "GZ"))
            {
                compression = "GZ";
            }
            else if (IsTar(fileName, "BZ"))
            {
                compression = "BZ";
            }
            else if (IsTar(fileName, "Z"))
            {
                compression = "Z";
            }
            else if (IsTar(fileName, "NONE"))
            {
                compression = "NONE";
            }
            else
            {
                return false;
            }
            return true;
        }
        public static bool IsTar( string fileName, string compression)
        {
            bool isTar = false;
            LastError = string.Empty;
            using( Tar t = ChilkatUtils.CreateTar())
            {
                // We don't want any of the untar to match, we just want to analyze the file.
                t.UntarMatchPattern = " ";
                // Compressed kinds are probed by a real untar that matches nothing, while NONE
                // uses VerifyTar; any other string returns false with an explanatory LastError.
                switch (compression)
                {
                    case "GZ":
                        isTar = t.UntarGz(fileName);
                        break;
                    case "BZ":
                        isTar = t.UntarBz2(fileName);
                        break;
                    case "Z":
                        isTar = t.UntarZ(fileName);
                        break;
                    case "NONE":
                        isTar = t.VerifyTar(fileName);
                        break;
                    default:
                        LastError = "Invalid compression type passed to IsTar() method.";
                        break;

                }
            }
            return isTar;
        }

        #endregion

        #region UntarToMemory

        /// <summary>
        /// Untars a tarball to memory
        /// </summary>
        /// <param name="tarBytes">Bytes of Tar file (using bytes rather than file for FTP)</param>
        /// <param name="matchPattern">File within tar file to match for untar</param>
        /// <returns>byte[] of file if it exists within the Tar, otherwise null.</returns>
        public static byte[] UntarFileToMemory(byte[] tarBytes, string matchPattern)
        {
            LastError = string.Empty;
            byte[] result;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                // Only the first entry matching the pattern is returned; an empty result becomes
                // null, so an empty matching entry can't be told apart from a missing one.
                result = t.UntarFirstMatchingToMemory(tarBytes, matchPattern);
                if (result.Length == 0)
                {
                    LastError = t.LastErrorText;
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Untars a tarball to memory
        /// </summary>
        /// <param name="fileName">Tarball</param>
        /// <param name="matchPattern">File within tar file to match for untar</param>
        /// <returns>byte[] of file if it exists within the Tar, otherwise null.</returns>
        public static byte[] UntarFileToMemory(string fileName, string matchPattern)
        {
            byte[] retval = null;
            string compression;
            // The compression kind found by the probe decides how the file is read; a file that
            // fails every probe returns null at once.
            if (!ChilkatUtils.IsTar(fileName, out compression))
            {
                return null;
            }
            byte[] bytes = null;

            if (compression != "NONE")
            {
                // GZ uses gzip, BZ uses bzip2, and any other kind reaching here, which is Z, uses
                // Unix decompress, so the whole archive is decompressed into memory.
                using (Gzip g = ChilkatUtils.CreateGzip())
                using (Bz2 b = new Bz2())
                using (UnixCompress u = ChilkatUtils.CreateUnixCompress())
                {
                    //If compressed then uncompress to Memory as it won't match otherwise
                    bytes = compression == "GZ" ? g.UncompressFileToMem(fileName) : compression == "BZ" ? b.UncompressFileToMem(fileName) : u.UncompressFileToMem(fileName);
                }
            }

            //lets do some file I/O
            LastError = string.Empty;
            // LastError is cleared only here, after decompression, and any file or untar exception
            // is caught into it, so the method returns null instead of throwing.
            try
            {
                //If NONE Compression it was a standard tar file, so read file into memory
                if (bytes == null)
                {
                    // With NONE, bytes is still null, so the plain tar file is read from disk as
                    // it is.
                    bytes = File.ReadAllBytes(fileName);
                }
                // Empty input skips the untar and returns null without setting LastError.
                if (bytes.Length > 0) //We were able to read the bytes, so Untar the result
                {
                    using (Tar t = ChilkatUtils.CreateTar())
                    {
                        retval = t.UntarFirstMatchingToMemory(bytes, matchPattern);
                        if (retval.Length == 0)
                        {
                            LastError = t.LastErrorText;
                            retval = null; //We didn't get the file we were looking for...
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return retval;
        }

        /// <summary>
        /// Untars a file contained in a Tar ball to return it's bytes as a string.
        /// </summary>
        /// <param name="fileName">File Name of tarball</param>
        /// <param name="matchPattern">File within tar file to match for untar</param>
        /// <returns></returns>
        /// 
        public static string UntarFileToString(string fileName, string matchPattern)
        {
            byte[] bytes = ChilkatUtils.UntarFileToMemory(fileName, matchPattern);
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            // Bytes are decoded as ASCII, so any byte above 0x7F becomes a question mark in the
            // result.
            return new System.Text.ASCIIEncoding().GetString(bytes);
        }

        /// <summary>
        /// Untars a file contained in a Tar ball to return it's bytes as a string.
        /// </summary>
        /// <param name="tarData">Bytes of Tar file (using bytes rather than file for FTP)</param>
        /// <param name="matchPattern">File within tar file to match for untar</param>
        /// <returns></returns>
        /// 
        public static string UntarFileToString(byte[] tarData, string matchPattern)
        {
            string resultString = null;
            LastError = string.Empty; 
            byte[] bytes = null;
            // Don't store it with GZ compression, we're just going to untar it into it's bytes
            using (Tar t = ChilkatUtils.CreateTar())
            {
                // The data is handed to the tar component as it is, with no decompression step; an
                // empty match returns null with LastError set.
                bytes = t.UntarFirstMatchingToMemory(tarData, matchPattern);
                if (bytes.Length == 0)
                {
                    LastError = t.LastErrorText;
                    return null;
                }
            }

            // Convert result to string and return
            try
            {                
                // Decoding failures are caught into LastError and leave the result null.
                using (StreamReader sr = new StreamReader(new MemoryStream(bytes), new System.Text.ASCIIEncoding()))
                {
                    resultString = sr.ReadToEnd();
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return resultString;
        }

        #endregion //UntarFileToMemory
        #region Try Untar
        public static bool TryUntar(string fileName, string matchPattern, ref string destDir, string compression)
        {
            bool success = false;
            LastError = string.Empty;

            // Only entries matching matchPattern are extracted, into the TempDirectory folder
            // returned through destDir.
            TempDirectory temp = new TempDirectory(destDir);
            destDir = temp.BaseDir;
            using (Tar t = ChilkatUtils.CreateTar())
            {
                t.UntarFromDir = destDir;
                t.UntarMatchPattern = matchPattern;
                switch (compression)
                {
                    case "GZ":
                        success = t.UntarGz(fileName);
                        break;
                    case "BZ":
                        success = t.UntarBz2(fileName);
                        break;
                    case "Z":
                        success = t.UntarZ(fileName);
                        break;
                    case "NONE":
                        // With NONE the count decides success, so a valid tar in which nothing
                        // matches still returns true because Untar reports zero.
                        success = t.Untar(fileName) >= 0;
                        break;
                    default:
                        LastError = "Invalid compression type passed to IsTar() method.";
                        break;
                }
            }
            return success;

        }

        public static bool TryUntar(byte[] fileData, ref string destDir, string compression)
        {
            string fileName = Path.GetTempFileName();
            // The bytes are written uncompressed and then extracted with the named compression; &&
            // skips extraction when the write fails, and the temp file is deleted either way.
            bool success = WriteBytes(fileName, fileData, false) && TryUntar(fileName, ref destDir, compression);
            File.Delete(fileName);
            return success;
        }

        public static bool TryUntar(string fileName, ref string destDir, string compression)
        {
            bool success = false;
            LastError = string.Empty;
            // Dispatches to the matching extractor; an unknown compression name returns false with
            // a message in LastError.
            switch (compression)
            {
                case "GZ":
                    success = ChilkatUtils.UntarGZ(fileName, ref destDir);
                    break;
                case "BZ":
                    success = ChilkatUtils.UntarBZ(fileName, ref destDir);
                    break;
                case "Z":
                    success = ChilkatUtils.UntarZ(fileName, ref destDir);
                    break;
                case "NONE":
                    success = ChilkatUtils.Untar(fileName, ref destDir);
                    break;
                default:
                    LastError = "Invalid compression type passed to TryUntar() method.";
                    break;
            }
            return success;
        }

        public static bool TryUntar(byte[] fileData, ref string destDir)
        {
            bool success = false;
            string fileName = Path.GetTempFileName();
            if (WriteBytes(fileName, fileData))
            {
                // Kinds are tried in the order GZ, BZ, Z, NONE. Because destDir is passed by ref,
                // a failed attempt has already replaced it with its TempDirectory's BaseDir before
                // the next kind is tried, so later attempts build on that folder.
                success = ChilkatUtils.TryUntar(fileName, ref destDir, "GZ") || ChilkatUtils.TryUntar(fileName, ref destDir, "BZ") || ChilkatUtils.TryUntar(fileName, ref destDir, "Z") || ChilkatUtils.TryUntar(fileName, ref destDir, "NONE");
            }
            File.Delete(fileName);
            return success;
        }

        public static bool TryUntar(string fileName, ref string destDir)
        {
            // Same ordered fallback for a file on disk, with the same effect on destDir.
            return ChilkatUtils.TryUntar(fileName, ref destDir, "GZ") || ChilkatUtils.TryUntar(fileName, ref destDir, "BZ") || ChilkatUtils.TryUntar(fileName, ref destDir, "Z") || ChilkatUtils.TryUntar(fileName, ref destDir, "NONE");
        }
        public static bool TryUntar(string fileName, string matchPattern, ref string destDir)
        {
            // Ordered fallback restricted to entries matching matchPattern.
            return ChilkatUtils.TryUntar(fileName,  matchPattern, ref destDir, "GZ") || ChilkatUtils.TryUntar(fileName,  matchPattern, ref destDir, "BZ") || ChilkatUtils.TryUntar(fileName, matchPattern, ref destDir, "Z") || ChilkatUtils.TryUntar(fileName, matchPattern, ref destDir, "NONE");
        }
        #endregion //TryUntar
        #region IsFunctions
        public static bool IsTarGZ(string fileName)
        {
            // A cheap check of the first three bytes runs first; only a file whose leading bytes
            // match goes on to the full untar probe.
            return FileHelper.CheckSignature(fileName, 3, "1F-8B-08") && IsTar(fileName, "GZ");
        }
        public static bool IsTarBZ(string fileName)
        {
            return FileHelper.CheckSignature(fileName, 3, "42-5A-68") && IsTar(fileName, "BZ");
        }
        public static bool IsTarZ(string fileName)
        {
            // Here only two leading bytes are compared before the probe.
            return FileHelper.CheckSignature(fileName, 2, "1F-9D") && IsTar(fileName, "Z");
        }
        #endregion
        #region Compression

        public static byte[] CompressBytes(byte[] data)
        {
            byte[] retval = null;
            LastError = string.Empty;
            using (Compression c = ChilkatUtils.CreateCompression())
            {
                // The algorithm must be the same in CompressBytes and DecompressBytes, so data
                // compressed here only round-trips through DecompressBytes below; a null result
                // sets LastError.
                c.Algorithm = "ppmd"; //Using a more modern Algorithm than the default of Deflate

                if ((retval = c.CompressBytes(data)) == null)
                {
                    LastError = c.LastErrorText;
                }
            }
            return retval;
        }

        public static byte[] DecompressBytes(byte[] compressedData)
        {
            byte[] retval = null;
            LastError = string.Empty;
            using (Compression c = ChilkatUtils.CreateCompression())
            {
                c.Algorithm = "ppmd"; //Using a more modern Algorithm than the default of Deflate
                // Expects data produced by CompressBytes, since both set the same algorithm;
                // returns null on failure with LastError set.
                if ((retval = c.DecompressBytes(compressedData)) == null)
                {
                    LastError = c.LastErrorText;
                }
            }
            return retval;
        }
        #endregion

    }
}
