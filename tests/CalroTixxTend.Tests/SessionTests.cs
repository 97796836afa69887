/*
 * Exercises the client facades against the server process shared through the collection fixture.
 * It covers opening and closing sessions, refused logins, a callback client aimed at a closed
 * port, and the exception round trip from the service error handler to the client inspector.
 * Internal helpers are reached by reflection, and the static ChannelFactoryHelper.ServerName is
 * process-wide state that these tests overwrite.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using CalroTix.xTend;
using CalroTix.xTend.Configuration;
using CalroTix.xTend.Core;
using CalroTix.xTend.Services;
using CalroTix.xTend.Services.ExceptionHandling;
using Xunit;
using Zaldazo.Utilities;

namespace CalroTixxTend.Tests
{
    /// <summary>
    /// The collection attribute makes xUnit hand every class in the collection the same fixture
    /// instance, so the server is started once.
    /// </summary>
    [Collection(XTendServerCollection.Name)]
    public class SessionTests
    {
        readonly XTendServerFixture server;

        public SessionTests(XTendServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ConnectOpensASessionAndDisconnectEndsIt()
        {
            // before any server is named a facade call does nothing instead of failing on the address
            typeof(ConnectionServices).Assembly.GetType("CalroTix.xTend.API.ChannelFactoryHelper").GetProperty("ServerName").SetValue(null, null);
            // With ServerName cleared, GetAllUsers is expected to return an empty result rather
            // than throw.
            Assert.Empty(new UserSecurityServices().GetAllUsers(Guid.Empty));

            var connection = new ConnectionServices();
            // Both databases come from the fixture's settings; sorting makes the comparison
            // independent of the server's order.
            Assert.Equal(new[] { XTendServerFixture.OtherDatabase, XTendServerFixture.Database }, connection.GetDatabaseConnections(server.ServerName).OrderBy(n => n));
            Assert.Equal(XTendServerFixture.Database, connection.GetDefaultDatabaseConnection(server.ServerName));
            var session = connection.Connect(server.ServerName, XTendServerFixture.Login, XTendServerFixture.Password, XTendServerFixture.Database);
            Assert.NotEqual(Guid.Empty, session);
            // Connect also records the new session in the static Session.SessionId.
            Assert.Equal(session, Session.SessionId);
            Assert.Contains("Soldering", new UserSecurityServices().GetAllCertifications(session).Select(c => c.CertificationName));

            connection.Disconnect(session);
            // After Disconnect the id is rejected by other calls and by a second Disconnect.
            XTendServerFixture.Fails<InvalidSessionException>(() => new UserSecurityServices().GetAllCertifications(session));
            XTendServerFixture.Fails<InvalidSessionException>(() => connection.Disconnect(session));
        }

        [Fact]
        public void ConnectRefusesAWrongPasswordUserOrDatabase()
        {
            var connection = new ConnectionServices();
            XTendServerFixture.Fails<InvalidPasswordException>(() => connection.Connect(server.ServerName, XTendServerFixture.Login, "wrong", XTendServerFixture.Database));
            XTendServerFixture.Fails<NotAuthorizedException>(() => connection.Connect(server.ServerName, "nobody", XTendServerFixture.Password, XTendServerFixture.Database));
            XTendServerFixture.Fails<InvalidDatabaseException>(() => connection.Connect(server.ServerName, XTendServerFixture.Login, XTendServerFixture.Password, "Missing"));
            // A freshly generated Guid was never issued by Connect, so it counts as an invalid
            // session.
            XTendServerFixture.Fails<InvalidSessionException>(() => new UserSecurityServices().GetAllUsers(Guid.NewGuid()));
        }

        [Fact]
        public void CallbackClientOnAStoppedServerFailsInsteadOfHanging()
        {
            var helper = typeof(ConnectionServices).Assembly.GetType("CalroTix.xTend.API.ChannelFactoryHelper");
            var serverName = helper.GetProperty("ServerName");
            // Binding to port 0 lets the OS pick a free port; stopping the listener at once leaves
            // nothing listening there, so a connection attempt is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // ServerName is process-wide, so the old value is put back in finally even when an
            // assertion fails.
            var before = serverName.GetValue(null);
            serverName.SetValue(null, "localhost:" + port);
            try
            {
                var create = helper.GetMethod("GetServiceCallbackClient").MakeGenericMethod(typeof(IUserSecurityServices));
                // The call runs on a worker task so a hang is bounded by the 60-second wait.
                // Invoke wraps the thrown error in a TargetInvocationException, which is why the
                // SocketException is read from InnerException.
                var call = Task.Run(() => Record.Exception(() => create.Invoke(null, new object[] { new InstanceContext(new object()), null })));
                Assert.True(call.Wait(TimeSpan.FromSeconds(60)));
                Assert.IsType<SocketException>(call.Result.InnerException);
            }
            finally
            {
                serverName.SetValue(null, before);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FaultMadeByTheErrorHandlerIsReadBackAsTheTypedException(bool xTendError)
        {
            // One case uses a typed xTend exception and the other a general exception, to show the
            // two read-back paths.
            Exception error = xTendError ? (Exception)new InvalidPasswordException("password of ann is wrong") : new InvalidOperationException("disk full on line 3");
            IErrorHandler handler = new APIExceptionMarshallingErrorHandler();
            Message fault = null;
            // ProvideFault fills the ref parameter with the SOAP fault message that the client
            // inspector then reads.
            handler.ProvideFault(error, MessageVersion.Soap12WSAddressing10, ref fault);

            var inspectorType = typeof(APIExceptionMarshallingBehavior).Assembly.GetType("CalroTix.xTend.Services.ExceptionHandling.APIExceptionMarshallingMessageInspector");
            // The inspector type is not public, so it is created through Activator with nonPublic
            // set to true.
            var inspector = (IClientMessageInspector)Activator.CreateInstance(inspectorType, true);
            // AfterReceiveReply is expected to throw the rebuilt exception; Record.Exception
            // captures it for the checks below.
            var read = Record.Exception(() => inspector.AfterReceiveReply(ref fault, null));

            // A typed exception keeps its exact message, while any other exception arrives as
            // ZaldazoServerConvertedException whose message need only end with the original text.
            if (xTendError)
                Assert.Equal("password of ann is wrong", Assert.IsType<InvalidPasswordException>(read).Message);
            else
                Assert.EndsWith("disk full on line 3", Assert.IsType<ZaldazoServerConvertedException>(read).Message);
        }
    }
}
