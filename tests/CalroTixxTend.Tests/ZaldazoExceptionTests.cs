/*
 * Tests the round trip of a server exception through WCF exception marshalling: an error handler
 * builds a fault on the server, and a client message inspector turns that fault back into an
 * exception. It checks the converted type, the message and the server stack trace, and that
 * FaultException is left to WCF. A real net.tcp host checks that the behavior installs one handler
 * and one inspector even when it is added at several levels. Further tests check the sections of
 * ExceptionStringBuilder's text and the enum names and change events of Notifications.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Zaldazo.Utilities;
using Zaldazo.Utilities.Data;
using Zaldazo.Utilities.WCFExceptionHandling;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class ZaldazoExceptionTests
    {
        /// <summary>
        /// Throwing and then catching fills in the stack trace, so it names this method, and later
        /// assertions look for that name in ServerStackTrace.
        /// </summary>
        static Exception ThrowOnServer(Exception error)
        {
            try
            {
                throw error;
            }
            catch (Exception e)
            {
                return e;
            }
        }

        // The server's error handler builds the fault; the client's inspector turns it back into an exception.
        static Exception SendThroughFault(Exception error)
        {
            IErrorHandler handler = new ExceptionMarshallingErrorHandler();
            Assert.True(handler.HandleError(error));
            Message fault = null;
            handler.ProvideFault(error, MessageVersion.Soap12WSAddressing10, ref fault);
            IClientMessageInspector inspector = new ExceptionMarshallingMessageInspector();
            // Record.Exception returns what AfterReceiveReply throws, or null if nothing is
            // thrown, in which case the callers' IsType assertions fail.
            return Record.Exception(() => inspector.AfterReceiveReply(ref fault, null));
        }

        [Fact]
        public void ServerErrorArrivesAsAConvertedExceptionWithItsServerStackTrace()
        {
            var error = ThrowOnServer(new InvalidOperationException("bin 7 is empty"));

            var converted = Assert.IsType<ZaldazoServerConvertedException>(SendThroughFault(error));

            // The converted message is a fixed prefix followed by the original server message.
            Assert.StartsWith("The server reported an error.", converted.Message);
            Assert.EndsWith("bin 7 is empty", converted.Message);
            Assert.Contains(nameof(ThrowOnServer), converted.ServerStackTrace);
            var text = ExceptionStringBuilder.BuildExceptionMessage(converted, false);
            // The builder puts the server stack trace under its own heading, followed by a blank
            // line.
            Assert.Contains("Program Location (Server side):" + Environment.NewLine + Environment.NewLine + converted.ServerStackTrace, text);

            // Mono's NetDataContractSerializer can't read Exception.Data entries back, so the data is checked unsent.
            error.Data["AdvancedInformation.Bin"] = "7";
            // Only Data keys that start with "AdvancedInformation." are printed, with that prefix
            // dropped from the name.
            Assert.Contains("Bin = 7", ExceptionStringBuilder.BuildExceptionMessage(new ZaldazoServerConvertedException("", error), false));
        }

        [Fact]
        public void ZaldazoExceptionsTravelAsThemselvesAndFaultExceptionsAreLeftToWcf()
        {
            var error = ThrowOnServer(new DataManagerConnectionException("database offline"));
            // An exception of the library's own type comes back as that same type rather than
            // wrapped, and it keeps its message and server stack trace.
            var received = Assert.IsType<DataManagerConnectionException>(SendThroughFault(error));
            Assert.Equal("database offline", received.Message);
            Assert.Contains(nameof(ThrowOnServer), received.ServerStackTrace);

            IErrorHandler handler = new ExceptionMarshallingErrorHandler();
            var declared = new FaultException("declared");
            // For a declared FaultException, HandleError returns false and ProvideFault leaves the
            // fault null, so WCF builds the reply itself.
            Assert.False(handler.HandleError(declared));
            Message fault = null;
            handler.ProvideFault(declared, MessageVersion.Soap12WSAddressing10, ref fault);
            Assert.Null(fault);
        }

        [ServiceContract]
        public interface IBin
        {
            [OperationContract]
            int Count();
        }

        public class Bin : IBin
        {
            public int Count() => 0;
        }

        // Hands over the client runtime the behaviors were applied to.
        class RuntimeProbe : IEndpointBehavior
        {
            public ClientRuntime Runtime;
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime) => Runtime = runtime;
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }

        [Fact]
        public void BehaviorInstallsTheHandlerAndInspectorOnceEach()
        {
            // Port 0 lets the operating system pick a free port, which is read back and then
            // released so the host can listen on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = new Uri("net.tcp://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/bin");
            listener.Stop();
            var binding = new NetTcpBinding(SecurityMode.None);
            var host = new ServiceHost(typeof(Bin));
            // The behavior is added to both the endpoint and the service, while the assertion
            // below expects a single handler across all channel dispatchers.
            host.AddServiceEndpoint(typeof(IBin), binding, address).Behaviors.Add(new ExceptionMarshallingBehavior());
            host.Description.Behaviors.Add(new ExceptionMarshallingBehavior());
            host.Open();
            try
            {
                Assert.IsType<ExceptionMarshallingErrorHandler>(Assert.Single(host.ChannelDispatchers.Cast<ChannelDispatcher>().SelectMany(d => d.ErrorHandlers)));
                var factory = new ChannelFactory<IBin>(binding, new EndpointAddress(address));
                var probe = new RuntimeProbe();
                // On the client side the behavior is likewise added at both the endpoint and the
                // contract level, and only one inspector is expected.
                factory.Endpoint.Behaviors.Add(new ExceptionMarshallingBehavior());
                factory.Endpoint.Contract.Behaviors.Add(new ExceptionMarshallingBehavior());
                factory.Endpoint.Behaviors.Add(probe);
                // The call opens the channel and makes a real round trip; Bin.Count returns 0.
                Assert.Equal(0, factory.CreateChannel().Count());
                Assert.IsType<ExceptionMarshallingMessageInspector>(Assert.Single(probe.Runtime.MessageInspectors));
                factory.Close();
            }
            finally
            {
                // The host is closed even when an assertion fails.
                host.Close();
            }
        }

        [Fact]
        public void BuildsOneSectionPerNestedException()
        {
            var error = ThrowOnServer(new ApplicationException("outer", new ArgumentException("inner")));
            // Only the inner exception carries Data, so its entries must appear in the inner
            // exception's section.
            error.InnerException.Data["AdvancedInformation.Port"] = 8080;
            error.InnerException.Data["Other"] = "hidden";

            var text = ExceptionStringBuilder.BuildExceptionMessage(error, false);

            // The outer message comes first, followed by a part in parentheses.
            Assert.StartsWith("outer (", text);
            // Each nested exception gets its own section under the ADDITIONAL INFORMATION heading.
            Assert.Contains("ADDITIONAL INFORMATION:" + Environment.NewLine + Environment.NewLine + "inner", text);
            Assert.Contains("Port = 8080", text);
            // A key without the "AdvancedInformation." prefix is left out of the text.
            Assert.DoesNotContain("hidden", text);
            Assert.Contains("Program Location:", text);
        }

        [Fact]
        public void NamesNotificationTypesAndReportsButtonChanges()
        {
            Assert.Equal("Error", Notifications.GetEnumString(NotificationType.Error));
            Assert.Equal("Cart", Notifications.GetEnumString(WildCard.Cart));
            // GetEnumString returns null for this value, whereas the values above return names.
            Assert.Null(Notifications.GetEnumString(UnitType.MIL));

            var notification = new Notifications();
            var changed = string.Empty;
            // The handler records the name of the last changed property, so a set of the button
            // flag has to raise PropertyChanged with that name.
            notification.PropertyChanged += (s, e) => changed = e.PropertyName;
            notification.ShowAdminOverrideButton = true;
            Assert.Equal("ShowAdminOverrideButton", changed);
        }
    }
}
