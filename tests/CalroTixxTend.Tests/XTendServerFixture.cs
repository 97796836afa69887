/*
 * Runs the xTend server executable as a child process under mono on a free loopback port, using a
 * settings file written to a unique temporary folder. Construction blocks until the process prints
 * a line containing "listening" and then exposes the address as ServerName. Dispose kills the
 * process and deletes the folder. XTendServerCollection shares one instance across its collection.
 * The static Fails helper checks for an expected error, either by type or by the type name in the
 * message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace CalroTixxTend.Tests
{
    /// <summary>Starts the xTend server stand-in (stubs/xTendServer) with mono on a free localhost port, with the settings below, and stops it.</summary>
    public sealed class XTendServerFixture : IDisposable
    {
        /// <summary>
        /// These values must match the Login and Database entries in Settings; Plant is the
        /// database marked Default.
        /// </summary>
        public const string Login = "operator", Password = "s3cret", Database = "Plant", OtherDatabase = "Archive";

        /// <summary>
        /// Settings define the login, an empty Archive database and a Plant database with the data
        /// the tests read back, such as the Soldering certification.
        /// </summary>
        const string Settings = @"<xTendServer>
  <Login Name='operator' Password='s3cret' />
  <Database Name='Archive' />
  <Database Name='Plant' Default='true'>
    <Permission Name='Parts.Edit' PermissionCategory='Parts' />
    <Permission Name='Items.Move' PermissionCategory='Items' />
    <Certification CertificationName='Soldering' />
    <Factory Name='Plant 1' />
    <Stock Name='Main stock' Priority='1' />
    <Workstation Name='SMT line' />
    <Vendor Name='Acme' />
    <InternalPart PartNumber='RES-10K' Revision='A' />
    <InternalPart PartNumber='PCB-100' Revision='A' IsAssembly='true'>
      <PCBPanel><CircuitsList><PCBCircuit CircuitOrder='1' IsRoot='true' /><PCBCircuit CircuitOrder='2' /></CircuitsList></PCBPanel>
      <Process Name='Build PCB-100' Revision='1'>
        <PrimaryProcessFlow Name='Main'>
          <OperationsList>
            <Operation Name='SMT' Sequence='1'>
              <Step Name='Place parts' Sequence='1' />
              <RequiredSetup Name='SMT setup'><Items><RequiredSetupItem PartNumber='RES-10K' Quantity='1' /></Items></RequiredSetup>
            </Operation>
            <Operation Name='Pack' Sequence='2'>
              <PackingList Name='Two boards'><ItemsList><PackingListItem PartNumber='PCB-100' Quantity='2' /></ItemsList></PackingList>
            </Operation>
          </OperationsList>
        </PrimaryProcessFlow>
      </Process>
    </InternalPart>
    <DataTemplate Name='Stock report'>
      <DataSourcesList><DataSource Id='Item' Name='Items' /></DataSourcesList>
      <ReportsList><Report Name='Item list' /></ReportsList>
    </DataTemplate>
  </Database>
</xTendServer>";

        readonly Process server;
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, making the folder name unique to this
        /// fixture instance.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "xTendServer-" + Guid.NewGuid().ToString("N"));

        public string ServerName { get; }

        public XTendServerFixture()
        {
            // Port 0 makes the OS choose a free port; the listener is stopped so the server
            // process can bind to it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ServerName = "localhost:" + port;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "settings.xml"), Settings);
            // CodeBase is a URI, so it is turned into a local path; the executable is expected
            // beside the test assembly.
            var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(XTendServerFixture).Assembly.CodeBase).LocalPath), "xTendServer.exe");
            var listening = new ManualResetEventSlim();
            server = new Process
            {
                StartInfo = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", exe, port, Path.Combine(folder, "settings.xml")))
                    { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }
            };
            // A null Data marks the end of the stream, so it is checked before Contains.
            server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            // Standard error is read and discarded so it is drained along with standard output.
            server.ErrorDataReceived += (s, e) => { };
            server.Start();
            // Asynchronous reads can only begin after Start, once the redirected streams exist.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // Dispose is called here because a constructor that throws yields no fixture, so xUnit
            // would never dispose it and the process and folder would remain.
            if (!listening.Wait(TimeSpan.FromSeconds(90)))
            {
                Dispose();
                throw new InvalidOperationException("The xTend server stand-in did not start.");
            }
        }

        /// <summary>Opens a session on the stand-in's default database.</summary>
        public Guid Connect()
        {
            // Each call opens a new session; nothing in this class reuses or closes it.
            return new CalroTix.xTend.Core.ConnectionServices().Connect(ServerName, Login, Password, Database);
        }

        /// <summary>Asserts that the call fails with the exception, or, where Mono's WCF client cannot read the fault detail, with an error naming it.</summary>
        public static void Fails<T>(Action call) where T : Exception
        {
            // Record.Exception returns null when the call does not throw, which the NotNull check
            // turns into a failure.
            var error = Record.Exception(call);
            Assert.NotNull(error);
            // A subclass of T also passes; the full exception text is the failure message.
            Assert.True(error is T || error.Message.Contains(typeof(T).Name), error.ToString());
        }

        public void Dispose()
        {
            // Kill throws on a process that has already exited, hence the HasExited check.
            if (!server.HasExited)
                server.Kill();
            // The wait is capped at 10 seconds so a stuck process cannot hold up teardown.
            server.WaitForExit(10000);
            // A recursive delete removes the settings file together with the folder.
            Directory.Delete(folder, true);
        }
    }

    [CollectionDefinition(Name)]
    public class XTendServerCollection : ICollectionFixture<XTendServerFixture>
    {
        /// <summary>
        /// SessionTests names this constant in its Collection attribute, which is what binds it to
        /// the shared fixture.
        /// </summary>
        public const string Name = "xTend server stand-in";
    }
}
