namespace Zaldazo.Utilities.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;

    using Zaldazo.Utilities.Logging;
    using Zaldazo.Utilities.Properties;

    /// <summary>
    /// Class DataManager
    /// </summary>
    public class DataManager : IDataManager
    {
        internal static int defaultCommandTimeout = 180;
        public const string Zaldazo_Database_Current_Build = "008.003.000.133";
        public const string Zaldazo_Database_Minimum_Build = "008.003.000.133";

        /// <summary>
        /// The SQL server limit for string size in a SQL statement is about 60,000 so this is the
        /// largest statement that we want to accept.  It is kind of arbitrary but if a string is
        /// larger than this the caller should just be using SaveImage or SaveImageRaw to insert
        /// large images/data directly into the database.
        /// </summary>
        public static int MaxSqlSize = 60000;

        /// <summary>
        /// all zaldazo databases are created with this defined.
        /// </summary>
        internal const string ZaldazoIdentifier = "F0AE3821-98E5-46F5-928C-007CFD903A80";

        private DatabaseType databaseType = DatabaseType.Unknown;
        private string mConnectionString;
        private string mConnectionName;
        private DbConnection mConnection;
        private bool dedicatedConnection;
        private string mProviderName;

        private int mCommandTimeout = defaultCommandTimeout;

        public delegate void InfoMessage(string message);
        private bool databaseIsUTC = true;
        private bool useISO8601DateTimeFormat = true;
        private bool mLoggingEnabled = true;
        private int mConnectTimeout = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataManager"/> class.
        /// </summary>
        public DataManager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataManager"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        internal DataManager(DatabaseType type)
            : this()
        {
            this.databaseType = type;
        }

        /// <summary>
        /// Gets the database type.
        /// </summary>
        /// <value>The type of the database.</value>
        public DatabaseType DatabaseType
        {
            get
            {
                if (this.databaseType == DatabaseType.Unknown)
                {
                    this.SetDatabaseType();
                }

                return this.databaseType;
            }
        }

        /// <summary>
        /// Gets or sets the name of the connection.
        /// </summary>
        /// <value>The name of the connection.</value>
        public string ConnectionName
        {
            get
            {
                return this.mConnectionName;
            }

            set
            {
                this.mConnectionName = value;
                BuildConnectionString(this.mConnectionName, this.mConnectTimeout, out this.mProviderName, out this.mConnectionString);
                this.databaseType = DatabaseType.Unknown;
            }
        }

        /// <summary>
        /// Gets or sets the SQL connection string.
        /// </summary>
        /// <value>The SQL connection string.</value>
        public string SQLConnectionString
        {
            get
            {
                return this.mConnectionString;
            }

            set
            {
                this.mConnectionName = string.Empty;
                this.mConnectionString = value;
                this.mProviderName = "System.Data.SqlClient";
                this.databaseType = DatabaseType.Unknown;
            }
        }

        /// <summary>
        /// Sets the type of the database.
        /// </summary>
        private void SetDatabaseType()
        {
            if (this.mConnectionName == string.Empty)
            {
                return; // custom connection string, so can't determine database type this way
            }

            this.databaseType = DatabaseType.Other;

            try
            {
                this.GetDataTable("SELECT * FROM UserBases WHERE ID IS NULL");
                this.databaseType = DatabaseType.CalroTix;
            }
            catch
            {
                // not this we don't know, must be something else
            }
        }

        /// <summary>
        /// Tests the connection.  throws a DataManagerConnectionException if the connection cannot be open
        /// </summary>
        public void TestConnection()
        {
            DbConnection conn = this.GetConnection(this.mProviderName);

            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }
            }
            catch (SqlException ex)
            {
                AppLog.Error(ex);
                byte errorClass = ex.Errors[0].Class;

                if (errorClass >= 11 && errorClass <= 16)
                {
                    throw new DataManagerConnectionException(Resources.DataManager_ConnectionError_UserCredentials);
                }

                if (errorClass >= 17 && errorClass <= 25)
                {
                    throw new DataManagerConnectionException(Resources.DataManager_ConnectionError_HardwareFailure);
                }
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
                throw new DataManagerConnectionException(Resources.DataManager_ConnectionError_Unknown);
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Gets or sets the connect timeout in seconds.
        /// </summary>
        /// <value>The connect timeout.</value>
        public int ConnectTimeout
        {
            get
            {
                return this.mConnectTimeout;
            }

            set
            {
                this.mConnectTimeout = value;
                if (!string.IsNullOrEmpty(this.mConnectionName))
                {
                    BuildConnectionString(this.mConnectionName, this.mConnectTimeout, out this.mProviderName, out this.mConnectionString);
                }
            }
        }

        /// <summary>
        /// Resets the command timeout.
        /// </summary>
        public void ResetCommandTimeout()
        {
            this.mCommandTimeout = defaultCommandTimeout;
        }

        /// <summary>
        /// Gets or sets the command timeout in seconds.
        /// </summary>
        /// <value>The command timeout.</value>
        public int CommandTimeout
        {
            get
            {
                return this.mCommandTimeout;
            }

            set
            {
                this.mCommandTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets if the database containing UTC datetimes
        /// </summary>
        /// <value>
        ///   <c>true</c> if [database is UTC]; otherwise, <c>false</c>.
        /// </value>
        public bool DatabaseIsUTC
        {
            get
            {
                return this.databaseIsUTC;
            }

            set
            {
                this.databaseIsUTC = value;
            }
        }

        /// <summary>
        /// Gets or sets if the database SQL logging is currently on
        /// </summary>
        /// <value>
        ///   <c>true</c> if [logging enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool LoggingEnabled
        {
            get
            {
                return this.mLoggingEnabled;
            }

            set
            {
                this.mLoggingEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets if the database connection should use the yyyy-MM-ddTHH:mm:ss.fff format for dates and times.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use iso8601] date time format; otherwise, <c>false</c>.
        /// </value>
        public bool UseISO8601DateTimeFormat
        {
            get
            {
                return this.useISO8601DateTimeFormat;
            }

            set
            {
                this.useISO8601DateTimeFormat = value;
            }
        }

        /// <summary>
        /// Gets the current connection.
        /// </summary>
        /// <value>The current connection.</value>
        public DbConnection CurrentConnection
        {
            get
            {
                return this.mConnection;
            }
        }

        /// <summary>
        /// Gets the current connection provider name.
        /// </summary>
        /// <value>The current connection.</value>
        public string CurrentConnectionProviderName
        {
            get
            {
                return this.mProviderName;
            }
        }

        /// <summary>
        /// Opens this connection.
        /// </summary>
        public void OpenConnection()
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            this.dedicatedConnection = true;
        }

        /// <summary>
        /// Determines whether [is valid connection name] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///     /// <c>true</c> if [is valid connection name] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValidConnectionName(string name)
        {
            string providerName;
            string connectionString;

            BuildConnectionString(name, -1, out providerName, out connectionString);

            if (connectionString != "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <returns>ConnectionState.</returns>
        public ConnectionState GetState()
        {
            if (this.mConnection == null)
            {
                return ConnectionState.Broken;
            }

            return this.mConnection.State;
        }

        /// <summary>
        /// Adds the odbc connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connectionString">The connection string.</param>
        public void AddOdbcConnection(string name, string connectionString)
        {
            this.AddConnection(name, "System.Data.Odbc", connectionString, false);
        }

        /// <summary>
        /// Adds the OLE db connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connectionString">The connection string.</param>
        public void AddOleDbConnection(string name, string connectionString)
        {
            this.AddConnection(name, "System.Data.OleDb", connectionString, false);
        }

        /// <summary>
        /// Adds the SQL connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="IsFLxDB">Is this a FLx database?</param>
        public void AddSQLConnection(string name, string connectionString, bool IsFLxDB = false)
        {
            this.AddConnection(name, "System.Data.SqlClient", connectionString, IsFLxDB);
        }

        /// <summary>
        /// Adds the SQL connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="authType">Type of the authentication.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="IsFLxDB">Is this a FLx database?</param>
        public void AddSQLConnection(string name, string server, string database, AuthType authType, string userName, string password, bool IsFLxDB = false)
        {
            DataConnection conn = new DataConnection();
            conn.Name = name;
            conn.ProviderName = "System.Data.SqlClient";
            conn.AuthenticationType = authType;
            conn.UserName = userName;
            conn.Password = DataEncrypt.EncryptTriple(password);
            conn.ServerName = server;
            conn.DatabaseName = database;
            conn.IsFLxDB = IsFLxDB;
            List<DataConnection> conns = new List<DataConnection>() { conn };

            ConnectionStorage.SaveConnections(conns, false);
        }

        /// <summary>
        /// Adds the PostgreSQL connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connectionString">The connection string.</param>
        public void AddPostgreSQLConnection(string name, string connectionString)
        {
            this.AddConnection(name, "Npgsql", connectionString, false);
        }

        /// <summary>
        /// Adds the PostgreSQL connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="authType">Type of the authentication.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        public void AddPostgreSQLConnection(string name, string server, string database, AuthType authType, string userName, string password)
        {
            string connectionString = String.Format("Server={0};Database={1};", server, database);

            if (authType == AuthType.NTAuth)
            {
                connectionString += "Integrated Security=SSPI;"; 
            }
            else
            {
                connectionString += String.Format("User id={0};password={1};", userName, password); 
            }

            this.AddConnection(name, "Npgsql", connectionString, false);
        }

        /// <summary>
        /// Adds the connection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="connectString">The connect string.</param>
        /// <param name="IsFLxDB">Is this a FLx database?</param>
        private void AddConnection(string name, string provider, string connectString, bool IsFLxDB = false)
        {
            DataConnection conn = new DataConnection();
            conn.Name = name;
            conn.ProviderName = provider;
            conn.ConnectionString = connectString;
            conn.IsFLxDB = IsFLxDB;
            List<DataConnection> conns = new List<DataConnection>() { conn };

            ConnectionStorage.SaveConnections(conns, false);
        }

        /// <summary>
        /// Deletes the connection.
        /// </summary>
        /// <param name="name">The name.</param>
        public void DeleteConnection(string name)
        {
            ConnectionStorage.DeleteConnection(name);
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement.</param>
        public void ExecuteSQL(string sqlStatement)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);

            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sqlStatement;
                cmd.CommandTimeout = this.mCommandTimeout;

                this.StartStopWatch();
                cmd.ExecuteNonQuery();

                this.Log(sqlStatement);
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Executes the transaction.
        /// </summary>
        /// <param name="sqlStatements">The SQL statements.</param>
        public void ExecuteTransaction(List<string> sqlStatements)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            DbTransaction tran = null;
            string sql = string.Empty;

            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                tran = conn.BeginTransaction();

                foreach (string sqlStatement in sqlStatements)
                {
                    DbCommand cmd = conn.CreateCommand();
                    cmd.Transaction = tran;
                    sql = sqlStatement;
                    cmd.CommandText = sqlStatement;
                    cmd.CommandTimeout = this.mCommandTimeout;

                    this.StartStopWatch();
                    cmd.ExecuteNonQuery();

                    this.Log(sql);
                }

                tran.Commit();
            }
            catch (SqlException ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }

                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (DbException ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }

                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Occurs when [on information message].
        /// </summary>
        public event InfoMessage OnInfoMessage;

        /// <summary>
        /// Datas the manager_ info message.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Data.SqlClient.SqlInfoMessageEventArgs"/> instance containing the event data.</param>
        private void DataManager_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Console.WriteLine(e.Message);
            }

            if (this.OnInfoMessage != null)
            {
                this.OnInfoMessage(e.Message);
            }
        }

        /// <summary>
        /// Executes the transaction.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement.</param>
        public void ExecuteTransaction(string sqlStatement)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            DbTransaction tran = null;

            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sqlStatement;
                cmd.CommandTimeout = this.mCommandTimeout;

                this.StartStopWatch();

                tran = conn.BeginTransaction();
                cmd.Transaction = tran;

                cmd.ExecuteNonQuery();
                tran.Commit();

                this.Log(sqlStatement);
            }
            catch (SqlException ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }

                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (DbException ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }

                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Bulks the insert.
        /// </summary>
        /// <param name="dstTableName">Name of the DST table.</param>
        /// <param name="newData">The new data.</param>
        public void BulkInsert(string dstTableName, DataTable newData)
        {
            if (this.mProviderName.IndexOf("SqlClient") < 0)
            {
                throw new Exception(
                    "BulkInsert is currently only supported by the Microsoft SqlClient data provider.");
            }

            DbConnection conn = this.GetConnection(this.mProviderName);

            try
            {
                if (this.databaseIsUTC)
                {
                    DataManager.ToUniversalTime(newData);
                }

                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                using (SqlBulkCopy sqlBulk = new SqlBulkCopy((SqlConnection)conn))
                {
                    sqlBulk.DestinationTableName = dstTableName;
                    sqlBulk.BulkCopyTimeout = this.mCommandTimeout;
                    this.StartStopWatch();

                    sqlBulk.WriteToServer(newData);
                }

                this.Log("BULK INSERT into Table [" + dstTableName + "]");
            }
            catch (SqlException sqlException)
            {
                string timerName = "SQLLOG" + Thread.CurrentThread.ManagedThreadId.ToString();
                StopWatch.Stop(timerName, StopwatchUnits.ms);

                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: BULK INSERT into Table [" + dstTableName + "]");
                    SqlLog.Error("** ERROR MESSAGE: " + sqlException.Message);
                }

                throw sqlException;
            }
            catch (OleDbException oleDbException)
            {
                string timerName = "SQLLOG" + Thread.CurrentThread.ManagedThreadId.ToString();
                StopWatch.Stop(timerName, StopwatchUnits.ms);

                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: BULK INSERT into Table [" + dstTableName + "]");
                    SqlLog.Error("** ERROR MESSAGE: " + oleDbException.Message);
                }

                throw oleDbException;
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Dynamics the bulk insert.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="newData">The new data.</param>
        public void DynamicBulkInsert(string tableName, DataTable newData)
        {
            DynamicBulkInsert(tableName, newData, null);
        }

        public void DynamicBulkInsert(string tableName, DataTable newData, string oracleSchema)
        {
            if (newData.Rows.Count <= 0)
            {
                return;
            }

            if (this.mProviderName.IndexOf("SqlClient") < 0)
            {
                InsertNonSQLUsingStraightInserts(tableName, newData, oracleSchema);
                return;
            }

            // blob columns works only straight inserts... they don't have value constructors.
            string sql = string.Format(@"SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS 
                                                      WHERE DATA_TYPE IN ('varbinary','binary','image') 
                                                      AND TABLE_NAME = {0}", tableName.ToSQLString());
            bool sqlHasBlobColumns = 
                this.GetSingleField<bool>(sql);

            if (!sqlHasBlobColumns && newData.Rows.Count < 700) // the number of variables in a query can't exceed 2100
            {
                this.BulkInsertUsingValueArray(tableName, newData);
            }
            else if (!sqlHasBlobColumns && newData.Rows.Count < 1000)
            {
                this.BulkInsertUsingStraightInserts(tableName, newData);
            }
            else
            {
                this.BulkInsert(tableName, newData);
            }
        }

        /// <summary>
        /// Inserts the non SQL using straight inserts.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="newData">The new data.</param>
        protected void InsertNonSQLUsingStraightInserts(string tableName, DataTable newData, string oracleSchema = null)
        {
            int cols = newData.Columns.Count;
            int cnt = 0; // column count

            if (oracleSchema != null && !oracleSchema.EndsWith("."))
            {
                oracleSchema += ".";
            }

            foreach (DataRow row in newData.Rows)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append(string.Format("INSERT INTO {0}{1} (", oracleSchema, tableName));
                string fields = string.Empty;

                foreach (DataColumn col in newData.Columns)
                {
                    fields += col.ColumnName + ",";
                }

                buffer.Append(fields.TrimEnd(new char[] { ',' }));

                buffer.Append(") VALUES ");

                buffer.Append("(");
                cnt = 0;

                foreach (DataColumn col in newData.Columns)
                {
                    buffer.Append(this.ConvertToSql(row, col, oracleSchema != null));

                    if (++cnt < cols)
                    {
                        buffer.Append(",");
                    }
                }

                buffer.Append(");");
                this.ExecuteSQL(buffer.ToString());
            }
        }

        /// <summary>
        /// Bulks the insert using value array.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="newData">The new data.</param>
        protected void BulkInsertUsingValueArray(string tableName, DataTable newData)
        {
            StringBuilder buffer = new StringBuilder();
            string fields = string.Format("INSERT INTO {0} (", tableName);
            foreach (DataColumn col in newData.Columns)
            {
                fields = fields + col.ColumnName + ",";
            }

            buffer.Append(fields.TrimEnd(new char[] { ',' }));
            buffer.Append(") VALUES ");

            int cols = newData.Columns.Count;
            int rows = newData.Rows.Count;
            int rowCount = 0;
            int cnt = 0; // column count

            foreach (DataRow row in newData.Rows)
            {
                buffer.Append("(");
                cnt = 0;

                foreach (DataColumn col in newData.Columns)
                {
                    buffer.Append(this.ConvertToSql(row, col, false));

                    if (++cnt < cols)
                    {
                        buffer.Append(",");
                    }
                }

                buffer.Append(")");

                if (++rowCount < rows)
                {
                    buffer.Append(",");
                }
            }

            this.ExecuteSQL(buffer.ToString());
        }

        /// <summary>
        /// Bulks the insert using straight inserts.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="newData">The new data.</param>
        protected void BulkInsertUsingStraightInserts(string tableName, DataTable newData)
        {
            StringBuilder buffer = new StringBuilder();

            int cols = newData.Columns.Count;
            int cnt = 0; // column count
            foreach (DataRow row in newData.Rows)
            {
                string fields = string.Format("INSERT INTO {0} (", tableName);
                foreach (DataColumn col in newData.Columns)
                {
                    fields = fields + col.ColumnName + ",";
                }

                buffer.Append(fields.TrimEnd(new char[] { ',' }));
                buffer.Append(") VALUES ");

                buffer.Append("(");
                cnt = 0;

                foreach (DataColumn col in newData.Columns)
                {
                    buffer.Append(this.ConvertToSql(row, col, false));

                    if (++cnt < cols)
                    {
                        buffer.Append(",");
                    }
                }

                buffer.Append(");");
            }

            this.ExecuteSQL(buffer.ToString());
        }
        
        /// <summary>
        /// Converts the column from datatable to SQL.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <returns>System.String.</returns>
        protected string ConvertToSql(DataRow row, DataColumn col, bool toOracle = false)
        {
            if (Convert.IsDBNull(row[col]))
            {
                return "NULL";
            }

            if (col.DataType == typeof(Guid))
            {
                return ((Guid)row[col]).ToSQLString();
            }
            
            if (col.DataType == typeof(Guid?))
            {
                return ((Nullable<Guid>)row[col]).ToSQLString();
            }

            if(col.DataType == typeof(string))
            {
                return ((string)row[col]).ToSQLString();
            }

            if (col.DataType == typeof(DateTime))
            {
                if (toOracle)
                {
                    return ((DateTime)row[col]).ToGmtOracleTime();
                }

                return ((DateTime)row[col]).ToGmtSqlTime(this.useISO8601DateTimeFormat);
            }

            if (col.DataType == typeof(double))
            {
                return ToSqlDouble(DataConvert.ToDouble(row[col]));
            }

            if (col.DataType == typeof(bool))
            {
                return DataConvert.ToString(((bool)row[col]).ToSqlBool());
            }

            return Convert.ToString(row[col], CultureInfo.InvariantCulture);
        }

        public void UpdateVarBinaryField(string tableName, string fieldName, string whereClause, byte[] data)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);

            string sql = "";
            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                if (conn is SqlConnection)
                {
                    sql = String.Format("UPDATE {0} SET {1} = @data{2};",
                                        tableName,
                                        fieldName,
                                        String.IsNullOrWhiteSpace(whereClause) ?
                                            "" :
                                            " WHERE " + whereClause);

                    SqlCommand sqlCommand = new SqlCommand( sql, (SqlConnection)conn);
                    sqlCommand.CommandTimeout = mCommandTimeout;
                    this.StartStopWatch();

                    sqlCommand.Parameters.AddWithValue("@data", data);
                    sqlCommand.ExecuteNonQuery();
                    this.Log(sql);

                }
                else
                {
                    throw new DataException("Unknown database connection type encountered");
                }
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
            
        }

        /// <summary>
        /// Toes the universal time.
        /// </summary>
        /// <param name="table">The table.</param>
        private static void ToUniversalTime(DataTable table)
        {
            List<int> dateTimeColumns = new List<int>();

            int colCount = table.Columns.Count;

            for (int i = 0; i < colCount; i++)
            {
                if (table.Columns[i].DataType == typeof(DateTime))
                {
                    dateTimeColumns.Add(i);
                }
            }

            if (dateTimeColumns.Count < 1)
            {
                return;
            }

            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                foreach (int i in dateTimeColumns)
                {
                    object obj = row[i];

                    if (obj is DateTime)
                    {
                        row[i] = ((DateTime)obj).ToUniversalTime();
                    }
                }
            }
        }

        /// <summary>
        /// Toes the local time.
        /// </summary>
        /// <param name="table">The table.</param>
        private static void ToLocalTime(DataTable table)
        {
            List<int> dateTimeColumns = new List<int>();

            int colCount = table.Columns.Count;

            for (int i = 0; i < colCount; i++)
            {
                if (table.Columns[i].DataType == typeof(DateTime))
                {
                    dateTimeColumns.Add(i);
                }
            }

            if (dateTimeColumns.Count < 1)
            {
                return;
            }

            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                foreach (int i in dateTimeColumns)
                {
                    object obj = row[i];

                    if (obj is DateTime)
                    {
                        row[i] = ((DateTime)obj).ToLocalTime();
                    }
                }
            }
        }

        /// <summary>
        /// Toes the universal time.
        /// </summary>
        /// <param name="dataSet">The dataSet.</param>
        private static void ToUniversalTime(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                ToUniversalTime(table);
            }
        }

        /// <summary>
        /// Toes the local time.
        /// </summary>
        /// <param name="dataSet">The dataSet.</param>
        private static void ToLocalTime(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                ToLocalTime(table);
            }
        }

        /// <summary>
        /// Executes a sql statement and returns a dataset object
        /// </summary>
        /// <param name="sqlStatement">The SQL statement.</param>
        /// <returns>DataTable.</returns>
        public DataTable GetDataTable(string sqlStatement)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            DataTable table = new DataTable("Table");

            try
            {
                DbDataAdapter adapter = DataManager.CreateDataAdapter(this.mProviderName);
                DbCommand cmd = conn.CreateCommand();
                adapter.SelectCommand = cmd;
                cmd.CommandText = sqlStatement;
                cmd.CommandTimeout = this.mCommandTimeout;

                this.StartStopWatch();
                adapter.Fill(table);

                // We always want to fill Tables with "Table" as the name of the Table.
                // At least that's how it was before the .NET 2005 upgrade.
                // The dataAdapter will, by default, use the name of the Selected Table as the DataTable's name.
                // So to force the name of the DataTable to always be "Table" unless another name has been set.
                if (adapter.TableMappings.Count == 1)
                {
                    table.TableName = adapter.TableMappings[0].SourceTable;
                }

                this.Log(sqlStatement);

                if (this.databaseIsUTC)
                {
                    DataManager.ToLocalTime(table);
                }
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }

            return table;
        }

        /// <summary>
        /// Execute a SQL statement and into a DataSet
        /// </summary>
        /// <param name="sqlStatements">The SQL statements.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetDataSet(object sqlStatements)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            DataSet dataSet = new DataSet("DataSet1");

            string sql = "";
            try
            {
                DbDataAdapter adapter = DataManager.CreateDataAdapter(this.mProviderName);
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = this.mCommandTimeout;
                adapter.SelectCommand = cmd;

                if (sqlStatements is string)
                {
                    // single select statment
                    cmd.CommandText = (string)sqlStatements;
                    sql = cmd.CommandText;
                    this.StartStopWatch();
                    adapter.Fill(dataSet);

                    this.Log((string)sqlStatements);
                }
                else if (sqlStatements is System.Collections.IEnumerable)
                {
                    // multiple select statements
                    System.Collections.IEnumerable statements = (System.Collections.IEnumerable)sqlStatements;
                    int tableIndex = 1;

                    foreach (object sqlStatement in statements)
                    {
                        cmd.CommandText = sqlStatement.ToString();
                        sql = cmd.CommandText;
                        this.StartStopWatch();
                        DataTable table = new DataTable("Table" + tableIndex);
                        adapter.Fill(table);
                        this.Log(cmd.CommandText);
                        dataSet.Tables.Add(table);
                        tableIndex++;
                    }
                }

                if (this.databaseIsUTC)
                {
                    DataManager.ToLocalTime(dataSet);
                }
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }

            return dataSet;
        }

        /// <summary>
        /// executes sql statement but uses a datareader for performance against larges datasets.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement.</param>
        /// <param name="codeBlock">The code block.</param>
        public void UsingDataReader(string sqlStatement, Action<DbDataReader> codeBlock)
        {
            this.UsingDataReader(codeBlock, sqlStatement);
        }

        /// <summary>
        /// executes sql statement but uses a datareader for performance against larges datasets.
        /// </summary>       
        /// <param name="sqlStatement">The SQL statement.</param>
        /// <param name="codeBlock">The code block.</param>
        public void UsingDataReader(Action<DbDataReader> codeBlock, string sqlStatement)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);

            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sqlStatement;
                cmd.CommandTimeout = this.mCommandTimeout;

                this.StartStopWatch();
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    this.Log(sqlStatement);

                    codeBlock(reader);
                }
            }
            catch (DbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Executes the SQL return a Datatable.  Useful for queries which return 1 row with 1 field
        /// </summary>
        /// <param name="sqlStatement">The SQL statement.</param>
        /// <returns>System.Object.</returns>
        public object GetSingleField(string sqlStatement)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);

            object result = null;
            
            try
            {
                if (!this.dedicatedConnection)
                {
                    conn.Open();
                }

                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sqlStatement;
                cmd.CommandTimeout = this.mCommandTimeout;

                this.StartStopWatch();
                result = cmd.ExecuteScalar();
                this.Log(sqlStatement);

                if ((result is DateTime) && this.databaseIsUTC)
                {
                    result = ((DateTime)result).ToLocalTime();
                }
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sqlStatement);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }

            return result;
        }

        /// <summary>
        /// Executes the SQL return a Datatable.  Useful for queries which return 1 row with 1 field
        /// </summary>
        /// <param name="sqlStatement">The SQL statement.</param>
        /// <returns>T.</returns>
        public T GetSingleField<T>(string sqlStatement)
        { 
            object obj = this.GetSingleField(sqlStatement);
            
            // catch DBNULL and other terrible nulls
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return default(T);
            }

            Type t = typeof(T);
            t = Nullable.GetUnderlyingType(t) ?? t;

            if (obj.GetType() != t)
            {
                obj = Convert.ChangeType(obj, t);
            }

            return (T)obj;
        }

        /// <summary>
        /// Cleans the data table.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        public static void CleanDataTable(DataTable dataTable)
        {
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                Type type = dataTable.Columns[i].DataType;

                for (int j = 0; j < dataTable.Rows.Count; j++)
                {
                    if (Convert.IsDBNull(dataTable.Rows[j][i]))
                    {
                        if (type == typeof(int) || type == typeof(float) || type == typeof(double))
                        {
                            dataTable.Rows[j][i] = 0;
                        }

                        // no replacements for strings because they should be allowed a null value
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified table name exists.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns><c>true</c> if exists, else <c>false</c>.</returns>
        /// <exception cref="System.Exception">Operation not supported on this type of database</exception>
        public bool TableExists(string tableName)
        {
            if (this.mProviderName == "System.Data.SqlClient")
            {
                string sql = string.Format(@"IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME = '{0}') SELECT 'Table Exists'", (tableName ?? string.Empty).Replace("'", "''"));
                string val = DataConvert.ToString(this.GetSingleField(sql));

                if (val == "")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                throw new Exception("Operation not supported on this type of database");
            }
        }

        /// <summary>
        /// Determines whether the specified column exists in the specified table.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns><c>true</c> if the column exists; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.Exception">Operation not supported on this type of database</exception>
        public bool ColumnExists(string tableName, string columnName)
        {
            if (this.mProviderName == "System.Data.SqlClient")
            {
                string sql = string.Format(@"IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{0}' AND COLUMN_NAME= '{1}') SELECT 'Column Exists'", (tableName ?? string.Empty).Replace("'", "''"), (columnName ?? string.Empty).Replace("'", "''"));
                string val = DataConvert.ToString(this.GetSingleField(sql));

                if (val == "")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                throw new Exception("Operation not supported on this type of database");
            }
        }

        /// <summary>
        /// Gets the SQL server version.
        /// </summary>
        /// <returns>System.String.</returns>
        /// <exception cref="System.Exception">GetSQLServerVersion only supported for SQL Server Connections</exception>
        public string GetSQLServerVersion()
        {
            if (this.mProviderName != "System.Data.SqlClient")
            {
                Exception exception = new Exception("GetSQLServerVersion only supported for SQL Server Connections");
                AppLog.Error(exception);
                throw exception;
            }

            string sql = @"SELECT  SERVERPROPERTY('productversion')";
            string version = this.GetSingleField(sql) as string;

            if (version == null)
            {
                return string.Empty;
            }

            return version;
        }

        /// <summary>
        /// Gets the SQL server edition.
        /// </summary>
        /// <returns>System.String.</returns>
        /// <exception cref="System.Exception">GetSQLServerEdition only supported for SQL Server Connections</exception>
        public string GetSQLServerEdition()
        {
            if (this.mProviderName != "System.Data.SqlClient")
            {
                Exception exception = new Exception("GetSQLServerEdition only supported for SQL Server Connections");
                AppLog.Error(exception);
                throw exception;
            }

            string sql = @"SELECT SERVERPROPERTY ('edition')";
            string edition = this.GetSingleField(sql) as string;
            if (edition == null)
            {
                edition = string.Empty;
            }

            return edition;
        }

        /// <summary>
        /// Determines whether the specified dataset is SQL2005.
        /// </summary>
        /// <returns><c>true</c> if the specified dataset is SQL2005; otherwise, <c>false</c>.</returns>
        public bool IsSQL2005()
        {
            string version = this.GetSQLServerVersion();
            if (version == string.Empty)
            {
                return false;
            }

            if (DataConvert.ToInt(version.Split('.')[0]) >= 9)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the data set to the XML file.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <param name="fileName">Name of the file.</param>
        public static void WriteDataSetToXMLFile(DataSet dataSet, string fileName)
        {
            string dataSetString = dataSet.GetXml();

            FileStream fileStream = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(fileStream);
            writer.Write(dataSetString);
            writer.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Determines whether [the specified e] [is Timeout Exception].
        /// </summary>
        /// <param name="e">The SqlException.</param>
        /// <returns><c>true</c> if timeout true else <c>false</c>.</returns>
        public static bool IsTimeoutException(DbException e)
        {
            if (e is SqlException)
            {
                SqlException sqlException = (SqlException)e;

                if (sqlException.Class >= 20)
                {
                    return true;
                }

                if (sqlException.Number == 17142)
                {
                    return true; // Request Terminated, Server Shutting Down.
                }

                if (sqlException.Number == -2)
                {
                    return true; // Timeout
                }
            }

            return false;
        }

        /// <summary>
        /// Converts to SQL time.
        /// </summary>
        /// <param name="time">The date time.</param>
        /// <returns>System.String.</returns>
        public string ToSqlTime(DateTime? time)
        {
            if (!time.HasValue || (time.HasValue && time.Value.Year < 1753))
            {
                return "NULL";
            }

            return string.Format("'{0}'", time.Value.ToString(string.Format("yyyy-MM-dd{0}HH:mm:ss.fff", SQLToStringExtensions.GetDateTimeSeperator(this.useISO8601DateTimeFormat)), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Converts a datetime into a gmt version of itself in SQL format.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>System.String.</returns>
        public string ToGmtSqlTime(DateTime time)
        {
            return time.ToGmtSqlTime(this.useISO8601DateTimeFormat);
        }

        /// <summary>
        /// Formats the double value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public string ToSqlDouble(double value)
        {
            return SQLToStringExtensions.ToSqlDouble(value);
        }

        /// <summary>
        /// Formats the string for SQL usage.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public string EncodeString(string value)
        {
            if (value == null)
            {
                return value;
            }

            return value.ToSqlEncodedString();
        }

        /// <summary>
        /// Starts the stop watch.
        /// </summary>
        private void StartStopWatch()
        {
            string timerName = "SQLLOG" + Thread.CurrentThread.ManagedThreadId.ToString();
            StopWatch.Start(timerName);
        }

        /// <summary>
        /// Logs the specified SQL.
        /// </summary>
        /// <param name="sql">The SQL statement.</param>
        private void Log(string sql)
        {
            string timerName = "SQLLOG" + Thread.CurrentThread.ManagedThreadId.ToString();
            double ms = StopWatch.Stop(timerName, StopwatchUnits.ms);

            if (!this.mLoggingEnabled)
            {
                return;
            }

            SqlLog.Debug(string.Format("{0:N2} ms:  {1}", ms, sql));
        }

        /// <summary>
        /// Gets the sql connection.
        /// </summary>
        /// <param name="providerName">Name of the provider.</param>
        /// <returns>DbConnection.</returns>
        private DbConnection GetConnection(string providerName)
        {
            if (this.mConnectionString.IndexOf("Microsoft.Jet.OLEDB", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                this.dedicatedConnection = true;

                if (this.mConnection != null)
                {
                    return this.mConnection;
                }
            }
            else if (this.dedicatedConnection && this.mConnection != null)
            {
                return this.mConnection;
            }

            if (providerName == string.Empty)
            {
                return null;
            }

            this.StartStopWatch();

            DbProviderFactory factory = DbProviderFactories.GetFactory(providerName);
            DbConnection conn = factory.CreateConnection();

            if (conn is SqlConnection)
            {
                ((SqlConnection)conn).InfoMessage += new SqlInfoMessageEventHandler(this.DataManager_InfoMessage);
            }

            conn.ConnectionString = this.mConnectionString;
            this.mConnection = conn;

            if (this.dedicatedConnection)
            {
                this.mConnection.Open();
            }

            this.Log("GetConnection - " + providerName);

            return conn;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        /// <param name="conn">The conn.</param>
        private void CloseConnection(DbConnection conn)
        {
            // Don't close because someone is using the dedicated connection
            if (this.dedicatedConnection)
            {
                return;
            }

            this.InternalDisconnect(conn);
        }

        /// <summary>
        /// Internal Call to disconnect the database at any point.
        /// </summary>
        /// <param name="conn">The connection.</param>
        private void InternalDisconnect(DbConnection conn)
        {
            if (conn is SqlConnection)
            {
                ((SqlConnection)conn).InfoMessage -= new SqlInfoMessageEventHandler(this.DataManager_InfoMessage);
            }

            if (conn != null && conn.State != ConnectionState.Closed)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Disconnects from the database.
        /// </summary>
        public void Disconnect()
        {
            if (this.mConnection != null)
            {
                this.InternalDisconnect(this.mConnection);
                this.mConnection.Dispose();
            }

            this.mConnection = null;
            this.dedicatedConnection = false;
        }

        /// <summary>
        /// Gets the SQL data adapter.
        /// </summary>
        /// <param name="providerName">Name of the provider.</param>
        /// <returns>DbDataAdapter.</returns>
        private static DbDataAdapter CreateDataAdapter(string providerName)
        {
            if (providerName == string.Empty)
            {
                return null;
            }

            DbProviderFactory factory = DbProviderFactories.GetFactory(providerName);
            return factory.CreateDataAdapter();
        }

        /// <summary>
        /// Builds the connection string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connectTimeout">The connect timeout.</param>
        /// <param name="providerName">Name of the provider.</param>
        /// <param name="connectionString">The connection string.</param>
        private static void BuildConnectionString(string name, int connectTimeout, out string providerName, out string connectionString)
        {
                providerName = string.Empty;
                connectionString = string.Empty;
            try
            {
                DataConnection conn = ConnectionStorage.GetConnection(name);
                if (conn != null)
                {
                    providerName = conn.ProviderName;
                    if(providerName == "System.Data.SqlClient" && string.IsNullOrWhiteSpace(conn.ConnectionString))
                    {
                        string connectionStringValue = String.Format("Server={0};Database={1};", conn.ServerName, conn.DatabaseName);
                        if (conn.AuthenticationType == AuthType.NTAuth)
                        {
                            connectionStringValue += "Integrated Security=SSPI;";
                        }
                        else
                        {
                            connectionStringValue += String.Format("User ID={0};Password={1};", conn.UserName, DataEncrypt.DecryptTriple(conn.Password, true));
                        }

                        connectionString = connectionStringValue;
                    }
                    else
                    {
                        connectionString = conn.ConnectionString;
                    }
                }

                if (connectTimeout != -1 && connectionString != string.Empty && providerName == "System.Data.SqlClient")
                {
                    connectionString = connectionString + string.Format("Connect Timeout={0};", connectTimeout);
                }
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
                connectionString = string.Empty;
                providerName = string.Empty;
            }
        }
        
        /// <summary>
        /// Updates the specified table name.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="table">The table.</param>
        /// <param name="conflictOption">The conflictOption.</param>
        /// <param name="setAllValues"></param>
        public void Update(string tableName, DataTable table, System.Data.ConflictOption conflictOption = ConflictOption.CompareAllSearchableValues, bool setAllValues = false)
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            try
            {
                DbDataAdapter adapter = DataManager.CreateDataAdapter(this.mProviderName);
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT * FROM " + tableName;
                cmd.CommandTimeout = this.mCommandTimeout;
                adapter.SelectCommand = cmd;
                if (conn is SqlConnection)
                {
                    SqlDataAdapter sqlAdapter = (SqlDataAdapter)adapter;
                    sqlAdapter.RowUpdated += this.sqlAdapter_RowUpdated;

                    SqlCommandBuilder builder = new SqlCommandBuilder(sqlAdapter)
                    {
                        ConflictOption = conflictOption,
                        SetAllValues = setAllValues
                    };

                    SqlCommand insertCommand = builder.GetInsertCommand();                    
                    SqlCommand newInsertCommand = new SqlCommand(insertCommand.CommandText, (SqlConnection)conn);
                    foreach (SqlParameter parameter in insertCommand.Parameters)
                    {
                        newInsertCommand.Parameters.Add(new SqlParameter(parameter.ParameterName, parameter.SqlDbType, parameter.Size, parameter.SourceColumn));
                    }

                    newInsertCommand.UpdatedRowSource = UpdateRowSource.Both;
                    sqlAdapter.InsertCommand = newInsertCommand;

                    sqlAdapter.DeleteCommand = builder.GetDeleteCommand();

                    SqlCommand updateCommand = builder.GetUpdateCommand();
                    updateCommand.UpdatedRowSource = UpdateRowSource.Both;
                    sqlAdapter.UpdateCommand = updateCommand;
                    sqlAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    
                    if (this.databaseIsUTC)
                    {
                        DataManager.ToUniversalTime(table);
                    }

                    sqlAdapter.Update(table);
                }
                else
                {
                    throw new DataException("Unknown database connection type encountered");
                }
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (DBConcurrencyException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Sqls the adapter_ row updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Data.SqlClient.SqlRowUpdatedEventArgs"/> instance containing the event data.</param>
        private void sqlAdapter_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            if (e.StatementType == StatementType.Insert)
            {
                e.Status = UpdateStatus.SkipCurrentRow;
            }
        }

        /// <summary>
        /// Simple test to determine whether the current database is a valid database for this client version (at the client's current build).
        /// </summary>
        /// <param name="dbVersion">The database version.</param>
        /// <returns>
        ///   <c>true</c> if [is valid calrotix version] [the specified dbversion]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValidCalroTixVersion(out string dbVersion)
        {
            return this.IsValidCalroTixVersion(Zaldazo_Database_Current_Build, out dbVersion);
        }

        /// <summary>
        /// Simple test to determine whether the current database is a valid database for this client version (at the client's current build).
        /// </summary>
        /// <param name="clientDatabaseVersion">The client database version.</param>
        /// <param name="dbVersion">The database version.</param>
        /// <returns>
        ///   <c>true</c> if [is valid calrotix version] [the specified client database version]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValidCalroTixVersion(string clientDatabaseVersion, out string dbVersion)
        {
            if (string.IsNullOrWhiteSpace(clientDatabaseVersion))
            {
                clientDatabaseVersion = Zaldazo_Database_Current_Build;
            }
            dbVersion = "";
            string versionValue = DBVersion;
            string compareTo = clientDatabaseVersion;
            if (versionValue != null)
            {
                dbVersion = ZaldazoVersion.Format4CharacterDBVersion(versionValue);
                if (clientDatabaseVersion != compareTo)
                    return false;

                var dbBuild = versionValue.Split('.').Select(i => DataConvert.ToInt(i)).ToList();
                var clientBuild = compareTo.Split('.').Select(i => DataConvert.ToInt(i)).ToList();

                if (dbBuild.Count >= 4 && clientBuild.Count >= 4)
                {
                    if (dbBuild[0] == clientBuild[0] && dbBuild[1] == clientBuild[1] && dbBuild[2] == clientBuild[2] && dbBuild[3] == clientBuild[3])
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <returns>System.String.</returns>
        public string DBVersion
        {
            get
            {
                return this.GetSingleField<string>("SELECT Top 1 VersionValue FROM Versions WHERE IsCurrentVersion = 'True' ORDER BY UpgradeDate_BaseDateTimeUTC DESC");
            }
        }

        /// <summary>
        /// Gets the OLE DB schema table of the tables.
        /// </summary>
        /// <returns>DataTable.</returns>
        public DataTable GetOleDbSchemaTable()
        {
            DbConnection conn = this.GetConnection(this.mProviderName);
            DataTable table = new DataTable("Table1");

            try
            {
                if (conn is OleDbConnection)
                {
                    if (!this.dedicatedConnection)
                    {
                        conn.Open();
                    }

                    table = ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                }
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }

            return table;
        }

        /// <summary>
        /// Gets the database names.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> GetDatabaseNames(DataConnection connection)
        {
            List<string> databaseNames = new List<string>();
            DbConnection conn = DbProviderFactories.GetFactory(connection.ProviderName).CreateConnection();
            DataTable table = new DataTable("DatabaseNamesTable");
            const string sql = "SELECT name FROM master.dbo.sysdatabases WHERE HAS_DBACCESS(name) = 1 ORDER BY name";
            try
            {
                string connectionString = String.Format("Server={0};", connection.ServerName);
                if (connection.AuthenticationType == AuthType.NTAuth)
                {
                    connectionString += "Integrated Security=SSPI;";
                }
                else
                {
                    connectionString += String.Format("User ID={0};Password={1};", connection.UserName, DataEncrypt.DecryptTriple(connection.Password, true));
                }
                conn.ConnectionString = connectionString;
                DbDataAdapter adapter = DataManager.CreateDataAdapter(connection.ProviderName);
                DbCommand cmd = conn.CreateCommand();
                adapter.SelectCommand = cmd;
                cmd.CommandText = sql;
                cmd.CommandTimeout = this.mCommandTimeout;

                this.StartStopWatch();
                adapter.Fill(table);
                this.Log(sql);

                foreach (DataRow row in table.Rows)
                {
                    databaseNames.Add(DataConvert.ToString(row["name"]));
                }
            }
            catch (SqlException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            catch (OleDbException ex)
            {
                if (this.mLoggingEnabled)
                {
                    SqlLog.Error("** ERROR: " + sql);
                    SqlLog.Error("** ERROR MESSAGE: " + ex.Message);
                }

                throw ex;
            }
            finally
            {
                this.CloseConnection(conn);
            }
            return databaseNames;
        }
    }
}
