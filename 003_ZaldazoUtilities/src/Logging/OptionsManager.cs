/*
 * Keeps the logging configuration stored under a registry key in HKEY_LOCAL_MACHINE. That
 * configuration covers a log folder path, disk-space and SQL-time thresholds, rollover settings
 * and an unmanaged-code flag. For each of four log types (App, Soap, Sql, Svc) it also holds an
 * enabled flag, a LogFormat and a ModuleArray of per-module levels. The constructor loads
 * everything from the registry, the properties edit that in-memory copy, and Update writes it
 * back, pruning module subkeys no longer in the arrays; SaveProfile and LoadProfile move most of
 * the same settings to and from an XML file. The static methods GetLogPath, GetSqlThreshold,
 * IsDiskSpaceThresholdExceeded and GetModuleLevel bypass the instance and read the registry on
 * every call, so they see only values that an Update has stored. ValidateRollover and its helpers
 * archive the current log file into an OldLogs folder under a timestamped name when its age or
 * size calls for it.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Win32;


namespace Zaldazo.Utilities.Logging
{
	/// <summary>
	/// OptionsManager gets and sets the log file paths and formatting for the various
	/// log file types [app,soap,and measurement(sql)].
	/// Also gets and sets the diskspace threshold and measurement enabled flags.
	/// </summary>
	/// <remarks>See the Zaldazo debug console for a UI to use OptionsManager</remarks>
	[System.Diagnostics.DebuggerDisplay("LogPath={LogPath}, DiskspaceThresholdMB={DiskspaceThresholdMB}, appLogEnabled={AppLogEnabled}, soapLogEnabled={SoapLogEnabled}, sqlLogEnabled={SqlLogEnabled}, svcLogEnabled={SvcLogEnabled}")]
	internal class OptionsManager
    {
        //default log file destination
        public string logPath = "C:\\";

        //naming conventions for registry values
        private const string UnmanagedCodeValName = "UnManagedLoggingEnabled";
        /// <summary>
        /// The values named DateTimeVal through MessageLevelVal sit on each per-type key (App,
        /// Soap, Sql, Svc) as 0/1 integers; Update writes them and the constructor reads them back
        /// with Convert.ToBoolean.
        /// </summary>
        private const string DateTimeVal = "DateTime";
        private const string ProcessIdVal = "ProcessID";
        private const string ThreadIdVal = "ThreadID";
        private const string WorkingSetVal = "WorkingSet";
        /// <summary>
        /// On a per-type key this value holds the LogFormatType cast to int; the constructor casts
        /// it back the same way.
        /// </summary>
        public const string FormatVal = "Format";
        private const string ModuleNameVal = "ModuleName";
        /// <summary>
        /// LogLevelValName and EnabledVal are also the two values on every module subkey beneath a
        /// per-type key, and EnabledVal doubles as the per-type on/off switch on the type key
        /// itself.
        /// </summary>
        private const string LogLevelValName = "LogLevel";
        private const string MessageLevelVal = "MessageLevel";
        public const string LogPathValName = "LogPath";
        public const string EnabledVal = "Enabled";
        /// <summary>
        /// DiskSpaceThreshValName, LogPathValName, UnmanagedCodeValName and the rollover and SQL
        /// threshold names below are stored directly on BaseKey, not on a type subkey.
        /// </summary>
        private const string DiskSpaceThreshValName = "DiskSpaceThresholdMB";

		/// <summary>
		/// Relative to HKEY_LOCAL_MACHINE; each of the four subkeys below holds that type's
		/// formatting values plus one child key per module name.
		/// </summary>
		public const string BaseKey = "SOFTWARE\\Zaldazo Industrial Software Corporation\\Logging";
		public const string AppSubKey = "App";
		public const string SoapSubKey = "Soap";
		public const string SqlSubKey = "Sql";
		public const string SvcSubKey = "Svc";

        /// <summary>
        /// These three names and SqlThresholdValName are integer values on BaseKey;
        /// SqlThresholdValName is also reused as an XML element name in the profile file.
        /// </summary>
        public const string RolloverTypeLoc = "RolloverType";
        public const string RolloverTimesLoc = "RolloverTime";
        public const string RolloverSizeLoc = "RolloverSize";
        public const string SqlThresholdValName = "SqlThresholdMS";
        /// <summary>
        /// Also the fallback returned by GetLogPath and the value Clear restores.
        /// </summary>
        private const string DefaultLogPath = "C:\\";
        /// <summary>
        /// Used both by this instance and by the static disk check whenever the registry holds no
        /// DiskSpaceThresholdMB value.
        /// </summary>
        public const int DefaultDiskspaceThresholdMB = 5000;
        /// <summary>
        /// Default of 0 ms, returned by GetSqlThreshold when the registry has no value.
        /// </summary>
        public const int DefaultSqlThresholdMS = 0;

        //threshold for disk space with default of 5000 MB
        private int diskspaceThresholdMB = DefaultDiskspaceThresholdMB;
        /// <summary>
        /// Only stored, loaded and saved here; it is not compared against anything in this class.
        /// </summary>
        private int sqlThresholdMS = DefaultSqlThresholdMS;

        //the logging format (text,csv,tabbed) app,soap,and sql [measurement]
        private RolloverType rolloverType = RolloverType.TimeBased;
        /// <summary>
        /// Consulted by ValidateRollover only while rolloverType is TimeBased.
        /// </summary>
        private RolloverTimes rolloverTimes = RolloverTimes.Daily;
        /// <summary>
        /// Zero turns size-based rollover off, because ValidateRollover requires a value above 0
        /// before comparing sizes.
        /// </summary>
        private int rolloverMBSize = 0;
        /// <summary>
        /// Clear replaces these four LogFormat instances, so a reference obtained earlier through
        /// AppLogFormat and the like no longer affects Update or SaveProfile after Clear or
        /// LoadProfile.
        /// </summary>
        private LogFormat appLogFormat = new LogFormat();
        private LogFormat sqlLogFormat = new LogFormat();
        private LogFormat soapLogFormat = new LogFormat();
        private LogFormat svcLogFormat = new LogFormat();

        //Determines if the registry can be accessed for updating the values
        private bool canWriteRegistry = false;
        //static version of canWriteRegistry
        private static bool staticCanWriteRegistry = false;
        /// <summary>
        /// Static pair used only by GetModuleLevel: the write-access probe runs once per process
        /// and its result stays in staticCanWriteRegistry from then on, even if permissions change
        /// later.
        /// </summary>
        private static bool canWriteChecked = false;

        //for determining how much space is left on the drive
        [System.Runtime.InteropServices.DllImport("kernel32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable,
            out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);


        /// <summary>
        /// Log Path </summary>
        /// <value>
        /// Gets/Sets the log file destination path.</value>
        public string LogPath
        {
            // Changing this only affects the in-memory copy; the static GetLogPath keeps returning
            // the registry value until Update stores it.
            get { return logPath; }
            set { logPath = value; }
        }


        /// <summary>
        /// Diskspace Threshold </summary>
        /// <value>
        /// Gets/Sets the minimum disk space value (megabytes) in which logging will be terminated.  </value>
        /// <remarks>
        /// <c>IsDiskSpaceThresholdExceeded()</c> can be used to determine if enough diskspace is availabe to continue logging. </remarks>
        public int DiskspaceThresholdMB
        {
            // IsDiskSpaceThresholdExceeded is static and reads the registry, not this field, so a
            // new threshold applies there only after Update.
            get { return diskspaceThresholdMB; }
            set { diskspaceThresholdMB = value; }
        }


        /// <summary>
        /// Sql Threshold in MS </summary>
        /// <value>
        /// Gets/Sets the minimum time (in milliseconds) of a sql query to log the query.</value>
        public int SqlThresholdMS
        {
            // GetSqlThreshold reads the registry, so a change here reaches it only after Update.
            get { return sqlThresholdMS; }
            set { sqlThresholdMS = value; }
        }


        /// <summary>
        /// Rollover Type </summary>
        /// <value>
        /// Gets/Sets the type of rollover (cycling of log files). </value>
        /// <remarks>
        /// Size based sets the file size to control file rollover. Time based uses the <c>RolloverTimes</c>.</remarks>
        public RolloverType RolloverType
        {
            // ValidateRollover reads this field directly, so a change takes effect on this
            // instance immediately, while other instances see it only after Update and a fresh
            // load.
            get { return rolloverType; }
            set { rolloverType = value; }
        }


        /// <summary>
        /// Rollover Time </summary>
        /// <value>
        /// Gets/Sets the times in which the log files are rolled over.</value>
        public RolloverTimes RolloverTimes
        {
            get { return rolloverTimes; }
            set { rolloverTimes = value; }
        }


        /// <summary>
        /// RolloverMBSize </summary>
        /// <value>
        /// Gets/Sets the size in megabytes that the log file is allowed to be before rolling over.</value>
        public int RolloverMBSize
        {
            // Compared in ValidateRollover against the file length converted to megabytes; see
            // that method for a worked example.
            get { return rolloverMBSize; }
            set { rolloverMBSize = value; }
        }


        //Unmanaged code stuff
        private bool unmanagedCodeLoggingEnabled = false;
        /// <summary>
        /// Stored as 1 or 0 on BaseKey; when loading, the constructor treats only an integer 1 as
        /// true.
        /// </summary>
        public bool UnmanagedCodeLoggingEnabled
        {
            get { return unmanagedCodeLoggingEnabled; }
            set { unmanagedCodeLoggingEnabled = value; }
        }




        /// <summary>
        /// Determine if the threshold value for remaining space on the log file drive has been exceeded.</summary>
        /// <returns>
        /// Returns <c>true</c> if the diskspace threshold is exceeded, <c>false</c> if not.</returns>
        /// <remarks>
        /// Log file drive threshold is defined in the registry.</remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.UsageRules", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.InteropServices.Marshal.PtrToStructure(System.IntPtr,System.Type)"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.UsageRules", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Convert.ToInt64(System.Object)")]
        public static bool IsDiskSpaceThresholdExceeded()
        {
            // Starts false, so any failure below, including a missing registry key or a short
            // path, reports that the threshold is not exceeded.
            bool thresholdExceeded = false;
            RegistryKey regKeyApp = null;

            try
            {
                // The folder comes from the registry through GetLogPath, not from an instance's
                // LogPath.
                string logPath = GetLogPath();
                //get the drive
                string driveLetter = "";
                // Only the first two characters are kept, e.g. "C:\\Logs" gives "C:"; a path of
                // two characters or fewer leaves driveLetter empty and the check is skipped.
                if (logPath.Length > 2)
                    driveLetter = logPath.Substring(0, 2);

                if (driveLetter.Length > 0)
                {
                    ulong diskspaceBytes, drivespaceBytes, freespaceBytes;

                    int diskSpaceThreshold = DefaultDiskspaceThresholdMB;

                    // The threshold is re-read on every call; a missing base key or value keeps
                    // the 5000 MB default.
                    regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey);
                    object regVal = regKeyApp != null ? regKeyApp.GetValue(DiskSpaceThreshValName) : null;
                    if (regVal != null)
                    {
                        // Convert.ToInt32 accepts an integer value or a numeric string; anything
                        // else throws and ends in the catch, returning false.
                        diskSpaceThreshold = Convert.ToInt32(regVal);
                    }

                    // The first out value is the free space available to the calling user, which
                    // is the figure compared below.
                    GetDiskFreeSpaceEx(driveLetter, out diskspaceBytes, out drivespaceBytes, out freespaceBytes);

                    // Integer division truncates to whole megabytes: 5,368,709,120 bytes gives
                    // 5120 MB, above 5000, so not exceeded; 4,294,967,296 bytes gives 4096 MB, so
                    // exceeded.
                    int freebytesMB = (int)((diskspaceBytes / 1024) / 1024);

                    // Equality counts as exceeded, so exactly 5000 MB free with a 5000 MB
                    // threshold returns true.
                    if (freebytesMB <= diskSpaceThreshold)
                    {
                        thresholdExceeded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced; the method never throws and reports false.
                System.Diagnostics.Trace.WriteLine("OptionsManager.CheckDiskSpaceThreshold exception: " + ex.Message);
            }
            finally
            {
                // The base key is closed on every path, including after an exception.
                if (regKeyApp != null)
                    regKeyApp.Close();
            }
            return thresholdExceeded;
        }


        //The list of application log file modules and their enabled/disabled state
        private ModuleArray appModuleArray;
        /// <summary>
        /// Application log file module array </summary>
        /// <value>
        /// Gets the list of application log file modules.</value>
        public ModuleArray AppModuleArray
        {
            // Only a getter: callers change modules by mutating this live array, which Update,
            // SaveProfile and Clear all act on in place.
            get { return appModuleArray; }
        }

        //The list of SOAP log file of modules and their enabled/disabled state
        private ModuleArray soapModuleArray;
        /// <summary>
        /// SOAP log file module array </summary>
        /// <value>
        /// Gets the list of SOAP log file modules.</value>
        public ModuleArray SoapModuleArray
        {
            // Live SOAP module array; Update mirrors its contents onto the Soap registry subkey.
            get { return soapModuleArray; }
        }

        //The list of sql log file modules and their enabled/disabled state
        private ModuleArray sqlModuleArray;
        /// <summary>
        /// SQL log file module array </summary>
        /// <value>
        /// Gets the list of SQL log file modules.</value>
        public ModuleArray SqlModuleArray
        {
            // Live SQL module array; Update mirrors its contents onto the Sql registry subkey.
            get { return sqlModuleArray; }
        }

        //The list of svc log file modules and their enabled/disabled state
        private ModuleArray svcModuleArray;
        /// <summary>
        /// Service log file module array </summary>
        /// <value>
        /// Gets the list of service log file modules.</value>
        public ModuleArray SvcModuleArray
        {
            // Live service module array; Update mirrors its contents onto the Svc registry subkey.
            get { return svcModuleArray; }
        }


        //enabled/disabled status of logging to app log
        private bool appLogEnabled = false;
        /// <summary>
        /// If application logging is enabled </summary>
        /// <value>
        /// Gets/Sets if application logging is enabled</value>
        /// <remarks>
        ///  If <c>false</c> no log files will be created. </remarks>
        public bool AppLogEnabled
        {
            // Saved as the Enabled value on the App key; GetModuleLevel reads that registry value,
            // so the change affects level lookups only after Update.
            get { return appLogEnabled; }
            set { appLogEnabled = value; }
        }

        //enabled/disabled status of logging to SOAP logs
        private bool soapLogEnabled = false;
        /// <summary>
        /// If SOAP logging is enabled </summary>
        /// <value>
        /// Gets/Sets if SOAP logging is enabled</value>
        public bool SoapLogEnabled
        {
            // Saved as the Enabled value on the Soap key and checked there by GetModuleLevel after
            // Update.
            get { return soapLogEnabled; }
            set { soapLogEnabled = value; }
        }


        //enabled/disabled status of sql logs
        private bool sqlLogEnabled = false;
        /// <summary>
        /// If SQL logging is enabled </summary>
        /// <value>
        /// Gets/Sets if SQL logging is enabled</value>
        public bool SqlLogEnabled
        {
            // Saved as the Enabled value on the Sql key and checked there by GetModuleLevel after
            // Update.
            get { return sqlLogEnabled; }
            set { sqlLogEnabled = value; }
        }


        //enabled/disabled status of service logs
        private bool svcLogEnabled = false;
        /// <summary>
        /// If Service logging is enabled </summary>
        /// <value>
        /// Gets/Sets if service logging is enabled</value>
        public bool SvcLogEnabled
        {
            // Saved as the Enabled value on the Svc key; GetModuleLevel's fallback branch reads it
            // for any log type other than App, Soap or Sql.
            get { return svcLogEnabled; }
            set { svcLogEnabled = value; }
        }


        /// <summary>
        /// Writes the current options/settings to the registry.</summary>
        /// <remarks>
        /// The registry must be configured to allow the values to be written.</remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Update()
        {
            // One try spans all five keys, so an exception such as a denied write stops the
            // remaining writes while the earlier ones stay in the registry.
            try
            {
                //App
                RegistryKey regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + AppSubKey);

                // First pass prunes registry module subkeys that have no entry in the array, so
                // after the second pass the registry holds exactly the array's modules.
                string[] appKeys = regKeyApp.GetSubKeyNames();
                foreach (string valKey in appKeys)
                {
                    // Passing false means a subkey that has already gone raises no error.
                    if (appModuleArray.Find(valKey) == null)
                        regKeyApp.DeleteSubKey(valKey, false);
                }


                // Existing module keys are reopened and overwritten, new ones created, so level
                // and enabled always reflect the array.
                foreach (LogModule lm in appModuleArray)
                {
                    RegistryKey subKey = regKeyApp.CreateSubKey(lm.Name);
                    subKey.SetValue(LogLevelValName, lm.LogLevel);
                    // Convert.ToInt32(bool) stores 1 or 0, which the constructor and
                    // GetModuleLevel turn back into a bool with Convert.ToBoolean.
                    subKey.SetValue(EnabledVal, Convert.ToInt32(lm.Enabled));
                    subKey.Close();
                }

                // The enum goes in as its int value; the constructor casts it back to
                // LogFormatType.
                regKeyApp.SetValue(FormatVal, (int)appLogFormat.Format);
                regKeyApp.SetValue(DateTimeVal, Convert.ToInt32(appLogFormat.ShowDateTime));
                regKeyApp.SetValue(ProcessIdVal, Convert.ToInt32(appLogFormat.ShowProcessId));
                regKeyApp.SetValue(ModuleNameVal, Convert.ToInt32(appLogFormat.ShowModuleName));
                regKeyApp.SetValue(ThreadIdVal, Convert.ToInt32(appLogFormat.ShowThreadId));
                regKeyApp.SetValue(WorkingSetVal, Convert.ToInt32(appLogFormat.ShowWorkingSet));
                regKeyApp.SetValue(MessageLevelVal, Convert.ToInt32(appLogFormat.ShowMessageLevel));
                // This type-level Enabled value is the gate GetModuleLevel checks before looking
                // at any module key.
                regKeyApp.SetValue(EnabledVal, Convert.ToInt32(appLogEnabled));

                regKeyApp.Close();

                //SOAP
                regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SoapSubKey);

                //delete entries not defined in array
                appKeys = regKeyApp.GetSubKeyNames();
                foreach (string valKey in appKeys)
                {
                    if (soapModuleArray.Find(valKey) == null)
                        regKeyApp.DeleteSubKey(valKey, false);
                }


                foreach (LogModule lm in soapModuleArray)
                {
                    RegistryKey subKey = regKeyApp.CreateSubKey(lm.Name);
                    subKey.SetValue(LogLevelValName, lm.LogLevel);
                    subKey.SetValue(EnabledVal, Convert.ToInt32(lm.Enabled));
                    subKey.Close();
                }


                regKeyApp.SetValue(FormatVal, (int)soapLogFormat.Format);
                regKeyApp.SetValue(DateTimeVal, Convert.ToInt32(soapLogFormat.ShowDateTime));
                regKeyApp.SetValue(ProcessIdVal, Convert.ToInt32(soapLogFormat.ShowProcessId));
                regKeyApp.SetValue(ModuleNameVal, Convert.ToInt32(soapLogFormat.ShowModuleName));
                regKeyApp.SetValue(ThreadIdVal, Convert.ToInt32(soapLogFormat.ShowThreadId));
                regKeyApp.SetValue(WorkingSetVal, Convert.ToInt32(soapLogFormat.ShowWorkingSet));
                regKeyApp.SetValue(MessageLevelVal, Convert.ToInt32(soapLogFormat.ShowMessageLevel));
                regKeyApp.SetValue(EnabledVal, Convert.ToInt32(soapLogEnabled));

                regKeyApp.Close();

                //SQL
                regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SqlSubKey);

                //delete entries not defined in array
                appKeys = regKeyApp.GetSubKeyNames();
                foreach (string valKey in appKeys)
                {
                    if (sqlModuleArray.Find(valKey) == null)
                        regKeyApp.DeleteSubKey(valKey, false);
                }

                foreach (LogModule lm in sqlModuleArray)
                {
                    RegistryKey subKey = regKeyApp.CreateSubKey(lm.Name);
                    subKey.SetValue(LogLevelValName, lm.LogLevel);
                    subKey.SetValue(EnabledVal, Convert.ToInt32(lm.Enabled));
                    subKey.Close();
                }

                regKeyApp.SetValue(FormatVal, (int)sqlLogFormat.Format);
                regKeyApp.SetValue(DateTimeVal, Convert.ToInt32(sqlLogFormat.ShowDateTime));
                regKeyApp.SetValue(ProcessIdVal, Convert.ToInt32(sqlLogFormat.ShowProcessId));
                regKeyApp.SetValue(ModuleNameVal, Convert.ToInt32(sqlLogFormat.ShowModuleName));
                regKeyApp.SetValue(ThreadIdVal, Convert.ToInt32(sqlLogFormat.ShowThreadId));
                regKeyApp.SetValue(WorkingSetVal, Convert.ToInt32(sqlLogFormat.ShowWorkingSet));
                regKeyApp.SetValue(EnabledVal, Convert.ToInt32(sqlLogEnabled));
                regKeyApp.SetValue(MessageLevelVal, Convert.ToInt32(sqlLogFormat.ShowMessageLevel));

                regKeyApp.Close();

                //SVC
                regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SvcSubKey);

                //delete entries not defined in array
                appKeys = regKeyApp.GetSubKeyNames();
                foreach (string valKey in appKeys)
                {
                    if (svcModuleArray.Find(valKey) == null)
                        regKeyApp.DeleteSubKey(valKey, false);
                }

                foreach (LogModule lm in svcModuleArray)
                {
                    RegistryKey subKey = regKeyApp.CreateSubKey(lm.Name);
                    subKey.SetValue(LogLevelValName, lm.LogLevel);
                    subKey.SetValue(EnabledVal, Convert.ToInt32(lm.Enabled));
                    subKey.Close();
                }

                regKeyApp.SetValue(FormatVal, (int)svcLogFormat.Format);
                regKeyApp.SetValue(DateTimeVal, Convert.ToInt32(svcLogFormat.ShowDateTime));
                regKeyApp.SetValue(ProcessIdVal, Convert.ToInt32(svcLogFormat.ShowProcessId));
                regKeyApp.SetValue(ModuleNameVal, Convert.ToInt32(svcLogFormat.ShowModuleName));
                regKeyApp.SetValue(ThreadIdVal, Convert.ToInt32(svcLogFormat.ShowThreadId));
                regKeyApp.SetValue(MessageLevelVal, Convert.ToInt32(svcLogFormat.ShowMessageLevel));
                regKeyApp.SetValue(WorkingSetVal, Convert.ToInt32(svcLogFormat.ShowWorkingSet));
                regKeyApp.SetValue(EnabledVal, Convert.ToInt32(svcLogEnabled));

                regKeyApp.Close();

                //BASE
                regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey);

                // This is the value IsDiskSpaceThresholdExceeded reads.
                regKeyApp.SetValue(DiskSpaceThreshValName, diskspaceThresholdMB);
                // This is the value GetLogPath returns.
                regKeyApp.SetValue(LogPathValName, logPath);

                //unmanaged code logging
                regKeyApp.SetValue(UnmanagedCodeValName, Convert.ToInt32(unmanagedCodeLoggingEnabled));

                // The constructor reads these four back with DataConvert, casting the rollover
                // values to their enums.
                regKeyApp.SetValue(RolloverSizeLoc, DataConvert.ToInt32(rolloverMBSize));
                regKeyApp.SetValue(RolloverTimesLoc, DataConvert.ToInt32(rolloverTimes));
                regKeyApp.SetValue(RolloverTypeLoc, DataConvert.ToInt32(rolloverType));
                regKeyApp.SetValue(SqlThresholdValName, DataConvert.ToInt32(sqlThresholdMS));
                regKeyApp.Close();
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so the caller cannot tell whether the
                // registry was fully written.
                System.Diagnostics.Trace.WriteLine("OptionsManager.Update exception: " + ex.Message);
            }
        }



        /// <summary>
        /// Probes for write access, then loads the four log types and the general values from the
        /// registry; without write access each key is opened read-only and any missing key leaves
        /// that part at defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "exception")]
		public OptionsManager()
        {
            RegistryKey regKeyApp = null;

            //The options manager must be able to open the registry for writing so that the module
            //information can be updated.
            try
            {
                // Opening for write throws when permission is denied; if the base key does not
                // exist, OpenSubKey returns null without throwing, the flag is still set, and the
                // CreateSubKey calls below then build the tree.
                regKeyApp = Registry.LocalMachine.OpenSubKey(OptionsManager.BaseKey, true);
                //If the method is successful, then the caller has
                //write access permission to the registry path.
                canWriteRegistry = true;
            }
            //Does not have access to write to the registry
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine("Log modules will not be created in the registry, read access only");
            }
            finally
            {
                if (regKeyApp != null)
                    regKeyApp.Close();
            }
            // Reset so that the final finally block only sees keys opened by the loading code
            // below.
            regKeyApp = null;

            //APP
            try
            {
                //get the app log modules
                if (canWriteRegistry)
                    regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + AppSubKey);
                else
                    regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + AppSubKey, false);
                    

                // Created before the null check so the array exists, and is empty, even when the
                // key is missing in read-only mode.
                appModuleArray = new ModuleArray();
                
                // Null only in read-only mode when the subkey does not exist; formats and the
                // enabled flag then stay at their defaults.
                if (regKeyApp != null)
                {
                    // Every child key name is taken as a module name.
                    string[] appKeys = regKeyApp.GetSubKeyNames();


                    for (int i = 0; i < appKeys.Length; i++)
                    {
                        bool enabled = false;
                        int logLevel = 0;
                        string name = appKeys[i];
                        RegistryKey subKey = regKeyApp.OpenSubKey(name, false);

                        //parse the loglevel  	
                        object regVal = subKey.GetValue(LogLevelValName);
                        // The direct cast needs an integer value; any other type throws, and the
                        // outer catch then stops loading for this and every later section, leaving
                        // later arrays unassigned.
                        if (regVal != null)
                            logLevel = (int)regVal;

                        //parse the enabled flag
                        regVal = subKey.GetValue(EnabledVal);
                        // Closed before the conversion since both values have already been read.
                        subKey.Close();
                        // A nonzero integer becomes true.
                        if (regVal != null)
                            enabled = Convert.ToBoolean(regVal);


                        // A module is listed even when both values are missing, ending up with
                        // level 0 and disabled.
                        appModuleArray.Add(new LogModule(name, logLevel, enabled));
                    }

                    //get app log formatting
                    appLogFormat.Format = (LogFormatType)Convert.ToInt32(regKeyApp.GetValue(FormatVal));
                    // Convert.ToBoolean and Convert.ToInt32 turn a missing value (null) into false
                    // or 0, so an empty type key loads as format 0 with every field hidden and
                    // logging off.
                    appLogFormat.ShowDateTime = Convert.ToBoolean(regKeyApp.GetValue(DateTimeVal));
                    appLogFormat.ShowModuleName = Convert.ToBoolean(regKeyApp.GetValue(ModuleNameVal));
                    appLogFormat.ShowProcessId = Convert.ToBoolean(regKeyApp.GetValue(ProcessIdVal));
                    appLogFormat.ShowThreadId = Convert.ToBoolean(regKeyApp.GetValue(ThreadIdVal));
                    appLogFormat.ShowWorkingSet = Convert.ToBoolean(regKeyApp.GetValue(WorkingSetVal));
                    appLogFormat.ShowMessageLevel = Convert.ToBoolean(regKeyApp.GetValue(MessageLevelVal));
                    // The type-level switch, also checked by GetModuleLevel.
                    appLogEnabled = Convert.ToBoolean(regKeyApp.GetValue(EnabledVal));

                    // Closed here because the variable is reused for the next section.
                    regKeyApp.Close();
                }

                //SOAP
                //get the soap log modules	[reusing variable]
                if (canWriteRegistry)
                    regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SoapSubKey);
                else
                    regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SoapSubKey, false);
                

                // Same read sequence as App, against the Soap subkey.
                soapModuleArray = new ModuleArray();

                if (regKeyApp != null)
                {
                    string[] appKeys = regKeyApp.GetSubKeyNames();


                    for (int i = 0; i < appKeys.Length; i++)
                    {
                        int logLevel = 0;
                        bool enabled = false;
                        string name = appKeys[i];
                        RegistryKey subKey = regKeyApp.OpenSubKey(name, false);
                        //parse the logLevel 
                        object regVal = subKey.GetValue(LogLevelValName);
                        if (regVal != null)
                            logLevel = (int)regVal;

                        //parse the enabled flag
                        regVal = subKey.GetValue(EnabledVal);
                        subKey.Close();
                        if (regVal != null)
                            enabled = Convert.ToBoolean(regVal);


                        soapModuleArray.Add(new LogModule(name, logLevel, enabled));
                    }

                    //get soap log formatting
                    soapLogFormat.Format = (LogFormatType)Convert.ToInt32(regKeyApp.GetValue(FormatVal));
                    soapLogFormat.ShowDateTime = Convert.ToBoolean(regKeyApp.GetValue(DateTimeVal));
                    soapLogFormat.ShowModuleName = Convert.ToBoolean(regKeyApp.GetValue(ModuleNameVal));
                    soapLogFormat.ShowProcessId = Convert.ToBoolean(regKeyApp.GetValue(ProcessIdVal));
                    soapLogFormat.ShowThreadId = Convert.ToBoolean(regKeyApp.GetValue(ThreadIdVal));
                    soapLogFormat.ShowWorkingSet = Convert.ToBoolean(regKeyApp.GetValue(WorkingSetVal));
                    soapLogFormat.ShowMessageLevel = Convert.ToBoolean(regKeyApp.GetValue(MessageLevelVal));
                    soapLogEnabled = Convert.ToBoolean(regKeyApp.GetValue(EnabledVal));
                    regKeyApp.Close();
                }

                //SQL
                //get the sql log modules [reusing variable]
                if (canWriteRegistry)
                    regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SqlSubKey);
                else
                    regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SqlSubKey, false);
                

                // Same read sequence against the Sql subkey.
                sqlModuleArray = new ModuleArray();

                if (regKeyApp != null)
                {
                    string[] appKeys = regKeyApp.GetSubKeyNames();


                    for (int i = 0; i < appKeys.Length; i++)
                    {
                        bool enabled = false;
                        int logLevel = 0;
                        string name = appKeys[i];
                        RegistryKey subKey = regKeyApp.OpenSubKey(name, false);
                        //parse the logLevel 
                        object regVal = subKey.GetValue(LogLevelValName);
                        if (regVal != null)
                            logLevel = (int)regVal;

                        //parse the enabled flag
                        regVal = subKey.GetValue(EnabledVal);
                        subKey.Close();
                        if (regVal != null)
                            enabled = Convert.ToBoolean(regVal);


                        sqlModuleArray.Add(new LogModule(name, logLevel, enabled));
                    }

                    //get sql log formatting
                    sqlLogFormat.Format = (LogFormatType)Convert.ToInt32(regKeyApp.GetValue(FormatVal));
                    sqlLogFormat.ShowDateTime = Convert.ToBoolean(regKeyApp.GetValue(DateTimeVal));
                    sqlLogFormat.ShowModuleName = Convert.ToBoolean(regKeyApp.GetValue(ModuleNameVal));
                    sqlLogFormat.ShowProcessId = Convert.ToBoolean(regKeyApp.GetValue(ProcessIdVal));
                    sqlLogFormat.ShowThreadId = Convert.ToBoolean(regKeyApp.GetValue(ThreadIdVal));
                    sqlLogFormat.ShowWorkingSet = Convert.ToBoolean(regKeyApp.GetValue(WorkingSetVal));
                    sqlLogFormat.ShowMessageLevel = Convert.ToBoolean(regKeyApp.GetValue(MessageLevelVal));
                    sqlLogEnabled = Convert.ToBoolean(regKeyApp.GetValue(EnabledVal));
                    regKeyApp.Close();
                }


                //SVC
                //get the svc log modules [reusing variable]
                if (canWriteRegistry)
                    regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SvcSubKey);
                else
                    regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SvcSubKey, false);
                
                // Same read sequence against the Svc subkey.
                svcModuleArray = new ModuleArray();

                if (regKeyApp != null)
                {
                    string[] appKeys = regKeyApp.GetSubKeyNames();

                    for (int i = 0; i < appKeys.Length; i++)
                    {
                        bool enabled = false;
                        int logLevel = 0;
                        string name = appKeys[i];
                        RegistryKey subKey = regKeyApp.OpenSubKey(name, false);
                        //parse the logLevel 
                        object regVal = subKey.GetValue(LogLevelValName);
                        if (regVal != null)
                            logLevel = (int)regVal;

                        //parse the enabled flag
                        regVal = subKey.GetValue(EnabledVal);
                        subKey.Close();
                        if (regVal != null)
                            enabled = Convert.ToBoolean(regVal);

                        svcModuleArray.Add(new LogModule(name, logLevel, enabled));
                    }

                    //get svc log formatting
                    svcLogFormat.Format = (LogFormatType)Convert.ToInt32(regKeyApp.GetValue(FormatVal));
                    svcLogFormat.ShowDateTime = Convert.ToBoolean(regKeyApp.GetValue(DateTimeVal));
                    svcLogFormat.ShowModuleName = Convert.ToBoolean(regKeyApp.GetValue(ModuleNameVal));
                    svcLogFormat.ShowProcessId = Convert.ToBoolean(regKeyApp.GetValue(ProcessIdVal));
                    svcLogFormat.ShowThreadId = Convert.ToBoolean(regKeyApp.GetValue(ThreadIdVal));
                    svcLogFormat.ShowMessageLevel = Convert.ToBoolean(regKeyApp.GetValue(MessageLevelVal));
                    svcLogFormat.ShowWorkingSet = Convert.ToBoolean(regKeyApp.GetValue(WorkingSetVal));
                    svcLogEnabled = Convert.ToBoolean(regKeyApp.GetValue(EnabledVal));
                    regKeyApp.Close();
                }

                //GENERAL
                if (canWriteRegistry)
                    regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey);
                else
                    regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey, false);


                // Each general value is optional; when one is absent the field keeps the default
                // it was initialised with.
                if (regKeyApp != null)
                {
                    //diskspace threshold MB
                    object regVal = regKeyApp.GetValue(DiskSpaceThreshValName);
                    if (regVal != null)
                        diskspaceThresholdMB = Convert.ToInt32(regVal);

                    //unmanaged code logging
                    regVal = regKeyApp.GetValue(UnmanagedCodeValName);
                    if (regVal != null)
                    {
                        // The cast requires an integer; only exactly 1 enables it, so 2 or 0 both
                        // mean disabled.
                        if ((int)regVal == 1)
                            unmanagedCodeLoggingEnabled = true;
                        else
                            unmanagedCodeLoggingEnabled = false;
                    }

                    //log path
                    regVal = regKeyApp.GetValue(LogPathValName);
                    // The direct cast requires a string value in the registry.
                    if (regVal != null)
                        logPath = (string)regVal;

                    regVal = regKeyApp.GetValue(RolloverTypeLoc);
                    // Cast to the enum without checking; a number that is neither NoRollover nor
                    // TimeBased sends ValidateRollover down its size branch.
                    if (regVal != null)
                        rolloverType = (RolloverType)DataConvert.ToInt(regVal);

                    regVal = regKeyApp.GetValue(RolloverTimesLoc);
                    // A number that matches no RolloverTimes case falls to ValidateRollover's
                    // default branch, which never rolls over.
                    if (regVal != null)
                        rolloverTimes = (RolloverTimes)DataConvert.ToInt(regVal);

                    regVal = regKeyApp.GetValue(RolloverSizeLoc);
                    if (regVal != null)
                        rolloverMBSize = DataConvert.ToInt(regVal);

                    regVal = regKeyApp.GetValue(SqlThresholdValName);
                    // Read with DataConvert.ToInt32 to match how Update writes it.
                    if (regVal != null)
                        sqlThresholdMS = DataConvert.ToInt32(regVal);
                }
                   

            }
            catch (Exception exception)
            {
                // The instance remains usable, but holds only what was loaded before the
                // exception.
                System.Diagnostics.Trace.WriteLine("OptionsManager.OptionsManager exception " + exception.Message);
            }
            finally
            {
                // Closes whichever key an exception left open.
                if (regKeyApp != null)
                    regKeyApp.Close();
            }
       }

       /// <summary>   Determine module log level from registry. </summary>
       /// <param name="type"> The type of log file this module is contained within. </param>
       /// <param name="module">Name of the module.</param>
       /// <returns>   The logging level number as defined in LogLevel.LogLevels. </returns>
       /// <remarks>
       /// This method is static and will not reference any member data.  It will look in the registry
       /// to determine the current logging level.</remarks>
       [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
       public static int GetModuleLevel(LogType type, string module)
       {
           // Static lookup of a module's level that reads the registry on every call; a level is
           // returned only when both the type key and the module key have Enabled set.
           RegistryKey regKeyApp = null;

		   //Determines if the registry can be accessed for updating the values
		   //static version of canWriteRegistry
		   if (!canWriteChecked)
		   {
			   //The options manager must be able to open the registry for writing so that the module
			   //information can be updated.
			   try
			   {
				   // Same probe as the constructor, but its outcome is cached for the process in
				   // the static flags.
				   regKeyApp = Registry.LocalMachine.OpenSubKey(OptionsManager.BaseKey, true);
				   //If the method is successful, then the caller has
				   //write access permission to the registry path.
				   staticCanWriteRegistry = true;
			   }
				   //Does not have access to write to the registry
			   catch (Exception exception)
			   {
				   System.Diagnostics.Trace.WriteLine("Log modules will not be created in the registry, read access only");
			   }
			   finally
			   {
				   // Set in finally so a failed probe is not retried on later calls.
				   canWriteChecked = true;

				   if (regKeyApp != null)
					   regKeyApp.Close();
			   }
		   }

           // Returned as 0 when the type is disabled, the module is missing or disabled, or
           // anything throws.
           int logLevel = 0;
           regKeyApp = null;

            try
            {
                // Any LogType other than AppLog, SoapLog or SqlLog falls through to the Svc key.
                if (type == LogType.AppLog)
                {
                    // With write access the type key is created if absent; an empty new key has no
                    // Enabled value, so the result is 0.
                    if (staticCanWriteRegistry)
                        regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + AppSubKey);
					else
						regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + AppSubKey, false);
						
                }
                else if (type == LogType.SoapLog)
                {
                    if (staticCanWriteRegistry)
                        regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SoapSubKey);
                    else
                        regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SoapSubKey, false);
                    
                }
                else if (type == LogType.SqlLog)
                {
                    if (staticCanWriteRegistry)
                        regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SqlSubKey);
                    else
                        regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SqlSubKey, false);
                    
                }
                else
                {
                    if (staticCanWriteRegistry)
                        regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SvcSubKey);
                    else
                        regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SvcSubKey, false);
                    
                }

                // Type-level gate: a missing Enabled value converts to false, so an unconfigured
                // type yields 0.
                if ((regKeyApp != null) && (Convert.ToBoolean(regKeyApp.GetValue(EnabledVal))))
                {
                    // The type key is closed before the variable is reused for the module key.
                    regKeyApp.Close();
                    regKeyApp = null;

                    if (type == LogType.AppLog)
                    {
                        // With write access CreateSubKey registers an unknown module as a new,
                        // empty subkey, so the constructor lists it next time; read-only mode gets
                        // null for an unknown module.
                        if (staticCanWriteRegistry)
                            regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + AppSubKey + "\\" + module);
                        else
                            regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + AppSubKey + "\\" + module, false);
						
                    }
                    //SOAP
                    else if (type == LogType.SoapLog)
                    {
                        if (staticCanWriteRegistry)
                            regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SoapSubKey + "\\" + module);
                        else
                            regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SoapSubKey + "\\" + module, false);
						
                    }
                    //SQL
                    else if (type == LogType.SqlLog)
                    {
                        if (staticCanWriteRegistry)
                            regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SqlSubKey + "\\" + module);
                        else
                            regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SqlSubKey + "\\" + module, false);
						
                    }
                    //SVC
                    else
                    {
                        if (staticCanWriteRegistry)
                            regKeyApp = Registry.LocalMachine.CreateSubKey(BaseKey + "\\" + SvcSubKey + "\\" + module);
                        else
                            regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey + "\\" + SvcSubKey + "\\" + module, false);
						
                    }

                    if (regKeyApp != null)
                    {
                        // Example: App Enabled=1, module Enabled=1, LogLevel=3 returns 3; with the
                        // module's Enabled=0 it returns 0 even though LogLevel is set.
                        if (Convert.ToBoolean(regKeyApp.GetValue(EnabledVal)))
                            logLevel = Convert.ToInt32(regKeyApp.GetValue(LogLevelValName));
                    }
                    else
						logLevel = 0;
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine("OptionsManager.GetModuleLevel exception: " + exception.Message);
            }
            finally
            {
                // The module key, or the type key if an exception occurred before it was closed,
                // is released here.
                if (regKeyApp != null)
                    regKeyApp.Close();
            }
            return logLevel;
        }


        /// <summary>
        /// Gets application log formatting settings.</summary>
        /// <value>
        /// Gets the application log formatting settings.</value>
        /// <remarks>
        /// <see cref="LogFormat"/>
        /// <see cref="LogFormatType"/></remarks>
        public LogFormat AppLogFormat
        {
            get
            {
                // Returns the live instance; edits are picked up by Update and SaveProfile until
                // Clear swaps in a new one.
                return appLogFormat;
            }
        }


        /// <summary>
        /// Gets Sql log formatting settings.</summary>
        /// <value>
        /// Gets the Sql log formatting settings.</value>
        /// <remarks>
        /// <see cref="LogFormat"/>
        /// <see cref="LogFormatType"/></remarks>
        public LogFormat SqlLogFormat
        {
            get
            {
                // Live SQL format instance, replaced by Clear.
                return sqlLogFormat;
            }
        }


        /// <summary>
        /// Gets SOAP log formatting settings.</summary>
        /// <value>
        /// Gets the SOAP log formatting settings.</value>
        /// <remarks>
        /// <see cref="LogFormat"/>
        /// <see cref="LogFormatType"/></remarks>
        public LogFormat SoapLogFormat
        {
            get
            {
                // Live SOAP format instance, replaced by Clear.
                return soapLogFormat;
            }
        }


        /// <summary>
        /// Gets service log formatting settings.</summary>
        /// <value>
        /// Gets the service log formatting settings.</value>
        /// <remarks>
        /// <see cref="LogFormat"/>
        /// <see cref="LogFormatType"/></remarks>
        public LogFormat SvcLogFormat
        {
            get
            {
                // Live service format instance, replaced by Clear.
                return svcLogFormat;
            }
        }


        /// <summary>
        /// Looks in the registry for the log file path. </summary>
        /// <returns>
        /// Returns the log file path.</returns>
        /// <remarks>
        /// A default value of <c>OptionsManager.DefaultLogPath</c> is returned if unable to read the value.</remarks>		
        /// <seealso cref="OptionsManager.LogPath"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string GetLogPath()
        {
            // Kept when the key, the value or the read fails.
            string logPath = DefaultLogPath;
            RegistryKey regKeyApp = null;

            try
            {
                // If the base key is missing, OpenSubKey returns null, the GetValue call throws,
                // and the catch keeps the default.
                regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey);
                object regVal = regKeyApp.GetValue(LogPathValName);
                if (regVal != null)
                    logPath = Convert.ToString(regVal);
            }
            catch (Exception exception)    //Does not have access to read the registry
            {
                System.Diagnostics.Trace.WriteLine("OptionsManager.LogPath get exception:" + exception.Message);
            }
            finally
            {
                if (regKeyApp != null)
                    regKeyApp.Close();
            }
            return logPath;
        }


        /// <summary>
        /// Looks in the registry for the sql threshold value. </summary>
        /// <returns>
        /// Returns the sql log file threshold.</returns>
        /// <remarks>
        /// A default value of <c>OptionsManager.DefaultSqlThresholdMS</c> is returned if unable to read the value.</remarks>		
        /// <seealso cref="OptionsManager.SqlThresholdMS"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static int GetSqlThreshold()
        {
            // Kept when the key, the value or the read fails.
            int threshold = DefaultSqlThresholdMS;
            RegistryKey regKeyApp = null;

            try
            {
                // A missing base key ends in the catch the same way as in GetLogPath.
                regKeyApp = Registry.LocalMachine.OpenSubKey(BaseKey);
                object regVal = regKeyApp.GetValue(SqlThresholdValName);
                if (regVal != null)
                    threshold = Convert.ToInt32(regVal);
            }
            catch (Exception exception)    //Does not have access to read the registry values
            {
                System.Diagnostics.Trace.WriteLine("OptionsManager.GetSqlThreshold get exception:" + exception.Message);
            }
            finally
            {
                if (regKeyApp != null)
                    regKeyApp.Close();
            }
            return threshold;
        }


        /// <summary>
        /// Saves the currently selected options/settings to an XML file.</summary>
        /// <param name="path"><see cref="System.IO.Path"/> to the XML file.</param>
        /// <remarks>
        /// Use <c>LoadProfile()</c> to read the profile into the current options.</remarks>
        /// <seealso cref="OptionsManager.LoadProfile(string)"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122")]
        public void SaveProfile(string path)
        {
            // Builds a ZaldazoLogProfile root holding Path, DiskSpaceThreshold and SqlThresholdMS
            // elements, followed by one element per log type with an enabled attribute, a
            // Formatting child and Module children; rollover settings and the unmanaged flag are
            // not written.
            XmlDocument doc = new XmlDocument();

            XmlElement rootEl = doc.CreateElement("ZaldazoLogProfile");
            doc.AppendChild(rootEl);

            XmlElement el = doc.CreateElement("Path");
            rootEl.AppendChild(el);
            // InnerText escapes any XML-special characters in the path.
            el.InnerText = logPath;

            el = doc.CreateElement("DiskSpaceThreshold");
            rootEl.AppendChild(el);
            el.InnerText = Convert.ToString(diskspaceThresholdMB);

            // The element name comes from the same constant LoadProfile looks up, so the two stay
            // in step.
            el = doc.CreateElement(SqlThresholdValName);
            rootEl.AppendChild(el);
            el.InnerText = Convert.ToString(sqlThresholdMS);

            //app log
            el = doc.CreateElement("AppLog");
            rootEl.AppendChild(el);
            // Convert.ToString(bool) writes "True" or "False", which Convert.ToBoolean in
            // LoadProfile parses back.
            el.SetAttribute("enabled", Convert.ToString(appLogEnabled));

            XmlElement subEl = doc.CreateElement("Formatting");
            el.AppendChild(subEl);
            // Format is saved as its int value.
            subEl.SetAttribute("fileFormat", Convert.ToString((int)appLogFormat.Format));
            subEl.SetAttribute("showDateTime", Convert.ToString(appLogFormat.ShowDateTime));
            subEl.SetAttribute("showMessageLevel", Convert.ToString(appLogFormat.ShowMessageLevel));
            subEl.SetAttribute("showModuleName", Convert.ToString(appLogFormat.ShowModuleName));
            subEl.SetAttribute("showProcessId", Convert.ToString(appLogFormat.ShowProcessId));
            subEl.SetAttribute("showThreadId", Convert.ToString(appLogFormat.ShowThreadId));
            subEl.SetAttribute("showWorkingSet", Convert.ToString(appLogFormat.ShowWorkingSet));

            // Each module becomes a Module element with name, level and enabled attributes, the
            // shape LoadProfile reads.
            foreach (LogModule lm in appModuleArray)
            {
                XmlElement modEl = doc.CreateElement("Module");
                el.AppendChild(modEl);
                modEl.SetAttribute("name", lm.Name);
                modEl.SetAttribute("level", Convert.ToString(lm.LogLevel));
                modEl.SetAttribute("enabled", Convert.ToString(lm.Enabled));
            }

            //SOAP log
            el = doc.CreateElement("SoapLog");
            rootEl.AppendChild(el);
            subEl = doc.CreateElement("Formatting");
            el.AppendChild(subEl);

            // Setting the attribute after appending the child gives the same XML as the other
            // sections.
            el.SetAttribute("enabled", Convert.ToString(soapLogEnabled));
            subEl.SetAttribute("fileFormat", Convert.ToString((int)soapLogFormat.Format));
            subEl.SetAttribute("showDateTime", Convert.ToString(soapLogFormat.ShowDateTime));
            subEl.SetAttribute("showMessageLevel", Convert.ToString(soapLogFormat.ShowMessageLevel));
            subEl.SetAttribute("showModuleName", Convert.ToString(soapLogFormat.ShowModuleName));
            subEl.SetAttribute("showProcessId", Convert.ToString(soapLogFormat.ShowProcessId));
            subEl.SetAttribute("showThreadId", Convert.ToString(soapLogFormat.ShowThreadId));
            subEl.SetAttribute("showWorkingSet", Convert.ToString(soapLogFormat.ShowWorkingSet));
            foreach (LogModule lm in soapModuleArray)
            {
                XmlElement modEl = doc.CreateElement("Module");
                el.AppendChild(modEl);
                modEl.SetAttribute("name", lm.Name);
                modEl.SetAttribute("level", Convert.ToString(lm.LogLevel));
                modEl.SetAttribute("enabled", Convert.ToString(lm.Enabled));
            }

            //SQL log
            el = doc.CreateElement("SqlLog");
            rootEl.AppendChild(el);
            el.SetAttribute("enabled", Convert.ToString(sqlLogEnabled));
            subEl = doc.CreateElement("Formatting");
            el.AppendChild(subEl);
            subEl.SetAttribute("fileFormat", Convert.ToString((int)sqlLogFormat.Format));
            subEl.SetAttribute("showDateTime", Convert.ToString(sqlLogFormat.ShowDateTime));
            subEl.SetAttribute("showMessageLevel", Convert.ToString(sqlLogFormat.ShowMessageLevel));
            subEl.SetAttribute("showModuleName", Convert.ToString(sqlLogFormat.ShowModuleName));
            subEl.SetAttribute("showProcessId", Convert.ToString(sqlLogFormat.ShowProcessId));
            subEl.SetAttribute("showThreadId", Convert.ToString(sqlLogFormat.ShowThreadId));
            subEl.SetAttribute("showWorkingSet", Convert.ToString(sqlLogFormat.ShowWorkingSet));
            foreach (LogModule lm in sqlModuleArray)
            {
                XmlElement modEl = doc.CreateElement("Module");
                el.AppendChild(modEl);
                modEl.SetAttribute("name", lm.Name);
                modEl.SetAttribute("level", Convert.ToString(lm.LogLevel));
                modEl.SetAttribute("enabled", Convert.ToString(lm.Enabled));
            }

            //SVC log
            el = doc.CreateElement("SvcLog");
            rootEl.AppendChild(el);
            el.SetAttribute("enabled", Convert.ToString(svcLogEnabled));
            subEl = doc.CreateElement("Formatting");
            el.AppendChild(subEl);
            subEl.SetAttribute("fileFormat", Convert.ToString((int)svcLogFormat.Format));
            subEl.SetAttribute("showDateTime", Convert.ToString(svcLogFormat.ShowDateTime));
            subEl.SetAttribute("showMessageLevel", Convert.ToString(svcLogFormat.ShowMessageLevel));
            subEl.SetAttribute("showModuleName", Convert.ToString(svcLogFormat.ShowModuleName));
            subEl.SetAttribute("showProcessId", Convert.ToString(svcLogFormat.ShowProcessId));
            subEl.SetAttribute("showThreadId", Convert.ToString(svcLogFormat.ShowThreadId));
            subEl.SetAttribute("showWorkingSet", Convert.ToString(svcLogFormat.ShowWorkingSet));
            foreach (LogModule lm in svcModuleArray)
            {
                XmlElement modEl = doc.CreateElement("Module");
                el.AppendChild(modEl);
                modEl.SetAttribute("name", lm.Name);
                modEl.SetAttribute("level", Convert.ToString(lm.LogLevel));
                modEl.SetAttribute("enabled", Convert.ToString(lm.Enabled));
            }

            // Overwrites an existing file; unlike the registry methods, failures here propagate to
            // the caller.
            doc.Save(path);
        }


        /// <summary>
        /// Reads XML file for configuring all options/settings.</summary>
        /// <param name="path"><see cref="System.IO.Path"/> to the XML file.</param>
        /// <remarks>
        /// Use <c>SaveProfile()</c> to write the current options manager settings to a profile.</remarks>
        /// <seealso cref="OptionsManager.SaveProfile(string)"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122")]
		public void LoadProfile(string path)
        {
            // No exception handling: a missing file or malformed XML throws to the caller. Changes
            // stay in memory until Update is called.
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // A document whose root element is not ZaldazoLogProfile is rejected before any state
            // is touched.
            XmlElement rootEl = (XmlElement)doc.SelectSingleNode("ZaldazoLogProfile");
            if (rootEl == null)
                throw new Exception("OptionsManager.LoadProfile - invalid profile file");

            // Clear runs first so modules are appended to empty arrays rather than duplicated; if
            // anything below throws, the settings are left reset and partly filled.
            Clear();

            // A missing element makes SelectSingleNode return null, and reading its InnerText then
            // throws.
            logPath = rootEl.SelectSingleNode("Path").InnerText;
            // Non-numeric text makes Convert.ToInt32 throw a FormatException.
            diskspaceThresholdMB = Convert.ToInt32(rootEl.SelectSingleNode("DiskSpaceThreshold").InnerText);
            sqlThresholdMS = Convert.ToInt32(rootEl.SelectSingleNode(SqlThresholdValName).InnerText);

            //app modules
            XmlElement appEl = (XmlElement)rootEl.SelectSingleNode("AppLog");
            // The attribute must read "True" or "False" (any case); a missing or other value makes
            // Convert.ToBoolean throw.
            appLogEnabled = Convert.ToBoolean(appEl.GetAttribute("enabled"));
            XmlElement subEl = (XmlElement)appEl.SelectSingleNode("Formatting");
            // Formatting is loaded into the fresh LogFormat that Clear just created.
            appLogFormat.LoadXml(subEl);
            XmlNodeList nodeList = appEl.SelectNodes("Module");
            foreach (XmlElement el in nodeList)
            {
                LogModule lm = new LogModule(el.GetAttribute("name"), Convert.ToInt32(el.GetAttribute("level")),
                    Convert.ToBoolean(el.GetAttribute("enabled")));
                // Modules keep the order they have in the file.
                appModuleArray.Add(lm);
            }

            //soap modules
            {
                // Each section sits in its own block so its element variable stays local; the same
                // steps follow for SOAP, SQL and service.
                XmlElement soapEl = (XmlElement)rootEl.SelectSingleNode("SoapLog");
                soapLogEnabled = Convert.ToBoolean(soapEl.GetAttribute("enabled"));
                subEl = (XmlElement)soapEl.SelectSingleNode("Formatting");
                soapLogFormat.LoadXml(subEl);
                nodeList = soapEl.SelectNodes("Module");
                foreach (XmlElement el in nodeList)
                {
                    LogModule lm = new LogModule(el.GetAttribute("name"), Convert.ToInt32(el.GetAttribute("level")),
                        Convert.ToBoolean(el.GetAttribute("enabled")));
                    soapModuleArray.Add(lm);
                }
            }

            //sql modules
            {
                XmlElement sqlEl = (XmlElement)rootEl.SelectSingleNode("SqlLog");
                sqlLogEnabled = Convert.ToBoolean(sqlEl.GetAttribute("enabled"));
                subEl = (XmlElement)sqlEl.SelectSingleNode("Formatting");
                sqlLogFormat.LoadXml(subEl);
                nodeList = sqlEl.SelectNodes("Module");
                foreach (XmlElement el in nodeList)
                {
                    LogModule lm = new LogModule(el.GetAttribute("name"), Convert.ToInt32(el.GetAttribute("level")),
                        Convert.ToBoolean(el.GetAttribute("enabled")));
                    sqlModuleArray.Add(lm);
                }
            }

            //svc modules
            {
                XmlElement svcEl = (XmlElement)rootEl.SelectSingleNode("SvcLog");
                svcLogEnabled = Convert.ToBoolean(svcEl.GetAttribute("enabled"));
                subEl = (XmlElement)svcEl.SelectSingleNode("Formatting");
                svcLogFormat.LoadXml(subEl);
                nodeList = svcEl.SelectNodes("Module");
                foreach (XmlElement el in nodeList)
                {
                    LogModule lm = new LogModule(el.GetAttribute("name"), Convert.ToInt32(el.GetAttribute("level")),
                        Convert.ToBoolean(el.GetAttribute("enabled")));
                    svcModuleArray.Add(lm);
                }
            }
        }

        /// <summary>
        /// Resets configuration to default.</summary>
        /// <remarks>
        /// Log file path = <c>OptionsManager.DefaultLogPath</c></remarks>
        public void Clear()
        {
            // Rollover type, times and size are not reset, and the module array instances are kept
            // and only emptied.
            diskspaceThresholdMB = DefaultDiskspaceThresholdMB;
            sqlThresholdMS = DefaultSqlThresholdMS;
            logPath = DefaultLogPath;

            // LoadProfile has no element for this flag, so after a profile load it is always
            // false.
            unmanagedCodeLoggingEnabled = false;

            appLogEnabled = false;
            // A new instance, not a reset, so earlier references to the old format are detached.
            appLogFormat = new LogFormat();
            // Emptied in place, which requires the constructor to have assigned the array.
            appModuleArray.Clear();

            soapLogEnabled = false;
            soapLogFormat = new LogFormat();
            soapModuleArray.Clear();

            sqlLogEnabled = false;
            sqlLogFormat = new LogFormat();
            sqlModuleArray.Clear();

            svcLogEnabled = false;
            svcLogFormat = new LogFormat();
            svcModuleArray.Clear();
        }

        /// <summary>
        /// fileName is the base log path for logType; the method finds the current file for that
        /// type and rolls it over when it is due, taking fileLock only inside CreateNewFile.
        /// </summary>
        internal void ValidateRollover(string fileName, LogType logType, object fileLock)
        {
            // With rollover off, neither the folder nor the file is examined.
            if (rolloverType == RolloverType.NoRollover)
                return;

            // Resolves to an existing CurrentType file in the same folder, or keeps the given name
            // when none exists.
            fileName = this.GetFileName(fileName, logType);

            // A file that does not exist yet has nothing to roll over.
            if (File.Exists(fileName))
            {
                FileInfo fileInfo = new FileInfo(fileName);

                if (rolloverType == Logging.RolloverType.TimeBased)
                {
                    // Age is measured from the file's creation time; because CreateNewFile creates
                    // each new current file, that time marks the start of the period.
                    DateTime createTime = fileInfo.CreationTime;
                    DateTime currentTime = System.DateTime.Now;
                    TimeSpan span = currentTime.Subtract(createTime);

                    switch (rolloverTimes)
                    {
                        case RolloverTimes.Hourly:
                            // TotalHours is fractional: 59 minutes gives about 0.98 and no
                            // rollover, while 60 minutes gives 1.0 and rolls over.
                            if (span.TotalHours >= 1)
                                CreateNewFile(fileName, logType, fileLock);
                            break;

                        case RolloverTimes.Daily:
                            // Days counts whole days only, so a file 23 hours 59 minutes old gives
                            // 0 and is kept, and one 24 hours old gives 1.
                            if (span.Days >= 1)
                                CreateNewFile(fileName, logType, fileLock);
                            break;
                        case RolloverTimes.Weekly:
                            // Rolls over once the file is at least 7 whole days old.
                            if (span.Days >= 7)
                                CreateNewFile(fileName, logType, fileLock);
                            break;
                        case RolloverTimes.Monthly:
                            // A month is approximated as 30 whole days.
                            if (span.Days >= 30)    //close enough
                                CreateNewFile(fileName, logType, fileLock);
                            break;
                        // Unknown values never roll over.
                        default:
                            break;
                    }
                }
                //Assymption is that we will want
                //to put megabytes:
                //MB = Bytes/1024/1024
                else
                {
                    // Size branch, taken for any rollover type that is neither NoRollover nor
                    // TimeBased.
                    double bytes = fileInfo.Length;
                    double kb = bytes / 1024;
                    double mb = kb / 1024;

                    // Strictly greater: with a limit of 10, a file of exactly 10,485,760 bytes
                    // (10.0 MB) stays and one byte more triggers rollover; a limit of 0 disables
                    // this check.
                    if ((rolloverMBSize > 0) && (mb > rolloverMBSize))
                    {
                        CreateNewFile(fileName, logType, fileLock);
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Archives the current file and creates an empty replacement, holding the caller's lock
        /// for the whole step.
        /// </summary>
        private void CreateNewFile(string fileName, LogType logType, object fileLock)
        {
            bool lockTaken = false;

            try
            {
                // lockTaken is set only once the lock is held, so the finally releases it only
                // when it was acquired, even if the move or the create throws.
                Monitor.Enter(fileLock, ref lockTaken);

                // Captured before the move; its Name, Extension and FullName still describe the
                // original path and are used to build the new name.
                FileInfo fileInfo = new FileInfo(fileName);

                // The file is moved into the OldLogs subfolder under a timestamped name from
                // GetFormattedFileName.
                File.Move(fileName, GetFormattedFileName(fileName, logType));

                DateTime fileDate = System.DateTime.Now;
                // Numbers are not zero-padded: an AppLog rollover at 9:05 with extension ".log"
                // produces "CurrentAppLog-{year}-{month}-{day}--Time-9-5.log".
                string currentLog = string.Format("Current{0}-{1}-{2}-{3}--Time-{4}-{5}{6}",
                    logType.ToString(),
                    fileDate.Year,
                    fileDate.Month,
                    fileDate.Day,
                    fileDate.Hour,
                    fileDate.Minute,
                    fileInfo.Extension);

                // Swaps the file name for the new one in the full path, keeping the directory;
                // Replace substitutes every occurrence of the old name.
                currentLog = fileInfo.FullName.Replace(fileInfo.Name, currentLog);

                // The stream from File.Create is closed at once, leaving an empty, unlocked file
                // that GetFileName's "Current" filter will find on the next call.
                File.Create(currentLog).Close();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(fileLock);
                }
            }
        }

        /// <summary>
        /// Returns the full archive path inside an OldLogs folder next to the log file, creating
        /// that folder when needed.
        /// </summary>
        private string GetFormattedFileName(string fileName, LogType logType)
        {
            //Build the oldlogs folder if necessary
            FileInfo fileInfo = new FileInfo(fileName);
            // Removing the file name from the full path leaves the directory with its trailing
            // separator.
            string folderName = fileInfo.FullName.Replace(fileInfo.Name, "");
            folderName = Path.Combine(folderName, "OldLogs") + Path.DirectorySeparatorChar;

            DirectoryInfo info = new DirectoryInfo(folderName);

            // Creates the archive folder on first use only.
            if (!info.Exists)
                info.Create();


            DateTime transferDate = System.DateTime.Now;
            // The archive name has no "Current" prefix, so archived files never match
            // GetFileName's filter; the numbers are unpadded, as in CreateNewFile.
            folderName += string.Format("{0}-{1}-{2}-{3}--Time-{4}-{5}{6}",
                logType.ToString(),
                transferDate.Year,
                transferDate.Month,
                transferDate.Day,
                transferDate.Hour,
                transferDate.Minute,
                fileInfo.Extension);

            return folderName;
        }

        /// <summary>
        /// The parameter logPath shadows the field of the same name; only the argument is used
        /// here.
        /// </summary>
        public string GetFileName(string logPath, LogType logType)
        {
            FileInfo fileInfo = new FileInfo(logPath);

            // For "D:\\Logs\\App.log" and LogType.AppLog the filter is "CurrentAppLog*.log".
            string nameFilter = string.Format("Current{0}*{1}", logType.ToString(), fileInfo.Extension);            
            // Only the log file's own directory is searched, so files in the OldLogs subfolder are
            // not found.
            string[] files = Directory.GetFiles(fileInfo.FullName.Replace(fileInfo.Name, ""), nameFilter);

            // When several files match, the first entry returned by Directory.GetFiles is used;
            // with none, the given path comes back unchanged and may not exist yet.
            if (files.Length > 0)
                return files[0];
            else
                return logPath;
        }
    }


}
