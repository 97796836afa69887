/*
 * Builds a plain-text error report and tries to upload it to an FTP server. The report starts with
 * process, machine, user and memory details, followed by the exception text from
 * ExceptionStringBuilder. It is written to a file in the temp folder. A folder-create request and
 * an upload request are then sent over FTP, and the temp file is deleted in a finally block. Every
 * failure after the report text is built is caught and ignored, so callers get no signal of
 * whether the upload happened.
 */
namespace Zaldazo.Utilities
{
    #region Using Statements.
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using Microsoft.VisualBasic.Devices;
    #endregion

    /// <summary>
    /// UnexpectedErrorFileHelper.
    /// </summary>
    internal static class UnexpectedErrorFileHelper
    {
        /// <summary>
        /// Create error file on FTP and deletes it local.
        /// </summary>
        /// <param name="error">Exception.</param>
        /// <param name="dongleNumber">Current dongle number.</param>
        internal static void SendErrorToZaldazoFTP(Exception error, string dongleNumber)
        {
            // A null exception produces no report and no network traffic.
            if (error != null)
            {
                // These stay 0 in the report if no process object is returned.
                long workingSet = 0;
                long privateMemorySize64 = 0;
                long virtualMemorySize64 = 0;
                Process process = Process.GetCurrentProcess();
                if (process != null)
                {
                    workingSet = process.WorkingSet64;
                    privateMemorySize64 = process.PrivateMemorySize64;
                    virtualMemorySize64 = process.VirtualMemorySize64;
                }

                StringBuilder baseText = new StringBuilder();
                
                baseText.AppendLine("Application: " + Process.GetCurrentProcess().ProcessName);
                baseText.AppendLine("Dongle Number: " + dongleNumber);
                baseText.AppendLine("Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                baseText.AppendLine("Machine Name: " + Environment.MachineName);
                baseText.AppendLine("Domain Name: " + Environment.UserDomainName);
                baseText.AppendLine("User Name: " + Environment.UserName);
                baseText.AppendLine("OS Version: " + MachineInfo.GetOSFriendlyName());
                baseText.AppendLine("64 bit OS: " + Environment.Is64BitOperatingSystem);
                baseText.AppendLine("CLR Runtime Version: " + Environment.Version.ToString());
                baseText.AppendLine("Logical Processor Count: " + Environment.ProcessorCount);
                baseText.AppendLine("System Page Size: " + Environment.SystemPageSize);
                baseText.AppendLine("Working Set: " + workingSet);
                baseText.AppendLine("Private Memory: " + privateMemorySize64);
                baseText.AppendLine("Virtual Memory: " + virtualMemorySize64);

                // Use the Computer Info and cast to long for display as string.
                Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.ComputerInfo();
                baseText.AppendLine("Total Physical Memory: " + (long)info.TotalPhysicalMemory);
                baseText.AppendLine("Available Physical Memory: " + (long)info.AvailablePhysicalMemory);
                baseText.AppendLine("Total Virtual Memory: " + (long)info.TotalVirtualMemory);
                baseText.AppendLine("Available Virtual Memory: " + (long)info.AvailableVirtualMemory);

                // Two blank lines, a separator line and two more blank lines divide the system
                // details from the exception text.
                baseText.AppendLine();
                baseText.AppendLine();
                baseText.AppendLine(@"===================================");
                baseText.AppendLine();
                baseText.AppendLine();

                String textToSave = 
                    baseText.ToString() + ExceptionStringBuilder.BuildExceptionMessage(error, true);

                // Create the file name.
                DateTime now = DateTime.Now;
                // The name uses the culture-formatted short date and long time, which can contain
                // characters such as '/' or ':' that file names do not allow, so it is passed
                // through FileHelper.CleanFileName with "_" before use. Reports made within the
                // same second get the same name.
                string shortFileName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + "_Error_" + now.ToShortDateString() + "_" + now.ToLongTimeString() + ".txt";

                string fileName = FileHelper.CleanFileName(shortFileName, "_");

                string tempPath = Path.GetTempPath();
                // Plain concatenation works because Path.GetTempPath returns a path ending with a
                // directory separator.
                string fullPathAndFilename = tempPath + fileName;
                try
                {
                    // FileMode.CreateNew throws if a file of that name already exists; the outer
                    // catch then absorbs it and no upload is tried.
                    using (FileStream fileStream = new FileStream(fullPathAndFilename, FileMode.CreateNew, FileAccess.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(fileStream))
                        {
                            // The writer is closed before the upload, so the file length read
                            // later covers the full text.
                            writer.WriteLine(textToSave);
                        }
                    }

                    // Create the folder
                    FtpWebRequest ftpRequest = null;

                    // The username and password are static - shared between apps - no real reason to do otherwise.
                    string credentialsToUse = "<ftp-user>";
                    string keyToUse = "<ftp-password>";

                    // 2nd half of it.
                    const string FTP_FOLDER1 = "FLX Customer Errors";
                    const string FTP_FOLDER2 = "FLX Internal Errors";

                    // Folder for this guy.
                    string folderPath = @"ftp://ftp.vendor.example/" + FTP_FOLDER1;
                    // The target folder is picked by comparing the user's domain name with a fixed
                    // value: a match uses the second folder, anything else the first.
                    bool isInternalError = Environment.UserDomainName == "VENDORDOMAIN";
                    if (isInternalError)
                    {
                        folderPath = @"ftp://ftp.vendor.example/" + FTP_FOLDER2;
                    }
                    
                    try
                    {
                        // MakeDirectory fails when the folder already exists or the server does
                        // not answer within the 500 ms timeout; either way the failure is ignored
                        // and the upload below is still attempted.
                        ftpRequest = (FtpWebRequest)WebRequest.Create(folderPath);
                        ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                        ftpRequest.UseBinary = true;
                        ftpRequest.Proxy = null;
                        ftpRequest.Credentials = new NetworkCredential(credentialsToUse, keyToUse);
                        ftpRequest.Timeout = 500;
                        // Passive mode has the client open the data connection, and KeepAlive
                        // false closes the control connection after the request.
                        ftpRequest.UsePassive = true;
                        ftpRequest.KeepAlive = false;

                        // Connecting.
                        using (FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse())
                        {
                        }
                    }
                    catch (Exception)
                    {
                        // Sometimes this will fail. If that's the case, do nothing. The folder is already there.
                    }

                    // Now upload file.
                    try
                    {
                        // URI.
                        string path = folderPath + @"/" + FileHelper.GetFileName(fullPathAndFilename);

                        // Request 
                        ftpRequest = (FtpWebRequest)WebRequest.Create(path);
                        // UploadFile stores the bytes under the temp file's own name inside the
                        // chosen folder, with a 2000 ms timeout.
                        ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                        ftpRequest.UseBinary = true;
                        ftpRequest.Proxy = null;
                        ftpRequest.Credentials = new NetworkCredential(credentialsToUse, keyToUse);
                        ftpRequest.Timeout = 2000;
                        ftpRequest.UsePassive = true;
                        ftpRequest.KeepAlive = false;
                        // ContentLength comes from the file on disk, which is complete because the
                        // writer above was already closed.
                        ftpRequest.ContentLength = new FileInfo(fullPathAndFilename).Length;
                        using (Stream requestStream = ftpRequest.GetRequestStream())
                        {
                            using (FileStream fileStream = new FileStream(fullPathAndFilename, FileMode.Open))
                            {
                                byte[] buffer = new byte[4096];
                                int bytesRead = 0;
                                // The file goes to the request stream in 4096-byte chunks, and
                                // only the bytesRead count of each chunk is written, until Read
                                // returns 0 at end of file.
                                while ((bytesRead = fileStream.Read(buffer, 0, 4096)) != 0)
                                {
                                    requestStream.Write(buffer, 0, bytesRead);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Get rid of the temp file.
                    try
                    {
                        // Runs whether writing or uploading succeeded, so the report does not stay
                        // in the temp folder; File.Delete does not throw for a missing file, and
                        // any other error is swallowed so cleanup cannot raise an exception.
                        File.Delete(fullPathAndFilename);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
