/*
 * Tests DataManager, ConnectionStorage and the encryption and SQL literal helpers against a live
 * PostgreSQL database and the machine.config that stores named connections. PostgreSql() registers
 * a connection named "pg test" from the environment, makes it current, and can drop and recreate a
 * test table so a test starts with no rows. Some tests change process-wide state, the current
 * culture, registry keys under HKLM and machine.config; the culture and the first-start registry
 * keys are put back in finally blocks. SQL Server-only features are checked only as far as their
 * failure on a PostgreSQL connection.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Npgsql;
using Zaldazo.Utilities;
using Zaldazo.Utilities.Data;
using Xunit;

namespace CalroTixxTend.Tests
{
    /// <summary>
    /// Runs alone: Mono rewrites machine.config in place when connections are saved, which a parallel test reading its
    /// configuration could see half written.
    /// </summary>
    [CollectionDefinition("machine.config writers", DisableParallelization = true)]
    public class MachineConfigWriters
    {
    }

    /// <summary>
    /// DataManager against the PostgreSQL server that .ci/run starts (PGHOST, PGDATABASE, PGUSER, PGPASSWORD, with the
    /// defaults .ci/run creates), the named connection store in the private machine.config, encryption and SQL helpers.
    /// </summary>
    [Collection("machine.config writers")]
    public class DataTests
    {
        /// <summary>
        /// An unset variable gives the fallback; a variable set to an empty string is used as it
        /// is.
        /// </summary>
        static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
        static readonly string Host = Env("PGHOST", "localhost"), Database = Env("PGDATABASE", "xtend_test");
        static readonly string User = Env("PGUSER", "xtend_test"), Password = Env("PGPASSWORD", "xtend_test");

        static DataManager PostgreSql(string table = null)
        {
            // Mono's WCF client leaves a transaction (or a completed scope) as the calling thread's ambient one, which
            // Npgsql would enlist in or refuse: clear it for the connections here.
            typeof(System.Transactions.Transaction).GetField("ambient", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
            var dm = new DataManager();
            dm.AddPostgreSQLConnection("pg test", Host, Database, AuthType.DBAuth, User, Password);
            dm.ConnectionName = "pg test";
            if (table != null)
            {
                // Dropping first removes rows left by an earlier run, so inserts with fixed ids
                // don't collide on the primary key.
                dm.ExecuteSQL($"DROP TABLE IF EXISTS {table}");
                dm.ExecuteSQL($"CREATE TABLE {table} (id int PRIMARY KEY, name varchar(40), qty double precision, made timestamp)");
            }
            return dm;
        }

        [Fact]
        public void NamedPostgreSqlConnectionWritesInATransactionAndReadsBackEveryWay()
        {
            var dm = PostgreSql("dm_parts");
            // TestConnection throws when the server can't be reached, so later failures point at
            // the SQL rather than the setup.
            dm.TestConnection();
            dm.ExecuteTransaction(new List<string>
            {
                "INSERT INTO dm_parts (id, name, qty) VALUES (1, 'bolt', 2.5)",
                "INSERT INTO dm_parts (id, name, qty) VALUES (2, 'nut', 4)"
            });
            // Worked numbers: nut's qty 4 doubles to 8 here, so the sum below is 2.5 + 8 = 10.5.
            dm.ExecuteTransaction("UPDATE dm_parts SET qty = qty * 2 WHERE id = 2");

            DataTable table = dm.GetDataTable("SELECT id, name, qty FROM dm_parts ORDER BY id");
            Assert.Equal(new[] { "bolt", "nut" }, table.Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            Assert.Equal(8.0, table.Rows[1]["qty"]);

            DataSet set = dm.GetDataSet(new[] { "SELECT name FROM dm_parts WHERE id = 1", "SELECT id FROM dm_parts" });
            // Each query in the array fills its own table, named Table1 and Table2 in order.
            Assert.Equal(new[] { "Table1", "Table2" }, set.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal("bolt", set.Tables[0].Rows[0][0]);
            Assert.Equal(2, set.Tables[1].Rows.Count);
            Assert.Equal(2, dm.GetDataSet("SELECT * FROM dm_parts").Tables[0].Rows.Count);

            var names = new List<string>();
            dm.UsingDataReader("SELECT name FROM dm_parts ORDER BY id DESC", reader => { while (reader.Read()) names.Add(reader.GetString(0)); });
            Assert.Equal(new[] { "nut", "bolt" }, names);

            // PostgreSQL's count is bigint, so the untyped GetSingleField returns a long, hence
            // 2L.
            Assert.Equal(2L, dm.GetSingleField("SELECT count(*) FROM dm_parts"));
            Assert.Equal(10.5, dm.GetSingleField<double>("SELECT sum(qty) FROM dm_parts"));
            // max over no rows is SQL NULL, which the generic GetSingleField turns into null for a
            // nullable type.
            Assert.Null(dm.GetSingleField<int?>("SELECT max(id) FROM dm_parts WHERE id > 5"));
        }

        [Fact]
        public void DynamicBulkInsertWritesEveryRowAsLiterals()
        {
            var dm = PostgreSql("dm_bulk");
            var rows = new DataTable();
            rows.Columns.Add("id", typeof(int));
            rows.Columns.Add("name", typeof(string));
            rows.Columns.Add("qty", typeof(double));
            rows.Columns.Add("made", typeof(DateTime));
            // A local time with milliseconds, which the round trip must keep; DateTime equality
            // compares ticks, not Kind.
            var made = new DateTime(2021, 3, 4, 5, 6, 7, 890, DateTimeKind.Local);
            // The apostrophe must be escaped in the literal, and 0.1 must round-trip exactly as a
            // double.
            rows.Rows.Add(1, "O'Neil", 0.1, made);
            // Both null and DBNull.Value must come out as SQL NULL, and 1e-7 must not be written
            // in a form the server misreads.
            rows.Rows.Add(2, null, 1e-7, DBNull.Value);
            dm.DynamicBulkInsert("dm_bulk", rows);

            DataTable read = dm.GetDataTable("SELECT name, qty, made FROM dm_bulk ORDER BY id");
            Assert.Equal("O'Neil", read.Rows[0]["name"]);
            Assert.Equal(0.1, read.Rows[0]["qty"]);
            Assert.Equal(made, read.Rows[0]["made"]);
            Assert.Equal(DBNull.Value, read.Rows[1]["name"]);
            Assert.Equal(1e-7, read.Rows[1]["qty"]);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FailedStatementRollsBackTheTransaction(bool dedicated)
        {
            var dm = PostgreSql("dm_tx");
            if (dedicated)
            {
                // Opening twice must still leave one kept connection, the same object checked at
                // the end.
                dm.OpenConnection();
                dm.OpenConnection();
            }
            var connection = dm.CurrentConnection;

            // The second insert breaks the primary key, so the first insert must be rolled back
            // too; the count of 0 below shows it.
            Assert.ThrowsAny<Exception>(() => dm.ExecuteTransaction(new List<string>
            {
                "INSERT INTO dm_tx (id, name) VALUES (1, 'kept?')",
                "INSERT INTO dm_tx (id, name) VALUES (1, 'duplicate key')"
            }));
            // A single failing statement is likewise rolled back and rethrown.
            Assert.ThrowsAny<Exception>(() => dm.ExecuteTransaction("INSERT INTO dm_tx (id, no_such_column) VALUES (2, 0)"));
            Assert.Equal(0L, dm.GetSingleField("SELECT count(*) FROM dm_tx"));

            dm.ExecuteTransaction("INSERT INTO dm_tx (id, name) VALUES (3, 'after')");
            Assert.Equal("after", dm.GetSingleField<string>("SELECT name FROM dm_tx"));
            // After OpenConnection the manager keeps and reuses one open connection; without it
            // each call leaves the connection closed afterwards.
            Assert.Equal(dedicated, ReferenceEquals(connection, dm.CurrentConnection));
            Assert.Equal(dedicated ? ConnectionState.Open : ConnectionState.Closed, dm.GetState());
            dm.Disconnect();
            // After Disconnect the state reads Broken until the next query reconnects, after which
            // it reads Closed.
            Assert.Equal(ConnectionState.Broken, dm.GetState());
            Assert.Equal("after", dm.GetSingleField<string>("SELECT name FROM dm_tx"));
            Assert.Equal(ConnectionState.Closed, dm.GetState());
        }

        [Fact]
        public void UnknownNameOrBadPasswordFailsToConnect()
        {
            var dm = new DataManager();
            Assert.False(dm.IsValidConnectionName("no such connection"));
            dm.ConnectionName = "no such connection";
            // An unknown name yields an empty connection string rather than an exception; the
            // failure comes only at TestConnection.
            Assert.Equal("", dm.SQLConnectionString);
            Assert.Throws<DataManagerConnectionException>(() => dm.TestConnection());

            // The stored password is one character off, so the server rejects the login.
            dm.AddPostgreSQLConnection("pg bad", Host, Database, AuthType.DBAuth, User, Password + "x");
            Assert.True(dm.IsValidConnectionName("pg bad"));
            dm.ConnectionName = "pg bad";
            Assert.Throws<DataManagerConnectionException>(() => dm.TestConnection());
            dm.DeleteConnection("pg bad");
            Assert.False(dm.IsValidConnectionName("pg bad"));
        }

        [Fact]
        public void SqlServerOnlyJobsRefusePostgreSql()
        {
            var dm = PostgreSql();
            var table = new DataTable();
            // BulkInsert fails at a SqlClient-specific step, so its message names SqlClient; the
            // next two throw the library's own DataException, qualified because System.Data has
            // one too.
            Assert.Contains("SqlClient", Assert.ThrowsAny<Exception>(() => dm.BulkInsert("dm_parts", table)).Message);
            Assert.Throws<Zaldazo.Utilities.Data.DataException>(() => dm.Update("dm_parts", table));
            Assert.Throws<Zaldazo.Utilities.Data.DataException>(() => dm.UpdateVarBinaryField("dm_parts", "name", "id = 1", new byte[1]));
            // TableExists and ColumnExists fail with this exact message.
            Assert.Equal("Operation not supported on this type of database", Assert.ThrowsAny<Exception>(() => dm.TableExists("dm_parts")).Message);
            Assert.Equal("Operation not supported on this type of database", Assert.ThrowsAny<Exception>(() => dm.ColumnExists("dm_parts", "id")).Message);

            // GetDatabaseNames logs in with the stored (encrypted) password, then stops at SQL Server's sysdatabases.
            var stored = new DataConnection { ProviderName = "Npgsql", ServerName = Host, AuthenticationType = AuthType.DBAuth, UserName = User, Password = new DataEncryption().EncryptTriple(Password) };
            // A PostgresException means the login with the decrypted stored password went through;
            // the server refuses only the query that follows.
            Assert.Equal("0A000", Assert.Throws<PostgresException>(() => dm.GetDatabaseNames(stored)).SqlState);
        }

        [Theory]
        [InlineData(AuthType.DBAuth, "Server=srv;Database=db;User ID=sa;Password=s3cr'et;")]
        [InlineData(AuthType.NTAuth, "Server=srv;Database=db;Integrated Security=SSPI;")]
        public void SqlServerConnectionSettingsMakeItsConnectionString(AuthType auth, string expected)
        {
            var dm = new DataManager();
            // NTAuth leaves out the user and password; DBAuth copies the password as given,
            // apostrophe included.
            dm.AddSQLConnection("sql " + auth, "srv", "db", auth, "sa", "s3cr'et");
            dm.ConnectionName = "sql " + auth;
            Assert.Equal(expected, dm.SQLConnectionString);
            // A timeout is appended to a connection string built from stored settings.
            dm.ConnectTimeout = 7;
            Assert.Equal(expected + "Connect Timeout=7;", dm.SQLConnectionString);

            // A string set directly wins over the stored settings, and a later ConnectTimeout no
            // longer changes it; the provider name stays that of the SQL Server connection.
            dm.SQLConnectionString = "Server=custom;";
            dm.ConnectTimeout = 9;
            Assert.Equal("Server=custom;", dm.SQLConnectionString);
            Assert.Equal("System.Data.SqlClient", dm.CurrentConnectionProviderName);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ConnectionStorageSavesReadsAndDeletes(bool persistent)
        {
            string name = "Line " + persistent;
            var saved = new DataConnection { Name = name, ProviderName = "Npgsql", ServerName = "srv", DatabaseName = "db", AuthenticationType = AuthType.DBAuth, UserName = "u", Password = "pw", ConnectionString = "Server=srv;", DefaultConnection = true, IsFLxDB = true };
            // persistent true writes the connection into machine.config; false keeps it out of the
            // file.
            ConnectionStorage.SaveConnections(new List<DataConnection> { saved }, persistent);

            string file = File.ReadAllText(ConfigurationManager.OpenMachineConfiguration().FilePath);
            Assert.Equal(persistent, file.Contains("connectionname=\"" + name + "\""));
            // The persistent lookup is checked in upper case, the other by its exact name.
            DataConnection read = ConnectionStorage.GetConnection(persistent ? name.ToUpper() : name);
            // Every saved field comes back, the password as the text it was saved with.
            Assert.Equal(new object[] { "Npgsql", "srv", "db", AuthType.DBAuth, "u", "pw", "Server=srv;", true, true },
                new object[] { read.ProviderName, read.ServerName, read.DatabaseName, read.AuthenticationType, read.UserName, read.Password, read.ConnectionString, read.DefaultConnection, read.IsFLxDB });
            Assert.Contains(ConnectionStorage.GetAllConnections(), c => c.Name == name);
            // GetAllFLxConnections lists the connection only when it was saved persistently,
            // though IsFLxDB is true in both cases.
            Assert.Equal(persistent, ConnectionStorage.GetAllFLxConnections().Any(c => c.Name == name));

            // Deleting removes the connection from lookups and from the file.
            ConnectionStorage.DeleteConnection(name);
            Assert.Null(ConnectionStorage.GetConnection(name));
            Assert.DoesNotContain("connectionname=\"" + name + "\"", File.ReadAllText(ConfigurationManager.OpenMachineConfiguration().FilePath));
        }

        [Fact]
        public void FirstStartMovesRegistryConnectionsIntoTheMachineConfig()
        {
            // (lower case: Mono's registry answers key names in lower case)
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Zaldazo Industrial Software Corporation\Data Connections\from registry"))
            {
                key.SetValue("ServerName", "srv");
                key.SetValue("AuthenticationType", (int)AuthType.NTAuth);
            }
            // No section yet (Mono's Sections.Remove keeps its declaration, so it is cut from the file).
            string machine = ConfigurationManager.OpenMachineConfiguration().FilePath;
            // Removes the section's declaration and its element in empty or filled form; the lazy
            // match stops at the first closing tag.
            File.WriteAllText(machine, Regex.Replace(File.ReadAllText(machine), "<section name=\"calroTixDataConnections\"[^>]*>|<calroTixDataConnections\\s*/>|<calroTixDataConnections>[\\s\\S]*?</calroTixDataConnections>", ""));

            // A new domain starts ConnectionStorage afresh, as a first start does, and moves the registry's connections in.
            AppDomain domain = AppDomain.CreateDomain("first start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The lookup starts ConnectionStorage inside that domain, which moves the registry
                // connection into machine.config, as the last assertion checks.
                domain.DoCallBack(() => ConnectionStorage.GetConnection("from registry"));
            }
            finally
            {
                AppDomain.Unload(domain);
                // The key is removed whatever happens, so other tests don't find it; false means
                // no error if it is already gone.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Zaldazo Industrial Software Corporation", false);
            }
            Assert.Contains("connectionname=\"from registry\"", File.ReadAllText(machine));
        }

        [Theory]
        [InlineData("secret")]
        [InlineData("pässwörd with spaces")]
        public void PasswordsEncryptAndDecrypt(string password)
        {
            // Encrypt and EncryptTriple give different outputs for the same password.
            string des = new DataEncryption().Encrypt(password), triple = new DataEncryption().EncryptTriple(password);
            Assert.NotEqual(password, des);
            Assert.NotEqual(des, triple);
            Assert.Equal(password, DataEncrypt.Decrypt(des));
            Assert.Equal(password, DataEncrypt.DecryptTriple(triple));
            Assert.True(DataEncrypt.IsTripleEncrypted(triple));
            Assert.False(DataEncrypt.IsTripleEncrypted(password));
            // DecryptTriple passes text that isn't triple-encrypted through unchanged.
            Assert.Equal(password, DataEncrypt.DecryptTriple(password));
        }

        [Fact]
        public void SqlLiteralsReadBackFromPostgreSql()
        {
            var dm = PostgreSql();
            var id = Guid.NewGuid();
            var when = new DateTime(2020, 1, 2, 3, 4, 5, 678, DateTimeKind.Utc);
            // ToSQLString doubles the apostrophe inside quotes, so the server returns it's.
            Assert.Equal("it's", dm.GetSingleField<string>("SELECT " + "it's".ToSQLString()));
            Assert.Equal(id, dm.GetSingleField<Guid>("SELECT CAST(" + id.ToSQLString() + " AS uuid)"));
            Assert.Equal(0.1, dm.GetSingleField<double>("SELECT " + 0.1.ToSqlDouble()));
            // ToGmtSqlTime writes the UTC value; read back as a timestamp and converted to UTC it
            // must equal the original, milliseconds included.
            Assert.Equal(when, dm.GetSingleField<DateTime>("SELECT CAST(" + when.ToGmtSqlTime() + " AS timestamp)").ToUniversalTime());
            // The Guid list becomes quoted literals for IN; one of the two matches, so the count
            // is 1.
            Assert.Equal(1L, dm.GetSingleField("SELECT count(*) FROM (VALUES (CAST(" + id.ToSQLString() + " AS uuid))) v(g) WHERE g IN (" + new List<Guid> { Guid.Empty, id }.ToSQLString() + ")"));
            Assert.Equal(42, dm.GetSingleField<int>("SELECT CAST(" + 42.ToSQLString() + " AS int)"));

            var items = new[] { new { Id = id }, new { Id = id }, new { Id = Guid.Empty } };
            // Three items with two distinct Ids: the duplicate is dropped and first-seen order
            // kept.
            Assert.Equal($"'{id}','{Guid.Empty}'", items.ToSqlString(i => i.Id));
            // An empty list and a null string both give NULL, so an IN list built from them is
            // still valid SQL.
            Assert.Equal("NULL", new Guid[0].ToSQLString());
            Assert.Equal("NULL", ((string)null).ToSQLString());
            // A time this early gives NULL instead of a literal.
            Assert.Equal("NULL", new DateTime(1700, 1, 1).ToSqlTime());
        }

        [Fact]
        public void SqlLiteralsKeepTheirFormatUnderAnotherCulture()
        {
            var dm = PostgreSql("dm_culture");
            var rows = new DataTable();
            rows.Columns.Add("id", typeof(int));
            rows.Columns.Add("qty", typeof(decimal));
            rows.Rows.Add(1, 2.5m);
            var culture = CultureInfo.CurrentCulture;
            // fi-FI writes 2.5 as 2,5, so formatting with the current culture would break the
            // insert's SQL.
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                dm.DynamicBulkInsert("dm_culture", rows);
                // Times keep the ISO form with a T and milliseconds under this culture too.
                Assert.Equal("'2020-01-02T03:04:05.678'", new DateTime(2020, 1, 2, 3, 4, 5, 678).ToSqlTime());
            }
            finally
            {
                // The culture is restored even on failure so later tests run under the original
                // one.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(2.5, dm.GetSingleField<double>("SELECT qty FROM dm_culture"));
        }

        [Fact]
        public void ConnectionStringBuilderAndDataSetFactory()
        {
            // Two arguments give integrated security; four add the user id and password.
            Assert.Equal("Data Source = SRV1; Initial Catalog = Prod; Integrated Security=SSPI;", new ConnectionStringBuilder("SRV1", "Prod").GetMSSqlConnectionStringDotNet());
            Assert.Equal("Data Source = SRV1; Initial Catalog = Prod; User Id = sa; Password = pw;", new ConnectionStringBuilder("SRV1", "Prod", "sa", "pw").GetMSSqlConnectionStringDotNet());

            // A SQL Server DSN without a default database builds no connection string.
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"Software\ODBC\ODBC.ini\No database"))
            {
                dsn.SetValue("Driver", "SQLSRV32.DLL");
                dsn.SetValue("Server", "SRV1");
            }
            // Without a Database value the DSN yields an empty string and an empty provider.
            Assert.Equal("", ConnectionStringBuilder.BuildLegacyVersion7ConnectionString("No database", AuthType.NTAuth, "", "", out string provider));
            Assert.Equal("", provider);

            var set = new DataSet("Parts");
            set.Tables.Add("Part").Columns.Add("Qty", typeof(int));
            set.Tables[0].Rows.Add(42);
            // Reading the schema first keeps Qty an int rather than a string.
            DataSet copy = DataSetFactory.Create(set.GetXmlSchema(), set.GetXml());
            Assert.Equal(typeof(int), copy.Tables["Part"].Columns["Qty"].DataType);
            Assert.Equal(42, copy.Tables["Part"].Rows[0]["Qty"]);
            // Malformed XML raises a plain Exception; Assert.Throws checks that exact type.
            Assert.Throws<Exception>(() => DataSetFactory.Create(set.GetXmlSchema(), "<Parts><Part>"));
        }
    }
}
