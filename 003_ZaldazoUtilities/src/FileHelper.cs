/*
 * Gathers static file utilities for Windows: reading bytes or lines, stripping and splitting file
 * names, recognising compressed archives by their leading bytes, probing whether a file can be
 * opened, and looking up extension descriptions through the registry and the shell association
 * API. The Excel methods build an OLE DB connection string from the file extension. The count,
 * sheet-list, load and preview methods each open their own connection, query a bracketed worksheet
 * name and close it in finally. Before a full sheet is loaded, engine settings are rewritten in
 * both the 32- and 64-bit registry views. The only shared state is the static extension cache and
 * the list of registry paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Zaldazo.Utilities.Logging;
using Zaldazo.Utilities.Properties;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace Zaldazo.Utilities{
    public static class FileHelper
    {
        /// <summary>
        /// Flag values handed to AssocQueryString; they combine with bitwise OR, and Init_ByExeName
        /// and Open_ByExeName share the value 0x2.
        /// </summary>
        [Flags]
        public enum AssocF
        {
            Init_NoRemapCLSID = 0x1,
            Init_ByExeName = 0x2,
            Open_ByExeName = 0x2,
            Init_DefaultToStar = 0x4,
            Init_DefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixUps = 0x100,
            IgnoreBaseClass = 0x200,
            Init_IgnoreUnknown = 0x400
        }

        /// <summary>
        /// Starts at 1 and each later member counts up by one, so inserting or reordering members
        /// changes the number sent to the native call.
        /// </summary>
        public enum AssocStr
        {
            Command = 0x1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DDECommand,
            DDEIfExec,
            DDEApplication,
            DDETopic,
            InfoTip,
            QuickTip,
            TileInfo,
            ContentType,
            DefaultIcon,
            ShellExtension
        }

        /// <summary>
        /// Maps a dot-prefixed extension to its description. It is filled only when both registry
        /// steps in GetFriendlyNameFromExtension succeed, and keys compare case-sensitively, so
        /// ".TXT" and ".txt" are cached separately.
        /// </summary>
        private static Dictionary<string, string> extensionLookup = new Dictionary<string, string>();
        /// <summary>
        /// HKLM subkey paths whose Excel engine settings UpdateRegistryTypeGuessRows rewrites; a
        /// path missing on the machine is skipped.
        /// </summary>
        private static List<string> registryLocations = new List<string>()
        {
            "SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Excel",
            "SOFTWARE\\Microsoft\\Office\\12.0\\Access Connectivity Engine\\Engines\\Excel",
            "SOFTWARE\\Microsoft\\Office\\14.0\\Access Connectivity Engine\\Engines\\Excel",
            "SOFTWARE\\Microsoft\\Office\\15.0\\Access Connectivity Engine\\Engines\\Excel",
        };

        #region FileTypeVerification
            /// <summary>
            /// Used by FileExtentionInfo in two calls; with a null buffer it only reports the
            /// needed length through pcchOut.
            /// </summary>
            [DllImport("Shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] StringBuilder pszOut, [In][Out] ref uint pcchOut);

        public static string CleanFileName(string fileName, string replacement = ""){
            // Builds a regex character class from the platform's invalid file-name characters,
            // escaped so each is matched literally. The regex is rebuilt on every call.
            string pattern = string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars())));
            Regex reg = new Regex(pattern, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            // Each invalid character is replaced on its own, so the default "" deletes them; on
            // Windows "a:b?.txt" becomes "ab.txt".
            return reg.Replace(fileName, replacement);
        }

        public static byte[] ReadFile(string fileName){
            using(FileStream inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read)){
                // Length is cast to int, so the file size must fit in the int range.
                int fileLength = (int)inFile.Length;
                // An empty file gives null rather than an empty array, so callers must check for
                // null.
                if(fileLength < 1){
                    return null;
                }
                byte[] fileBytes = new byte[fileLength];
                inFile.Read(fileBytes, 0, fileLength);
                return fileBytes;
            }
        }

        public static string GetFileName(string filePath){
            string fileName = "";
            // Null or whitespace input returns "" instead of reaching Path, which keeps callers
            // free of null checks.
            if(!string.IsNullOrWhiteSpace(filePath)){
                fileName = Path.GetFileName(filePath);
            }
            return fileName;
        }

        public static string GetFileNameWithoutExtension(string filePath){
            string fileName = "";
            if(!string.IsNullOrWhiteSpace(filePath)){
                fileName = Path.GetFileNameWithoutExtension(filePath);
            }
            return fileName;
        }

        /// <summary>
        /// specify filepath or file name to return the extension
        /// </summary>
        public static string GetFileExtention(string filePath){
            string ext = "";
            // Path.GetExtension keeps only the last dot part, so "report.tar.gz" gives ".gz", and
            // a name with no dot gives "".
            if(!string.IsNullOrWhiteSpace(filePath)){
                ext = Path.GetExtension(filePath);
            }
            return ext;
        }

        /// <summary>
        /// Signatures are tried in a fixed order and the first match wins; each check reopens the
        /// file. A file shorter than a signature simply fails that check, and Unknown is returned
        /// when none match.
        /// </summary>
        public static CompressedFileType IdentifyCompressedFileType(string filePath){
            var fileType = CompressedFileType.Unknown;
            if(CheckSignature(filePath, 4, "50-4B-03-04")){
                fileType = CompressedFileType.Zip;
            }else if(CheckSignature(filePath, 3, "1F-8B-08")){
                fileType = CompressedFileType.GZip;
            }else if(CheckSignature(filePath, 3, "42-5A-68")){
                fileType = CompressedFileType.Tar;
            }else if(CheckSignature(filePath, 7, "52-61-72-21-1A-07-00")){
                fileType = CompressedFileType.Rar;
            }else if(CheckSignature(filePath, 4, "50-4B-05-06")){
                fileType = CompressedFileType.PkZip;
            }
            return fileType;
        }

        public static bool CheckSignature(string path, int size, string signature){
            using(FileStream fstream = new FileStream(path, FileMode.Open, FileAccess.Read)){
                // A file shorter than size cannot match, so no reading is done.
                if(fstream.Length < size) {
                    return false;
                }
                byte[] myBuffer = new byte[size];
                int totalBytesRead = size;
                int offset = 0;

                // Read may return fewer bytes than asked for, so the loop keeps filling the rest
                // of the buffer until size bytes are in.
                while(totalBytesRead > 0){
                    int bytesRead = fstream.Read(myBuffer, offset, totalBytesRead);
                    totalBytesRead -= bytesRead;
                    offset += bytesRead;
                }
                // BitConverter.ToString gives uppercase hex pairs joined by dashes, so a 3-byte
                // buffer reads like "AB-CD-EF". The ordinal comparison means a signature in
                // lowercase or without dashes never matches.
                string bhex = BitConverter.ToString(myBuffer);
                if(bhex == signature){
                    return true;
                }else{
                    return false;
                }
            }
        }

        /// <summary>
        /// Exposes the same resource text that GetFriendlyNameFromExtension returns when a lookup
        /// finds nothing.
        /// </summary>
        public static string UnknownString{get{ return Zaldazo.Utilities.Properties.Resources.Unknown; }}

        /// <summary>
        /// extension string should include a period at the beginning
        /// if not included, one will be added for you.
        /// </summary>
        public static string GetFriendlyNameFromExtension(string extension){
            string friendlyName = Resources.Unknown;
            if(!string.IsNullOrWhiteSpace(extension)){
                // "txt" and ".txt" are treated alike; the dot-prefixed form is used both for the
                // registry key and as the cache key.
                if(!extension.StartsWith(".")){
                    extension = string.Format(".{0}", extension);
                }
                // The lookup takes two steps. The extension key's default value names a second
                // class key, and that key's default value is the description.
                if(!extensionLookup.ContainsKey(extension)){
                    using(var regKey = Registry.ClassesRoot.OpenSubKey(extension)){
                        if(regKey != null){
                            var objVal = regKey.GetValue("");
                            if(objVal != null){
                                // If the second key is missing, has no subkeys or has no default
                                // value, this intermediate value is returned instead. It is not
                                // cached, so the registry is read again on the next call.
                                friendlyName = regKey.GetValue("").ToString();
                                if(!string.IsNullOrWhiteSpace(friendlyName)){
                                    using(var regKeyFileType = Registry.ClassesRoot.OpenSubKey(friendlyName)){
                                        if(regKeyFileType != null && regKeyFileType.SubKeyCount > 0){
                                            var objValFileType = regKeyFileType.GetValue("");
                                            if(objValFileType != null){
                                                friendlyName = regKeyFileType.GetValue("").ToString();
                                                // Only a full two-step success is cached; the
                                                // ContainsKey check above keeps Add from seeing a
                                                // duplicate key.
                                                extensionLookup.Add(extension, friendlyName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }else{
                    friendlyName = extensionLookup[extension];
                }
            }
            return friendlyName;
        }

        public static GerberFileType IdentifyGerberFileType(string filePath){
            var fileType = GerberFileType.Unknown;

            using(FileStream inFile = new FileStream(filePath, FileMode.Open, FileAccess.Read)){
                if(inFile.Length < 1){
                    return GerberFileType.Unknown;
                }
            }
            return fileType;
        }


        #endregion

        public static List<string> ReadAllLines(string path){
            var lines = new List<string>();
            // FileShare.ReadWrite lets this open a file that another process still holds open for
            // writing. An empty file yields an empty list.
            using(var Fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)){
                using(TextReader Tr = new StreamReader(Fs)){
                    // Read line by line.

                    string currentLine;
                    while((currentLine = Tr.ReadLine()) != null){
                        lines.Add(currentLine);
                    }
                }
            }
            return lines;
        }

        #region Verify File Access
        /// <summary>
        /// Attempts up to 100 opens, 100 ms apart (about 10 seconds in all). Only IOException
        /// causes a retry; any other exception, such as UnauthorizedAccessException, escapes to the
        /// caller. The probe really opens the file with the given mode, so modes like Create or
        /// Truncate change the file.
        /// </summary>
        public static bool VerifyFileAccess(string path, FileMode fileMode, FileAccess fileAccess, FileShare fileShare){
            var neededAccess = false;
            var errorCount = 0;

            do{
                try{
                    using(var FL = File.Open(path, fileMode, fileAccess, fileShare)){
                        neededAccess = true;
                        // The break leaves the loop from inside the using, so the stream is
                        // disposed before returning and the file is not kept open.
                        break;
                    }
                }catch(IOException){
                }
                //increment error count and wait for a little while
                errorCount += 1;
                Thread.Sleep(100);
            } while(!neededAccess && errorCount < 100);
            return neededAccess;
        }
        #endregion

        #region Excel file functions

        



        /// <summary>
        /// Specify file to open a connection to access
        /// additonal boolean will indicate if header row exists or not default false
        /// </summary>
        public static OleDbConnection BuildExcelConnection(string fileName, bool includeColumnHeader = false, bool importMode = false){

            //https://msdn.microsoft.com/en-us/library/ms141683.aspx

            string connStringEnd;
            // The extension match is case-sensitive, so "DATA.XLS" falls to the default "Excel
            // 12.0", as do .xlsb and any unknown extension.
            switch(GetFileExtention(fileName)){
                case ".xls":
                    connStringEnd = "Excel 8.0";
                    break;
                case ".xlsx":
                    connStringEnd = "Excel 12.0 Xml";
                    break;
                case ".xlsm":
                    connStringEnd = "Excel 12.0 Macro";
                    break;
                case ".xlsb":
                default:
                    connStringEnd = "Excel 12.0";
                    break;
            }
            // The engine tag fills {3} and comes first. For example, "a.xlsx" with a header and no
            // import mode gives Extended Properties="Excel 12.0 Xml; HDR=YES; ". Import mode
            // appends IMEX=1;ImportMixedTypes=Majority Type;.
            var connString = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};" +
                                           "Extended Properties=\"{3}; HDR={1}; {2}\"",
                                           fileName,
                                           includeColumnHeader ? "YES" : "NO",
                                           importMode ? "IMEX=1;ImportMixedTypes=Majority Type;" : "",
                                       connStringEnd);

            // Returned unopened; the caller opens it and owns its disposal.
            return new OleDbConnection(connString);
        }

        private static string EscapeWorksheetName(string worksheet){
            // Worksheet names are placed inside [ ] in SQL, so each ] is doubled to keep the
            // bracket closed; "Q1]x$" becomes "Q1]]x$", and null becomes "".
            return (worksheet ?? "").Replace("]", "]]");
        }

        /// <summary>
        /// Uses the default connection (HDR=NO, no IMEX), so a header row is counted as data. Any
        /// failure returns -1, with the message only written to the console.
        /// </summary>
        public static int ExcelRowCount(string fileName, string selectedWorksheet){
            var count = -1;
            using(var connExcel = BuildExcelConnection(fileName)){
                try{
                    connExcel.Open();
                    using(var cmdExcel = connExcel.CreateCommand()){
                        cmdExcel.CommandText = string.Format("SELECT COUNT(*) FROM [{0}]",
                                            EscapeWorksheetName(selectedWorksheet));

                        cmdExcel.Prepare();
                        // The cast expects an int scalar; any other type throws and is caught,
                        // which leaves the count at -1.
                        count = (int)cmdExcel.ExecuteScalar();
                    }
                }catch(Exception ex){
                    Console.WriteLine(ex.Message);
                }finally{
                    connExcel.Close();
                }
            }
            return count;
        }

        public static List<string> FindExcelWorkSheets(string fileName){
            var sheetNames = new List<string>();
            using(var connExcel = BuildExcelConnection(fileName)){
                try{
                    // There is no catch here, so open or schema errors reach the caller after
                    // finally closes the connection.
                    connExcel.Open();

                    DataTable excelSchema = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    foreach(DataRow row in excelSchema.Rows){
                        var name = Convert.ToString(row["TABLE_NAME"]);
                        // Keeps only the schema table names containing "$", returned unaltered, so
                        // they can be passed straight to the other methods' bracketed queries.
                        if(name.Contains("$")){
                            sheetNames.Add(name);
                        }
                    }
                }finally{
                    connExcel.Close();
                }
            }
            return sheetNames;
        }




        public static DataTable LoadExcelData(string fileName, string selectedWorksheet, bool includeColumnHeader = false, bool filterEmptyRows = true){
            var dt = new DataTable();

            //Work-around ensure that typeGuessRows registry values are correct
            //Guid 32 bit and 64 bit
            UpdateRegistryTypeGuessRows(RegistryView.Registry32);
            UpdateRegistryTypeGuessRows(RegistryView.Registry64);

            // Import mode is always on here, adding the IMEX settings to the connection string.
            using(var connExcel = BuildExcelConnection(fileName, includeColumnHeader, true)){
                try{
                    connExcel.Open();
                    using(var cmdExcel = connExcel.CreateCommand()){
                        cmdExcel.CommandText = string.Format("SELECT * FROM [{0}]", EscapeWorksheetName(selectedWorksheet));

                        cmdExcel.Prepare();
                        using(OleDbDataAdapter oda = new OleDbDataAdapter(cmdExcel)){
                            oda.Fill(dt);

                            // A row is kept when at least one field is neither DBNull nor
                            // whitespace text. A row of (DBNull, " ") is dropped, while (DBNull,
                            // "0") is kept.
                            if(filterEmptyRows && dt.Rows.Count > 0){
                                //filter all rows that are empty toss it back over
                                var rows = dt.AsEnumerable()
                                    .Where(row =>
                        row.ItemArray.Any(field => !(field is System.DBNull) && !string.IsNullOrWhiteSpace(field.ToString())));
                                // CopyToDataTable throws on an empty sequence, so Clone is used to
                                // keep the columns with no rows.
                                dt = rows.Any() ? rows.CopyToDataTable() : dt.Clone();
                            }
                        }
                    }
                }finally{
                    connExcel.Close();
                }
            }
            return dt;
        }

        /// <summary>
        /// For each path it opens the subkey writable, which needs rights to write HKLM. It writes
        /// a value only when the current one differs: TypeGuessRows to 0 and ImportMixedTypes to
        /// "Text".
        /// </summary>
        private static void UpdateRegistryTypeGuessRows(RegistryView regView){
            var dataValue = "Text";
            
            foreach(var loc in registryLocations){
                try{
                    using(RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView)){
                        if(localKey == null){
                            // A null base key ends the whole loop, not just the current path.
                            break;
                        }

                        using(RegistryKey key = localKey.OpenSubKey(loc, true)){
                            if(key == null){
                                continue;
                            }

                            // A missing value defaults to 1, so it is written as 0. A value stored
                            // as a non-int makes the cast throw, which skips the ImportMixedTypes
                            // step for that path.
                            int value = (int)key.GetValue("TypeGuessRows", 1);

                            if(value > 0){
                                key.SetValue("TypeGuessRows", 0, RegistryValueKind.DWord);
                            }

                            string data = (string)key.GetValue("ImportMixedTypes", "");
                            // The comparison ignores case, so an existing "text" is left alone.
                            if(string.Compare(data, dataValue, true) != 0){
                                key.SetValue("ImportMixedTypes", dataValue, RegistryValueKind.String);
                            }

                            key.Close();
                        }

                        localKey.Close();
                    }
                }catch(Exception ex){
                    // Each path's failure is logged on its own, and the loop goes on to the next
                    // path.
                    AppLog.Error(ex);
                }
            }
        }

        #endregion


        #region preview excel data

        /// <summary>
        /// Preview data from excel file specify file and worksheet
        /// Additional parameters specified the number of rows to sample and 
        /// if the file includes a column header -- default to include first row as data
        /// </summary>
        public static DataTable PreviewExcelData(string fileName,
                                                 string Worksheet,
                                                 int RowCount = 100,
                                                 bool includeColumnHeader = false){
            // Stays null when the file name or worksheet is blank, so callers must handle null.
            // Open or query errors are not caught and reach the caller.
            DataTable dt = null;

            if(!string.IsNullOrWhiteSpace(fileName) && !string.IsNullOrWhiteSpace(Worksheet)){
                using(var connExcel = BuildExcelConnection(fileName, includeColumnHeader, true)){
                    try{
                        connExcel.Open();
                        dt = new DataTable();
                        using(var cmdExcel = connExcel.CreateCommand()){
                            // One extra row is requested when a header is expected. RowCount 100
                            // with a header gives "SELECT TOP 101 * FROM [Sheet1$]"; a zero or
                            // negative count goes into the SQL unchanged.
                            cmdExcel.CommandText = string.Format("SELECT TOP {1} * FROM [{0}]",
                                                                 EscapeWorksheetName(Worksheet), includeColumnHeader ? RowCount + 1 : RowCount);

                            cmdExcel.Prepare();
                            using(OleDbDataReader dReader = cmdExcel.ExecuteReader()){
                                dt.Load(dReader);
                            }
                        }
                    }finally{
                        connExcel.Close();
                    }
                }
            }

            return dt;
        }

        #endregion

        #region Extension info

        public static bool HasExecutable(string extension){
            //nothing registered answers the "EXT File" placeholder
            var executable = FileExtentionInfo(AssocStr.Executable, extension);
            // Compares against the placeholder FileExtentionInfo returns when nothing is
            // registered. For example, an unregistered ".pdf" gives "PDF File" and so false. A
            // one-character extension gives "" and also false, and a null extension throws inside
            // FileExtentionInfo.
            return !string.IsNullOrWhiteSpace(executable) && executable != extension.Trim('.').ToUpper()+" File";
        }

        /// <summary>
        /// extension lookup types found here:
        ///     https://msdn.microsoft.com/en-us/library/windows/desktop/bb762686(v=vs.85).aspx
        /// Currently returns a formatted string
        /// </summary>
        public static string FileExtentionInfo(AssocStr assocStr, string extension, bool ignoreUnknown = true){
            // Checked before the dot is added, so both "x" and "." return "".
            if(extension.Length <= 1){
                return "";
            }

            if(!extension.StartsWith(".")){
                extension = string.Format(".{0}", extension);
            }

            // Verify is always set; ignoreUnknown adds Init_IgnoreUnknown.
            var verify = ignoreUnknown ? (AssocF.Init_IgnoreUnknown | AssocF.Verify) : AssocF.Verify;
            uint pcchOut = 0;
            // The first call passes a null buffer only to learn the required length.
            AssocQueryString(verify, assocStr, extension, null, null, ref pcchOut);
            
            // A zero length means nothing was reported, so a placeholder is built from the
            // uppercased extension: "docx" becomes "DOCX File".
            if(pcchOut == 0){
                return extension.Trim('.').ToUpper()+" File";
            }

            // The buffer is sized from the first call's length, and the second call fills it.
            var pszOut = new StringBuilder((int)pcchOut);
            AssocQueryString(verify, assocStr, extension, null, pszOut, ref pcchOut);
            return pszOut.ToString();
        }

        #endregion
    }


}
