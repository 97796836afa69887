/*
 * Prints and inspects label files for two label engines: BarTender, through the
 * Seagull.BarTender.Print engine, and NiceLabel, through NiceLabel6WR's NiceApp. The file
 * extension picks the engine: .btw for BarTender and .lbl for NiceLabel. Whether an engine is
 * installed is decided by searching the DisplayName values under the Windows Uninstall registry
 * key, in both the 64-bit and 32-bit views. To print, the label bytes are written to a uniquely
 * named temp file under local application data. The file is then opened in the engine, fields,
 * printer and quantity are applied, and the job is printed, with the temp file deleted in a
 * finally block. Outcomes are reported through BarcodePrintingResult rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using Seagull.BarTender.Print;
using NiceLabel6WR;

namespace Zaldazo.Utilities
{
    public static class LabelingUtilities
    {
        /// <summary>
        /// Returns the installed printer names sorted with the default string comparer. The list is
        /// empty if there are none, or if querying the spooler throws; in that case a warning is
        /// logged.
        /// </summary>
        public static List<string> GetPrinterNames()
        {
            var printerNameList = new List<string>();
            try
            {
                PrinterSettings.StringCollection printers = PrinterSettings.InstalledPrinters;
                if (printers != null && printers.Count > 0)
                {
                    printerNameList.AddRange(printers.OfType<string>().OrderBy(p => p));
                }
            }
            catch (Exception ex)
            {
                // When there is no inner exception, the log line ends with "No printers found." in
                // place of an inner message.
                Logging.AppLog.Warn($"Exception thrown in Zaldazo.Utilities.LabelingUtilities.GetPrinterNames() when requiring information from Print Spooler service: { ex.Message } {(ex.InnerException != null ? ex.InnerException.Message : "No printers found.")}");
                printerNameList = new List<string>();
            }
            return printerNameList;
        }
        /// <summary>
        /// Returns true only when the file exists, its extension is .btw or .lbl, and the matching
        /// engine is installed. In every other case it returns false with an empty list. The
        /// extension match ignores case, so ".BTW" is accepted.
        /// </summary>
        public static bool ParseLabelFile(string fileName, out List<string> parsedItems)
        {
            parsedItems = new List<string>();
            bool successfulParse = false;
            if (File.Exists(fileName))
            {
                string extension = Path.GetExtension(fileName);
                if (extension.Equals(".btw", StringComparison.OrdinalIgnoreCase))
                {
                    if (GetIsBarTenderInstalled())
                    {
                        parsedItems = ParseBTWFields(fileName);
                        successfulParse = true;
                    }
                }
                else if (extension.Equals(".lbl", StringComparison.OrdinalIgnoreCase))
                {
                    if (GetIsNiceLabelInstalled())
                    {
                        //We have located the Nice Label file.
                        parsedItems = ParseNiceLabelFields(fileName);
                        successfulParse = true;
                    }
                }
            }
            return successfulParse;
        }
        /// <summary>
        /// Any extension other than .lbl, including none, maps to Bartender. fileName must not be
        /// null, because Path.GetExtension then returns null and Equals is called on it.
        /// </summary>
        public static BarcodeSoftwareType GetBarcodeSofwareType(string fileName)
        {
            BarcodeSoftwareType barcodeSoftwareType;
            var extension = Path.GetExtension(fileName);
            if (extension.Equals(".btw", StringComparison.OrdinalIgnoreCase))
            {
                barcodeSoftwareType = BarcodeSoftwareType.Bartender;
            }
            else if (extension.Equals(".lbl", StringComparison.OrdinalIgnoreCase))
            {
                barcodeSoftwareType = BarcodeSoftwareType.NiceLabel;
            }
            else
            {
                barcodeSoftwareType = BarcodeSoftwareType.Bartender;
            }
            return barcodeSoftwareType;
        }

        /// <summary>
        /// Any labelType other than Bartender is routed to the NiceLabel printer, so an unsupported
        /// value reaches PrintNiceFile.
        /// </summary>
        public static BarcodePrintingResult PrintLabelFile(byte[] byteArray, BarcodeSoftwareType labelType, Dictionary<string, string> fieldMappings, string printerName = "", int? quantity = null)
        {
            if (labelType == BarcodeSoftwareType.Bartender)
            {
                return PrintBTWFile(byteArray, fieldMappings, printerName, quantity);
            }
            return PrintNiceFile(byteArray, fieldMappings, printerName, quantity);
        }
        /// <summary>
        /// Starts from Success and downgrades to Error with a resource message when the engine is
        /// not found. Any type other than Bartender or NiceLabel is reported as not supported.
        /// </summary>
        public static BarcodePrintingResult GetBarcodeSoftwareInstalled(BarcodeSoftwareType labelType)
        {
            BarcodePrintingResult result = new BarcodePrintingResult();
            result.ResultType = BarcodeResult.Success;
            if (labelType == BarcodeSoftwareType.Bartender)
            {
                if (!GetIsBarTenderInstalled())
                {
                    result.ResultType = BarcodeResult.Error;
                    result.Message = Properties.Resources.LabelingUtilities_BartenderNotInstalled;
                }
            }
            else if (labelType == BarcodeSoftwareType.NiceLabel)
            {
                if (!GetIsNiceLabelInstalled())
                {
                    result.ResultType = BarcodeResult.Error;
                    result.Message = Properties.Resources.LabelingUtilities_NiceLabelNotInstalled;
                }
            }
            else
            {
                result.ResultType = BarcodeResult.Error;
                result.Message = Properties.Resources.LabelingUtilities_NotSupported;
            }
            return result;
        }
        /// <summary>
        /// Only BarTender documents are read. For any other type, or when byteArray is null, the
        /// result is an empty Size with zero width and height.
        /// </summary>
        public static Size GetPageSizeOfDocumentFromByteArray(byte[] byteArray, BarcodeSoftwareType barcodeSoftwareType)
        {
            Size paperSize = new Size();
            if (barcodeSoftwareType == BarcodeSoftwareType.Bartender)
            {
                // The size is captured inside the callback because the callback runs while the
                // document is still open in the engine.
                GetLabelFormatDocumentFromByteArray(byteArray, labelDoc => paperSize = new Size(labelDoc.PageSetup.PaperWidth, labelDoc.PageSetup.PaperHeight));
            }
            return paperSize;
        }

        /// <summary>
        /// The 64-bit view is searched first and the 32-bit view only on a miss, so software
        /// registered under either view is found.
        /// </summary>
        private static bool GetIsBarcodeSoftwareInstalled(string searchString)
        {
            bool isInstalled = false;
            //Check registry with 64 bit view
            isInstalled = CheckRegistryForSoftware(RegistryView.Registry64, searchString);

            //If not found, check the 32 bit registry view
            if (!isInstalled)
            {
                isInstalled = CheckRegistryForSoftware(RegistryView.Registry32, searchString);
            }
            return isInstalled;
        }
        /// <summary>
        /// The match is case-insensitive and by substring on DisplayName. For example, a
        /// searchString of "BARTENDER" matches any product whose display name contains "BarTender".
        /// A missing Uninstall key is treated as having no subkeys, which gives false.
        /// </summary>
        private static bool CheckRegistryForSoftware(RegistryView view, string searchString)
        {
            bool isInstalled = false;
            const string registryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            {
                using (RegistryKey key = rk.OpenSubKey(registryPath))
                {
                    foreach (string keyName in key?.GetSubKeyNames() ?? new string[0])
                    {
                        var subKey = key.OpenSubKey(keyName);
                        try
                        {
                            //If software is installed, this will not be null.
                            if (subKey.GetValue("DisplayName") != null
                                && subKey.GetValue("DisplayName").ToString().ToUpper().Contains(searchString.ToUpper()))
                            {
                                isInstalled = true;
                                // Breaking out still runs the finally block below, so the matched
                                // subkey is disposed before the method returns.
                                break;
                            }
                        }
                        finally
                        {
                            if (subKey != null)
                            {
                                subKey.Dispose();
                            }
                        }
                    }
                }
            }
            return isInstalled;
        }
        /// <summary>
        /// Opens label bytes in a temporary BarTender engine and hands the opened document to
        /// readDocument. Callers should read what they need inside that callback. It returns null
        /// when byteArray is null. Exceptions from writing the file or from the engine propagate,
        /// because there is only a finally block and no catch.
        /// </summary>
        public static LabelFormatDocument GetLabelFormatDocumentFromByteArray(byte[] byteArray, Action<LabelFormatDocument> readDocument = null)
        {
            LabelFormatDocument labelDocument = null;

            //Make sure the Btw we are working with is not null
            if (byteArray != null)
            {
                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // A new GUID in the file name gives each call its own temp file, so concurrent
                // calls do not overwrite each other's label.
                var filePath = $"{localAppData}\\{"ZaldazoTemp"}{Guid.NewGuid()}.btw";

                try
                {
                    File.WriteAllBytes(filePath, byteArray);
                    //Check file is now on our Temp location
                    if (File.Exists(filePath))
                    {
                        using (Engine btEngine = new Engine(true))
                        {
                            labelDocument = btEngine.Documents.Open(filePath);
                            //Read the document while it is open: stopping the engine closes it, and its file is deleted below
                            readDocument?.Invoke(labelDocument);
                            btEngine.Stop();
                        }
                    }
                }
                finally
                {
                    // Runs whether or not opening or reading failed, so the temp copy never
                    // outlives the call.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
            return labelDocument;

        }
        /// <summary>
        /// Returns the names of the document's SubStrings, which are the field names that
        /// PrintBTWFile can fill from fieldMappings. The document is closed without saving.
        /// </summary>
        private static List<string> ParseBTWFields(string filePath)
        {
            List<string> parsedItems = new List<string>();
            //Make sure path exists
            if (File.Exists(filePath))
            {
                using (var btEngine = new Engine(true))
                {
                    var labelDocument = btEngine.Documents.Open(filePath);
                    parsedItems.AddRange(labelDocument.SubStrings.Select(s => s.Name));
                    labelDocument.Close(SaveOptions.DoNotSaveChanges);
                    btEngine.Stop();
                }
            }
            return parsedItems;
        }
        /// <summary>
        /// Requires BarTender to be installed and byteArray to be non-null; otherwise it returns
        /// Error without touching the disk. When printing succeeds, ResultType is never assigned
        /// here, so it keeps its default value.
        /// </summary>
        private static BarcodePrintingResult PrintBTWFile(byte[] byteArray, Dictionary<string, string> fieldMappings, string printerName, int? quantity)
        {
            BarcodePrintingResult result = new BarcodePrintingResult();
            if (!GetIsBarTenderInstalled())
            {
                result.Message = Properties.Resources.LabelingUtilities_BartenderNotInstalled;
                result.ResultType = BarcodeResult.Error;
                return result;
            }

            if (byteArray != null)
            {
                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var filePath = $"{localAppData}\\{"ZaldazoTemp"}{Guid.NewGuid()}.btw";

                try
                {
                    Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Writing temp BTW File");
                    File.WriteAllBytes(filePath, byteArray);

                    //Check file is now on our Temp location
                    if (File.Exists(filePath))
                    {
                        //Create new instance of the BarTender Engine
                        Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Launching BarTender engine");
                        using (Engine btEngine = new Engine(true))
                        {
                            // The job proceeds only when the engine reports a connected license
                            // server; otherwise the result is Error with the license message.
                            if (btEngine.LicenseServer.IsConnected)
                            {
                                Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - BarTender opening BTW file");
                                LabelFormatDocument labelDocument = btEngine.Documents.Open(filePath);

                                Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Mapping BTW fields");
                                if (fieldMappings != null)
                                {
                                    // Mappings with blank values are skipped, so the template
                                    // keeps its own value for those fields. Keys that match no
                                    // SubString name are ignored, and the name comparison is
                                    // case-sensitive.
                                    foreach (var btField in fieldMappings.Keys)
                                    {
                                        if (!string.IsNullOrWhiteSpace(fieldMappings[btField]))
                                        {
                                            SubString fieldToUpdate = labelDocument.SubStrings.FirstOrDefault(s => s.Name.Equals(btField));
                                            if (fieldToUpdate != null)
                                            {
                                                fieldToUpdate.Value = fieldMappings[btField];
                                            }
                                        }
                                    }
                                }
                                if (!string.IsNullOrWhiteSpace(printerName))
                                {
                                    Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Setting printer name to {printerName}");
                                    labelDocument.PrintSetup.PrinterName = printerName;
                                }
                                // A null, zero or negative quantity leaves the template's own copy
                                // count unchanged.
                                if (quantity != null && quantity.Value > 0)
                                {
                                    Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Setting quantity to {quantity.Value}");
                                    labelDocument.PrintSetup.IdenticalCopiesOfLabel = quantity.Value;
                                }
                                Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Printing BTW file");
                                Messages messages;
                                Result btResult = labelDocument.Print("BarTender label", out messages);
                                var errorMessage = "";
                                // Every engine message is logged, but only Error-severity texts
                                // are collected. For example, two errors "A" and "B" become "A,
                                // B".
                                foreach (Message message in messages)
                                {
                                    if (message.Severity == MessageSeverity.Error)
                                    {
                                        if (string.IsNullOrWhiteSpace(errorMessage))
                                        {
                                            errorMessage = message.Text;
                                        }
                                        else
                                        {
                                            errorMessage = errorMessage + ", " + message.Text;
                                        }
                                    }
                                    Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Print Message - category: {message.Category}, id: {message.ID}, text: {message.Text}");
                                }
                                // Error messages from the engine downgrade the outcome to Warning,
                                // not Error. btResult is only logged and does not change the
                                // result.
                                if (!string.IsNullOrWhiteSpace(errorMessage))
                                {
                                    result.Message = errorMessage;
                                    result.ResultType = BarcodeResult.Warning;
                                }
                                Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - BarTender print result: {btResult}");
                            }
                            else
                            {
                                result.ResultType = BarcodeResult.Error;
                                result.Message = Properties.Resources.LabelingUtilities_BartenderLicenseServerError;
                            }
                            Logging.AppLog.Info($"LabelingUtilities.PrintBTWFile - Stopping BarTender engine");
                            // Stopping without saving keeps the field values and printer changes
                            // out of the template bytes the caller holds.
                            btEngine.Stop(SaveOptions.DoNotSaveChanges);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.AppLog.Error($"LabelingUtilities.PrintBTWFile - {ex.Message}");
                    result.Message = ex.Message;
                    result.ResultType = BarcodeResult.Error;
                }
                finally
                {
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
            else
            {
                // A null byte array is reported with the file-not-found resource message.
                result.Message = Properties.Resources.LabelingUtilities_FileNotFound;
                result.ResultType = BarcodeResult.Error;
            }
            return result;
        }
        private static bool GetIsBarTenderInstalled()
        {
            return GetIsBarcodeSoftwareInstalled("BARTENDER");
        }


        /// <summary>
        /// NiceLabel variable indexes run from 1 to the count inclusive, so a label with 3
        /// variables is read at indexes 1, 2 and 3.
        /// </summary>
        private static List<string> ParseNiceLabelFields(string filePath)
        {
            List<string> parsedItems = new List<string>();
            //Make sure path exists
            if (File.Exists(filePath))
            {
                var niceLabel = new NiceLabel6WR.NiceApp();
                int labelHandle = niceLabel.LabelOpen(filePath);
                var varCount = niceLabel.LabelGetVarCount(labelHandle);
                for (int i = 1; i <= varCount; i++)
                {
                    parsedItems.Add(niceLabel.LabelGetVarName(labelHandle, i));
                }
                niceLabel.LabelClose(labelHandle);
            }
            return parsedItems;
        }
        /// <summary>
        /// Follows the same outline as PrintBTWFile, but every failure inside the try is raised as
        /// an exception and turned into an Error result by the outer catch. There is no Warning
        /// outcome on this path.
        /// </summary>
        private static BarcodePrintingResult PrintNiceFile(byte[] byteArray, Dictionary<string, string> fieldMappings, string printerName, int? quantity)
        {
            BarcodePrintingResult result = new BarcodePrintingResult();
            if (!GetIsNiceLabelInstalled())
            {
                result.Message = Properties.Resources.LabelingUtilities_NiceLabelNotInstalled;
                result.ResultType = BarcodeResult.Error;
                return result;
            }

            if (byteArray != null)
            {
                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var filePath = $"{localAppData}\\{"ZaldazoTemp"}{Guid.NewGuid()}.lbl";

                try
                {
                    Logging.AppLog.Info($"LabelingUtilities.PrintNiceFile - Writing temp NiceLabel File");
                    File.WriteAllBytes(filePath, byteArray);

                    //Check file is now on our Temp location
                    if (File.Exists(filePath))
                    {
                        Logging.AppLog.Info($"LabelingUtilities.PrintNiceFile - Launching NiceLabel6WR NiceApp");
                        var niceApp = new NiceLabel6WR.NiceApp();
                        if (niceApp != null)
                        {
                            var testConnResult = niceApp.TestConnection();
                            if (testConnResult)
                            {
                                // Starts at -1 so that the finally block has a value to pass to
                                // LabelClose even when LabelOpen throws.
                                var labelHandle = -1;
                                try
                                {
                                    Logging.AppLog.Info($"LabelingUtilities.PrintNiceFile - Opening Label");
                                    labelHandle = niceApp.LabelOpen(filePath);
                                    if (!string.IsNullOrWhiteSpace(printerName))
                                    {
                                        niceApp.LabelSetPrinter(labelHandle, printerName);
                                    }
                                    Logging.AppLog.Info($"LabelingUtilities.PrintNiceFile - Setting Field Mappings");
                                    if (fieldMappings != null)
                                    {
                                        foreach (var niceField in fieldMappings.Keys)
                                        {
                                            if (!string.IsNullOrWhiteSpace(fieldMappings[niceField]))
                                            {
                                                // The return value of LabelSetVar is not checked, so
                                                // a field name the label lacks does not stop
                                                // printing.
                                                var setResult = niceApp.LabelSetVar(labelHandle, niceField, fieldMappings[niceField], 0, 0);
                                            }
                                        }
                                    }
                                    // A null, zero, negative or 1 quantity prints "1" copy. A
                                    // quantity of 5 is passed as the string "5".
                                    var quantityToPrint = (quantity != null && quantity.Value > 1) ? quantity.Value.ToString() : "1";
                                    var printResult = niceApp.LabelPrint(labelHandle, quantityToPrint);
                                    if (!printResult)
                                    {
                                        // ErrorMessage is preferred, and DetailedMessage is the
                                        // fallback. Throwing here sends the text to the outer
                                        // catch, which reports it as an Error.
                                        var errorMessage = !string.IsNullOrWhiteSpace(niceApp.ErrorMessage) ? niceApp.ErrorMessage : niceApp.DetailedMessage;
                                        throw new Exception(errorMessage);
                                    }
                                }
                                finally
                                {
                                    // Closing the label and freeing NiceApp happen in a finally
                                    // block, so they run after both a successful print and a
                                    // failed one.
                                    niceApp.LabelClose(labelHandle);
                                    niceApp.Free();
                                }
                            }
                            else//We could not connect to the application
                            {
                                throw new Exception("NiceLabel App refused connection");
                            }
                        }
                        else//We did not load the application
                        {
                            throw new Exception("NiceLabel App not loaded");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.AppLog.Error($"LabelingUtilities.PrintNiceFile - {ex.Message}");
                    result.Message = ex.Message;
                    result.ResultType = BarcodeResult.Error;
                }
                finally
                {
                    // Deletes the temp .lbl copy on every path, including errors raised by
                    // NiceApp.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
            else
            {
                result.Message = Properties.Resources.LabelingUtilities_FileNotFound;
                result.ResultType = BarcodeResult.Error;
            }
            return result;
        }
        private static bool GetIsNiceLabelInstalled()
        {
            return GetIsBarcodeSoftwareInstalled("NICELABEL");
        }
    }
    /// <summary>
    /// Carries one print or installation check outcome. Message stays null unless a failure or
    /// warning sets it.
    /// </summary>
    public class BarcodePrintingResult
    {
        private BarcodeResult resultType;
        public string Message { get; set; }
        public BarcodeResult ResultType { get => resultType; set => resultType = value; }
    }
}
