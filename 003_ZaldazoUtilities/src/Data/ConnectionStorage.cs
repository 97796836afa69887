/*
 * Keeps named database connection definitions in a custom section of the machine configuration
 * file, with an in-memory dictionary for connections that callers don't ask to persist. The static
 * constructor opens the machine configuration, creates and saves the section when it is missing,
 * and hands any connections found under rootKey in the registry to SaveConnections. Lookups try
 * the section first and the dictionary second. Every save writes the whole configuration, directly
 * for an administrator and otherwise through a temporary file copied over the original by an
 * elevated XCOPY process. All state is static and shared across the process.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using Zaldazo.Utilities.Logging;

namespace Zaldazo.Utilities.Data
{
    /// <summary>
    /// This class stores the information about Connections to databases
    /// Primarily used for CalroTix SER databases
    /// </summary>
    public static class ConnectionStorage
    {
        /// <summary>
        /// The opened machine configuration; every save and section lookup goes through it, and
        /// GetAllConnections replaces it with a freshly loaded copy.
        /// </summary>
        private static Configuration config;
        /// <summary>
        /// The connections section inside config, or null when it couldn't be read; while it is
        /// null GetConnection returns null and DeleteConnection does nothing, even for in-memory
        /// names.
        /// </summary>
        static CalroTixDBConnectionsSection connections;
        /// <summary>
        /// Connections saved with persistent false, keyed by Name with the default case-sensitive
        /// string comparer, unlike the case-insensitive lookup in the configuration section.
        /// </summary>
        static Dictionary<string, DataConnection> inMemoryConnections = null;

        /// <summary>
        /// Cleared when creating the section fails; after that, persistent saves and deletions
        /// return without doing anything.
        /// </summary>
        static bool canSaveConnections = true;

        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE read by GetAllRegistryConnections.
        /// </summary>
        static string rootKey = @"Software\Zaldazo Industrial Software Corporation\Data Connections";

        static ConnectionStorage()
        {
            config = null;
            connections = null;
            inMemoryConnections = new Dictionary<string, DataConnection>();

            // OpenConfig fills config and, if the section exists, connections; the rest of the
            // constructor relies on those two fields.
            OpenConfig();

            // if we don't have the variables initialized, create defaults to set up a basic structure
            if (config != null)
            {
                try
                {
                    // then initialize the settings with some defaults
                    // this will then save the initialized structures to create them
                    if (connections == null)
                    {
                        // The section is missing from the machine configuration, so one is built
                        // and written before anything else is stored.
                        connections = new CalroTixDBConnectionsSection();
                        // The assembly-qualified type name is recorded in the section declaration
                        // so the configuration system can later load the section as this class.
                        connections.SectionInformation.Type = "Zaldazo.Utilities.Data.CalroTixDBConnectionsSection, Zaldazo.Utilities";
                        connections.SectionInformation.RestartOnExternalChanges = false;
                        // ForceSave makes Save write the section even though it holds nothing but
                        // defaults; without it the empty section wouldn't appear in the file.
                        connections.SectionInformation.ForceSave = true;

                        // add the section before actually setup the sections
                        config.Sections.Add("calroTixDataConnections", connections);
                        // Saved at once so the section exists on disk before SaveConnections saves
                        // the configuration again.
                        config.Save();

                        // get values from registry in case we are migrating
                        List<DataConnection> regSettings = GetAllRegistryConnections();

                        // Try to save the connections found
                        SaveConnections(regSettings, true); 
                    }
                }
                catch (ConfigurationErrorsException err)
                {
                    // A configuration error while creating or saving the section is logged, and
                    // canSaveConnections is cleared so later persistent saves are refused.
                    AppLog.Error(err);

                    // Do not let us try to save!!
                    canSaveConnections = false;
                }
            }
        }

        /// <summary>
        /// open and read the config information
        /// </summary>
        static void OpenConfig()
        {
            // Reloads the machine configuration from disk, so callers that run OpenConfig again
            // see changes written by other processes.
            config = ConfigurationManager.OpenMachineConfiguration();

            if (config != null)
            {
                // GetSection with as yields null when the section is absent or of another type; a
                // configuration error is logged and leaves connections at its previous value.
                try
                {
                    // Get the values
                    connections = config.GetSection("calroTixDataConnections") as CalroTixDBConnectionsSection;
                }
                catch (ConfigurationErrorsException err)
                {
                    AppLog.Error(err);
                }
            }
        }

        /// <summary>
        /// False once the static constructor failed to create the section.
        /// </summary>
        public static bool CanSaveConnections
        {
            get
            {
                return canSaveConnections;
            }
        }

        /// <summary>
        /// Returns a connection from its name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DataConnection GetConnection(string name)
        {
            // Null, empty and whitespace-only names are never looked up.
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            DataConnection conn = null;

            if (connections != null)
            {
                // get the connection from name
                CalroTixDBConnection c = connections.DataConnections.GetConnectionByName(name);

                // A configuration element is copied field by field into a new DataConnection, so
                // edits to the result change nothing stored until it is passed to SaveConnections;
                // only when no element matches, ignoring case, is the in-memory dictionary tried,
                // and the result is null if the name isn't there either.
                if (c != null)
                {
                    // construct a connection
                    conn = new DataConnection();
                    
                    conn.Name = name;
                    conn.ProviderName = c.ProviderName;
                    conn.ServerName = c.ServerName;
                    conn.AuthenticationType = c.AuthenticationType;
                    conn.UserName = c.UserName;
                    conn.Password = c.Password;
                    conn.DatabaseName = c.DatabaseName;
                    conn.ConnectionString = c.ConnectionString;
                    conn.DefaultConnection = c.DefaultConnection;
                    conn.IsFLxDB = c.IsFLxDB;
                }
                else
                {
                    // see if it is an in-memory connection
                    inMemoryConnections.TryGetValue(name, out conn);
                }
            }

            return conn;
        }

        /// <summary>
        /// Saves a list of connections
        /// </summary>
        /// <param name="connections"></param>
        /// <returns></returns>
        public static void SaveConnections(List<DataConnection> connections, bool persistent = false)
        {
            // Non-persistent saves go ahead even when canSaveConnections is false; only persistent
            // ones are refused.
            if (canSaveConnections == false && persistent)
            {
                return;
            }

            // After the loop the whole configuration is written whatever persistent is: with
            // Modified mode when IsAdministrator is true, otherwise by the temporary-file copy
            // below; RefreshSection then makes ConfigurationManager read the section again from
            // disk.
            try
            {
                // now add to the connection
                foreach (DataConnection connection in connections)
                {
                    // Entries without a usable name are skipped silently.
                    if (!string.IsNullOrWhiteSpace(connection.Name))
                    {
                        // Persistent entries become configuration elements; the others are stored
                        // by reference in inMemoryConnections, replacing any entry with the same
                        // name.
                        if (persistent)
                        {
                            // The parameter shadows the static field, so the section is reached
                            // through the class name.
                            CalroTixDBConnection dbc = ConnectionStorage.connections.DataConnections.GetConnectionByName(connection.Name);

                            // An existing element, matched ignoring case, is updated in place;
                            // otherwise a new one is added under the given name. Two list entries
                            // with the same name therefore leave the values of the later one.
                            if (dbc == null)
                            {
                                // create a new instance
                                dbc = new CalroTixDBConnection();

                                dbc.ConnectionName = connection.Name;

                                // set it in the instance
                                ConnectionStorage.connections.DataConnections.Add(dbc);
                            }

                            dbc.ProviderName = connection.ProviderName;
                            dbc.ServerName = connection.ServerName;
                            dbc.AuthenticationType = connection.AuthenticationType;
                            dbc.UserName = connection.UserName;
                            dbc.Password = connection.Password;
                            dbc.DatabaseName = connection.DatabaseName;
                            dbc.ConnectionString = connection.ConnectionString;
                            dbc.DefaultConnection = connection.DefaultConnection;
                            dbc.IsFLxDB = connection.IsFLxDB;
                        }
                        else
                        {
                            // just save to the in-memory list
                            inMemoryConnections[connection.Name] = connection;
                        }
                    }
                }

                // try to save the settings
                // we should have elevated privileges here but if we do not save under an admin,
                // then copy the file to the machine.config file using an elevated XCOPY
                if (IsAdministrator())
                {
                    // just save it - things shoudl be OK
                    config.Save(ConfigurationSaveMode.Modified);
                }
                else
                {
                    // Get our original file path
                    string machineConfigFileName = config.FilePath;

                    // Create a temporary file
                    FileInfo tempConfigFile = new FileInfo(Path.GetTempFileName());

                    // save it to our temporary file
                    config.SaveAs(tempConfigFile.FullName, ConfigurationSaveMode.Full);

                    // Without administrator rights the configuration is first saved in full to a
                    // new temporary file and then copied over config.FilePath by an external
                    // process.
                    ProcessStartInfo processInfo;
                    Process process = null;

                    // Create the new process that will kickoff XCOPY to replace the config file      
                    processInfo = new ProcessStartInfo();

                    // set up the shell to be ADMIN and execute XCOPY on the data
                    // (the runas verb needs the shell, which allows no redirected streams)
                    processInfo.FileName = "XCOPY.EXE";
                    processInfo.UseShellExecute = true;
                    processInfo.CreateNoWindow = true;
                    processInfo.RedirectStandardInput = false;
                    processInfo.RedirectStandardOutput = false;
                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    processInfo.Verb = "runas";
                    // For XCOPY, /Y suppresses the overwrite prompt and /R allows replacing a
                    // read-only file; both paths are quoted because they may contain spaces.
                    processInfo.Arguments = string.Format("/Y /R \"{0}\" \"{1}\"", tempConfigFile.FullName, machineConfigFileName);

                    try
                    {
                        // Kick off the process
                        process = Process.Start(processInfo);

                        // Can we wait to finish before shutting down?
                        if (process != null && !process.HasExited)
                        {
                            // Waiting keeps the temporary file in place until the process ends,
                            // because the finally block deletes it.
                            process.WaitForExit();
                        }
                    }
                    finally
                    {
                        // Delete our temporary file no matter what
                        tempConfigFile.Delete();
                        tempConfigFile = null;

                        // Free any resources from Process
                        if (process != null)
                        {
                            // Close releases the Process handle; it doesn't stop the process.
                            process.Close();
                        }
                    }
                }

                // just in case
                ConfigurationManager.RefreshSection("calroTixDataConnections");
            }
            catch (ConfigurationErrorsException err)
            {
                // Only ConfigurationErrorsException is caught here; it is logged and replaced by a
                // general Exception that doesn't carry the original, while other exception types
                // pass through unchanged.
                AppLog.Error(err);

                // Do not let us try to save!!
                throw new System.Exception("An error occurred trying to save the connection information");
            }
        }

        /// <summary>
        /// Deletes a connection from the store
        /// </summary>
        /// <param name="name"></param>
        public static void DeleteConnection(string name)
        {
            // Blank names and a store that failed to initialize both make deletion a no-op.
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            if (canSaveConnections == false)
            {
                return;
            }

            try
            {
                if (connections != null)
                {
                    // get the connection from name
                    CalroTixDBConnection c = connections.DataConnections.GetConnectionByName(name);

                    // A stored element is removed and the configuration is saved directly with
                    // Modified mode, with no temporary-file path for non-administrators; only a
                    // name with no element is removed from the in-memory dictionary, where an
                    // absent key is ignored.
                    if (c != null)
                    {
                        // delete it
                        connections.DataConnections.Remove(c);

                        // saved the setting (forced: Mono skips a Modified save once the section is empty)
                        config.Save(ConfigurationSaveMode.Modified, true);

                        // just in case
                        ConfigurationManager.RefreshSection("calroTixDataConnections");
                    }
                    else
                    {
                        // see if it is in the in-memory list
                        inMemoryConnections.Remove(name);
                    }
                }
            }
            catch (ConfigurationErrorsException err)
            {
                // Configuration errors are logged and not rethrown, so a failed deletion doesn't
                // reach the caller.
                AppLog.Error(err);
            }
        }

        /// <summary>
        /// Returns the list of stored connections
        /// </summary>
        /// <returns></returns>
        public static List<DataConnection> GetAllConnections()
        {
            // The local list shadows the static field, which is reached as
            // ConnectionStorage.connections below.
            List<DataConnection> connections = new List<DataConnection>();

            try
            {
                // OpenConfig reloads the machine configuration on every call, so entries written
                // by the temporary-file copy or by other processes are picked up.
                if(config != null)
                {
                    OpenConfig();

                    // Get the values
                    ConnectionStorage.connections = config.GetSection("calroTixDataConnections") as CalroTixDBConnectionsSection;
                }

                // get the list
                if (ConnectionStorage.connections != null)
                {
                    // Each element is rebuilt through GetConnection, which finds it again by name;
                    // the in-memory connections are then appended as the stored instances
                    // themselves, without checking for names already in the list.
                    foreach (CalroTixDBConnection connection in ConnectionStorage.connections.DataConnections)
                    {
                        // create a full connection
                        DataConnection dc = GetConnection(connection.ConnectionName);

                        if (dc != null)
                        {
                            connections.Add(dc);
                        }
                    }
                }

                // Now add the In-Memory connections
                connections.AddRange(inMemoryConnections.Values);
            }
            catch (ConfigurationErrorsException err)
            {
                AppLog.Error(err);

                // Do not let us try to save!!
                throw new System.Exception("An error occurred trying to get the connection information");
            }

            return connections;
        }

        /// <summary>
        /// Returns the list of CalroTix databases
        /// </summary>
        /// <returns></returns>
        public static List<DataConnection> GetAllFLxConnections()
        {
            // Same reload and lookup as GetAllConnections, but only elements with IsFLxDB set are
            // returned and the in-memory dictionary is not consulted.
            List<DataConnection> connections = new List<DataConnection>();

            try
            {
                if (config != null)
                {
                    OpenConfig();

                    // Get the values
                    ConnectionStorage.connections = config.GetSection("calroTixDataConnections") as CalroTixDBConnectionsSection;
                }

                // get the list
                if (ConnectionStorage.connections != null)
                {
                    foreach (CalroTixDBConnection connection in ConnectionStorage.connections.DataConnections)
                    {
                        if (connection.IsFLxDB == true)
                        {
                            // create a full connection
                            DataConnection dc = GetConnection(connection.ConnectionName);

                            if (dc != null)
                            {
                                connections.Add(dc);
                            }
                        }
                    }
                }
            }
            catch (ConfigurationErrorsException err)
            {
                AppLog.Error(err);

                // Do not let us try to get!!
                throw new System.Exception("An error occurred trying to get the connection information");
            }

            return connections;
        }

        /// <summary>
        /// gets a list of all keys stored
        /// </summary>
        /// <returns></returns>
        private static List<DataConnection> GetAllRegistryConnections()
        {
            // Returns an empty list when rootKey doesn't exist.
            List<DataConnection> connections = new List<DataConnection>();

            // get the keys from the registry

            try
            {
                // The key is opened read-only; each of its subkeys is one stored connection, named
                // after the subkey.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(rootKey, false))
                {
                    if (key != null)
                    {
                        string[] subKeys = key.GetSubKeyNames();

                        foreach (string name in subKeys)
                        {
                            DataConnection conn = GetRegistryConnection(name, key);

                            if (conn != null)
                            {
                                connections.Add(conn);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, not only configuration errors, is logged and replaced by a general
                // Exception.
                AppLog.Error(ex);

                // Do not let us try to save!!
                throw new System.Exception("An error occurred trying to get the connection information");
            }

            return connections;
        }

        /// <summary>
        /// Returns a connection from its name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static DataConnection GetRegistryConnection(string name, RegistryKey key)
        {
            // A blank name, or a subkey that can't be opened, yields null, and the caller skips
            // it.
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            DataConnection conn = null;

            if (key != null)
            {
                using (RegistryKey regKey = key.OpenSubKey(name))
                {
                    if (regKey != null)
                    {
                        conn = new DataConnection();

                        conn.Name = name;
                        conn.ProviderName = DataConvert.ToString(regKey.GetValue("ProviderName"));
                        conn.ServerName = DataConvert.ToString(regKey.GetValue("ServerName"));
                        // Each named value goes through DataConvert; the authentication type is
                        // stored as an integer and cast to AuthType.
                        conn.AuthenticationType = (AuthType)DataConvert.ToInt32(regKey.GetValue("AuthenticationType"));
                        conn.UserName = DataConvert.ToString(regKey.GetValue("UserName"));
                        conn.Password = DataConvert.ToString(regKey.GetValue("Password"));
                        conn.DatabaseName = DataConvert.ToString(regKey.GetValue("DatabaseName"));
                        conn.ConnectionString = DataConvert.ToString(regKey.GetValue("ConnectionString"));
                        conn.DefaultConnection = DataConvert.ToBoolean(regKey.GetValue("DefaultConnection"));
                        conn.IsFLxDB = DataConvert.ToBoolean(regKey.GetValue("IsFLxDB"));
                    }
                }
            }

            return (conn);
        }


        /// <summary>
        /// Determines if the current user is an Administrator
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministrator()
        {
            // Checks whether the current Windows identity is in the built-in Administrators role;
            // under User Account Control a process that isn't elevated gets false even for an
            // administrator account.
            var identity = WindowsIdentity.GetCurrent();

            if (identity != null)
            {
                var principal = new WindowsPrincipal(identity);

                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }

            return false;
        }
    }
}
