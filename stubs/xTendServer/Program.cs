// Stand-in for the xTend API server (CalroTix_xTendAPIService) that the facades of 001_CalroTixxTend call over net.tcp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using CalroTix.xTend.Services;
using CalroTix.xTend.Services.ExceptionHandling;

namespace xTendServer
{
    /// <summary>
    /// Hosts every service contract of 001 (but ISystemSettingServices, whose WPF known type Mono lacks) on
    /// net.tcp://localhost:PORT/CalroTix_xTendAPIService/{Contract}.svc.
    /// Usage: mono xTendServer.exe PORT [settings file, default xTendServer.settings beside the program]
    /// </summary>
    public static class Program
    {
        static readonly Type[] contracts =
        {
            typeof(IConnectionServices), typeof(IUserSecurityServices), typeof(IResourceServices), typeof(IItemServices),
            typeof(IKittingServices), typeof(IReceivingServices), typeof(IAlarmServices), typeof(IReportingServices),
            typeof(IPartServices), typeof(IProductDesignServices), typeof(IBOMServices), typeof(IProcessServices),
            typeof(IBatchServices), typeof(IPackoutServices), typeof(IStationSetupServices), typeof(ITrackingServices)
        };

        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono xTendServer.exe PORT [settings file]");
                return 2;
            }
            Operations.ServerName = "localhost:" + port;
            Operations.Load(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xTendServer.settings"));

            // Mono: one binding instance and one listen URI for all endpoints; behaviours given as contract attributes are not
            // applied, so the exception marshalling behaviour is added to the host here.
            var binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            // Mono's TCP listener can miss the wake-up for a client accepted while it starts waiting; it then waits out
            // the receive timeout before it takes the client, so that timeout is kept short.
            binding.ReceiveTimeout = TimeSpan.FromSeconds(1);
            var listenUri = new Uri(string.Format("net.tcp://localhost:{0}/CalroTix_xTendAPIService/", port));
            var host = new ServiceHost(ServiceType.Build(contracts));
            foreach (var contract in contracts)
            {
                var endpoint = host.AddServiceEndpoint(contract, binding, new Uri(listenUri, contract.Name.Substring(1) + ".svc"), listenUri);
                foreach (var operation in endpoint.Contract.Operations)
                {
                    var serializer = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                    if (serializer != null)
                        serializer.MaxItemsInObjectGraph = int.MaxValue;
                }
            }
            host.Description.Behaviors.Add(new APIExceptionMarshallingBehavior());
            host.Open();
            // Mono's TCP listener checks each client it takes against the channels it has accepted, and loses the client
            // when one of them is closing; it keeps that list for nothing else, so it is given one that keeps nothing.
            foreach (var dispatcher in host.ChannelDispatchers)
            {
                object listener = dispatcher.Listener;
                var inner = listener.GetType().GetField("inner_listener", BindingFlags.Instance | BindingFlags.NonPublic);
                listener = inner == null ? listener : inner.GetValue(listener);
                var accepted = listener.GetType().GetField("accepted_channels", BindingFlags.Instance | BindingFlags.NonPublic);
                if (accepted != null)
                    accepted.SetValue(listener, Activator.CreateInstance(typeof(Unkept<>).MakeGenericType(accepted.FieldType.GetGenericArguments()[0])));
            }
            Console.WriteLine("xTend server stand-in listening on {0}", listenUri);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>A list that keeps nothing.</summary>
    class Unkept<T> : SynchronizedCollection<T>
    {
        protected override void InsertItem(int index, T item)
        {
        }
    }
}
