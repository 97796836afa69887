/*
 * Declares a database manager that keeps named ODBC, OLE DB, SQL Server and PostgreSQL connections
 * and runs statements against the current one. A caller registers a connection through an Add
 * method, then reads and writes through the execute, reader, bulk-insert and update members.
 * Connect and command timeouts, UTC handling and the date format are properties of the manager,
 * not arguments of each call. The To... and EncodeString members turn values into SQL literal
 * text.
 */
using System.Data.Common;
using System.Collections.Generic;
using System;
using System.Data;

namespace Zaldazo.Utilities.Data
{
    public interface IDataManager
    {
        DatabaseType DatabaseType { get; }
        string ConnectionName { get; set; }
        string SQLConnectionString { get; }
        int ConnectTimeout { get; set; }
        int CommandTimeout { get; set; }
        bool DatabaseIsUTC { get; set; }
        bool LoggingEnabled { get; set;  }
        bool UseISO8601DateTimeFormat { get; set; }
        void TestConnection();
        bool IsValidConnectionName(string name);
        ConnectionState GetState();
        void AddOdbcConnection( string name, string connectionString );
        void AddOleDbConnection( string name, string connectionString );
        void AddSQLConnection( string name, string connectionString, bool isFLxDB = false );
        void AddSQLConnection( string name, string server, string database, AuthType authType, string userName, string password, bool isFLxDB = false );
        void AddPostgreSQLConnection( string name, string connectionString );
        void AddPostgreSQLConnection( string name, string server, string database, AuthType authType, string userName, string password );
        void DeleteConnection( string name );
        void ExecuteSQL( string sqlStatement );
        void ExecuteTransaction( List<String> sqlStatements );
        void ExecuteTransaction( string sqlStatement );
        void BulkInsert(string dstTableName, DataTable newData);
        void DynamicBulkInsert( string tableName, DataTable newData );
        DataTable GetDataTable( string sqlStatement );
        /// <summary>
        /// The parameter is typed Object rather than string, so the compiler does not check what
        /// kind of statement argument is passed.
        /// </summary>
        DataSet GetDataSet( Object sqlStatements );
        /// <summary>
        /// The two UsingDataReader overloads take the same arguments in opposite order, so the
        /// callback can be written either first or last.
        /// </summary>
        void UsingDataReader( Action<DbDataReader> codeBlock, string sqlStatement );
        void UsingDataReader( string sqlStatement, Action<DbDataReader> codeBlock );
        object GetSingleField( string sqlStatement );
        T GetSingleField<T>( string sqlStatement );
        bool TableExists( string tableName );
        bool ColumnExists( string tableName, string columnName );
        string GetSQLServerVersion();
        string GetSQLServerEdition();
        bool IsSQL2005();
        string ToSqlTime( DateTime? time );
        string ToGmtSqlTime( DateTime time );
        string ToSqlDouble( double value );
        string EncodeString( string value );
        void Update( string tableName, DataTable table, ConflictOption conflictOption = ConflictOption.CompareAllSearchableValues, bool setAllValues = false );
        /// <summary>
        /// Besides the bool result, the version found in the database comes back through dbVersion.
        /// </summary>
        bool IsValidCalroTixVersion( out string dbVersion );
        DbConnection CurrentConnection { get; }
        string CurrentConnectionProviderName { get; }
        DataTable GetOleDbSchemaTable();
        void ResetCommandTimeout();
        void Disconnect();
        List<string> GetDatabaseNames( DataConnection connection );
    }
}
