/*
 * Produces SQL Server connection strings in two ways: an instance formats one from a server, a
 * database and optional credentials, and a static method derives one from an ODBC data source
 * registered on the machine. The constructors set the instance fields, the four-argument
 * constructor switches to SQL login, and UseWindowsNTAuthentication can change the mode
 * afterwards.
 */
using System;
using Microsoft.Win32;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Summary description for ConnectionStringBuilder.
    /// </summary>
    public class ConnectionStringBuilder
    {
        private string serverName = "";
        private string databaseName = "";
        private string userName = "";
        private string password = "";
        private bool useWindowsNTAuthentication = true;

        public ConnectionStringBuilder(string theServerName, string theDataBaseName)
        {
            serverName = theServerName;
            databaseName = theDataBaseName;
            useWindowsNTAuthentication = true;
        }

        public ConnectionStringBuilder(string theServerName, string theDataBaseName, string theUserName, string thePassword)
        {
            serverName = theServerName;
            databaseName = theDataBaseName;
            userName = theUserName;
            password = thePassword;
            useWindowsNTAuthentication = false;
        }

        public bool UseWindowsNTAuthentication
        {
            get{return useWindowsNTAuthentication;}
            set{useWindowsNTAuthentication = value;}
        }

        /// <summary>
        /// Formats an SQL connection string for use with direct OLE con
        /// </summary>
        /// <returns>The connection string</returns>
        public string GetMSSqlConnectionStringDotNet()
        {
            // Values are joined as given, with spaces around each equals sign. With server SRV1,
            // database Prod and NT authentication, the result is "Data Source = SRV1; Initial
            // Catalog = Prod; Integrated Security=SSPI;". With SQL login, the last part becomes
            // User Id and Password, which are empty if the two-argument constructor was used.
            string result = "Data Source = " + serverName + "; ";
            result += "Initial Catalog = " + databaseName + "; ";
            if (useWindowsNTAuthentication)
                result += "Integrated Security=SSPI;";
            else
            {
                result += "User Id = " + userName + "; ";
                result += "Password = " + password + ";";
            }
            return result;
        }

        /// <summary>
        /// Reads the DSN's Driver value from HKLM\Software\ODBC\ODBC.ini. Only for drivers whose
        /// uppercased name contains SQLSRV or SQLNCLI does it also read Server and Database and
        /// build a SqlClient string. Every other outcome gives an empty string and an empty
        /// providerName: an empty or unregistered DSN, a driver containing ODBCJT32, or an empty
        /// server or database.
        /// </summary>
        public static string BuildLegacyVersion7ConnectionString(
            string dsnName,
            Zaldazo.Utilities.Data.AuthType authMode,
            string username,
            string password,
            out string providerName)
        {
            string DBType = "";
            string databaseConnectionString = "";
            providerName = "";
            RegistryKey DSNregKey;

            if (dsnName != "")
            {
                DSNregKey = Registry.LocalMachine.OpenSubKey(@"Software\ODBC\ODBC.ini\" + dsnName, false);
                if (DSNregKey != null)
                {
                    DBType = DataConvert.ToString(DSNregKey.GetValue("Driver"));
                    DSNregKey.Close();
                }
            }

            if (DBType != "")
            {
                // Bypass ODBC JT32 because it can't build SQL Server strings
                DBType = DBType.ToUpper();
                if (DBType.IndexOf("ODBCJT32") < 0)
                {
                    string dbName = "";
                    string dbServer = "";

                    if ((DBType.IndexOf("SQLSRV") >= 0) || (DBType.IndexOf("SQLNCLI") >= 0)) // SQLSRV = SQL Server 32. SQLNCLI (native client) = SQL Server 64?
                    {
                        // The key is opened a second time because the first handle was closed
                        // right after Driver was read.
                        DSNregKey = Registry.LocalMachine.OpenSubKey(@"Software\ODBC\ODBC.ini\" + dsnName, false);
                        if (DSNregKey != null)
                        {
                            dbServer = DataConvert.ToString(DSNregKey.GetValue("Server"));
                            dbName = DataConvert.ToString(DSNregKey.GetValue("Database"));
                            DSNregKey.Close();

                            if (dbName != "" && dbServer != "")
                            {
                                providerName = "System.Data.SqlClient";
                                databaseConnectionString = string.Format("Server={0};Database={1};", dbServer, dbName);
                                // Any authMode other than NTAuth writes the given username and
                                // password into the string.
                                if (authMode == Zaldazo.Utilities.Data.AuthType.NTAuth)
                                {
                                    databaseConnectionString += "Integrated Security=SSPI;";
                                }
                                else
                                {
                                    databaseConnectionString += string.Format("User ID={0};Password={1};", username, password);
                                }
                            }
                        }
                    }
                }
            }

            return databaseConnectionString;
        }
    }
}
