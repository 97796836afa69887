using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using Zaldazo.Utilities;
using CalroTix.xTend.Services;
using CalroTix.xTend.DataObjects;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.Linq;

namespace CalroTix.xTend.API
{
    /// <summary>
    /// This class is used to Instantiate _server_side_ WCF Client Channels for inter-service communication.
    /// </summary>
    internal class ChannelFactoryHelper
    {
        #region Declarations

        /// <summary>
        /// This is the maximum array size in bytes, or maximum number of characters in a string represented -
        /// in this instance - as a 32-bit signed integer.
        /// </summary>
        /// <remarks or use 2.1 GB</remarks>
        public const int ReadQuotaMaxDepth = Int32.MaxValue;

        /// <summary>
        /// This is the maximum array size in bytes, or maximum number of characters in a string represented -
        /// in this instance - as a 32-bit signed integer.
        /// </summary>
        /// <remarks or use 2.1 GB</remarks>
        public const int MaxArrayLengthQuota = Int32.MaxValue;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the server name.
        /// </summary>
        /// <value>The server name.</value>
        public static string ServerName { get; set; }

        /// <summary>
        /// Gets the xTend API service address.
        /// </summary>
        /// <value>The service address.</value>
        public static string ServiceAddress
        {
            get { return string.Format("net.tcp://{0}/CalroTix_xTendAPIService/", ServerName); }
        }
        #endregion

        #region Methods
        #region Public Methods - Using{Service}Client

        // These Using...Client methods simply wrap some standard code around the specific Using method for each WCF service.

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;ISystemSettingServices&gt;"/> method
        /// /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingSystemSettingsServiceClient(UseServiceDelegate<ISystemSettingServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IUserSecurityServices&gt;"/> method
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingUserSecurityServiceClient(UseServiceDelegate<IUserSecurityServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IConnectionServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingConnectionServiceClient(UseServiceDelegate<IConnectionServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IPartServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingPartServiceClient(UseServiceDelegate<IPartServices> codeBlock)
        {
            Using(codeBlock);
        }
        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IProductDesignServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingProductDesignServiceClient(UseServiceDelegate<IProductDesignServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IBOMServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingBOMServiceClient(UseServiceDelegate<IBOMServices> codeBlock)
        {
            Using(codeBlock);
        }
        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IItemServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingItemServiceClient(UseServiceDelegate<IItemServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IKittingServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingKittingServiceClient(UseServiceDelegate<IKittingServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IProcessServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingProcessServiceClient(UseServiceDelegate<IProcessServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IBatchServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingBatchServiceClient(UseServiceDelegate<IBatchServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;ITrackingServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingTrackingServiceClient(UseServiceDelegate<ITrackingServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IPackoutServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingPackoutServiceClient(UseServiceDelegate<IPackoutServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IStationSetupServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingStationSetupServiceClient(UseServiceDelegate<IStationSetupServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IResourceServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingResourceServiceClient(UseServiceDelegate<IResourceServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IReceivingServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingReceivingServiceClient(UseServiceDelegate<IReceivingServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IAlarmServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingAlarmServiceClient(UseServiceDelegate<IAlarmServices> codeBlock)
        {
            Using(codeBlock);
        }

        /// <summary>
        /// This method is a wrapper around the <see cref="Using&lt;IReportingServices&gt;"/>
        /// </summary>
        /// <param name="codeBlock">Very simple code block that calls a method on the proxy object.</param>
        public static void UsingReportingServiceClient(UseServiceDelegate<IReportingServices> codeBlock)
        {
            Using(codeBlock);
        }
        #endregion

        #region Public Methods - Using

        /// <summary>
        /// This method takes the callback objects etc and invokes the delegated code block.
        /// </summary>
        /// <typeparam name="TServiceContract"></typeparam>
        /// <param name="codeBlock">The code block.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="recieveTimeout">This parameter is used to override the system
        /// the amount of time that passes before a transport operation times out.</param>
        /// <param name="useStreaming">This parameter is currently only applicable to the NetTcpBinding binding.
        /// If this is set to true, the TransferMode is set to Streamed.</param>
        public static void Using<TServiceContract>(UseServiceDelegate<TServiceContract> codeBlock, InstanceContext callbackObject = null, TimeSpan? recieveTimeout = null, bool useStreaming = false)
        {
            if (String.IsNullOrWhiteSpace(ServerName)) return;

            IClientChannel proxy = null;
            try
            {
                if (callbackObject == null)
                    proxy = GetServiceClient<TServiceContract>(ServiceAddress, recieveTimeout, useStreaming) as IClientChannel;
                else
                    proxy = GetServiceCallbackClient<TServiceContract>(callbackObject, recieveTimeout) as IClientChannel;

                if (proxy != null)
                {
                    const string key = "Executing WCF call ";
                    string keyName = string.Format("{0}{1}", key, codeBlock.Method.Name);
                    StopWatch.Start(keyName);
                    codeBlock((TServiceContract)proxy);
                    StopWatch.StopAndLog(keyName);
                    proxy.Close();
                    proxy.Dispose();
                    proxy = null;
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
            finally
            {
                if (proxy != null)
                {
                    try
                    {
                        //if we get this far in the using blocks, things have gone awry.
                        //try and abort the channel.
                        proxy.Abort();
                        proxy.Dispose();
                        proxy = null;
                    }
                    catch 
                    {
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Public Methods - GetServiceClient

        /// <summary>
        /// Very simple generic method to create a client channel for a service.
        /// </summary>
        /// <typeparam name="TServiceContract"></typeparam>
        /// <param name="servicePath">The service path.</param>
        /// <param name="operationalTimeout">This parameter is used to override the system
        /// the amount of time that passes before a transport operation times out.</param>
        /// <param name="useStreaming">This parameter is currently only applicable to the NetTcpBinding binding.
        /// If this is set to true, the TransferMode is set to Streamed.</param>
        /// <returns></returns>
        public static TServiceContract GetServiceClient<TServiceContract>(string servicePath, System.TimeSpan? operationalTimeout, bool useStreaming = false)
        {
            var client = default(TServiceContract);

            var serviceType = typeof(TServiceContract);
            ChannelFactory<TServiceContract> factory = null;

            //Strips the "I" and then appends the ".svc suffix"
            var fullPath = new Uri(servicePath.Trim() + (servicePath.Trim().EndsWith("/") ? "" : "/")
                                   + serviceType.Name.Substring(1) + ".svc");
            Binding binding = null;
            if (fullPath.Scheme == "net.tcp")
            {
                var tcpBinding = new NetTcpBinding(SecurityMode.None);
                binding = tcpBinding;
                if (useStreaming)
                {
                    tcpBinding.TransferMode = TransferMode.Streamed;
                }
                tcpBinding.MaxBufferSize = int.MaxValue;
                tcpBinding.MaxReceivedMessageSize = MaxArrayLengthQuota;
                tcpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                tcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            }
            else if (fullPath.Scheme == "http")
            {
                var httpBinding = new WSHttpBinding();
                binding = httpBinding;
                httpBinding.MaxReceivedMessageSize = MaxArrayLengthQuota;
                httpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                httpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                httpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            }
            else if (fullPath.Scheme == "net.pipe")
            {
                var pipeBinding = new NetNamedPipeBinding();
                binding = pipeBinding;
                if (useStreaming)
                {
                    pipeBinding.TransferMode = TransferMode.Streamed;
                }
                pipeBinding.MaxBufferSize = int.MaxValue;
                pipeBinding.MaxReceivedMessageSize = MaxArrayLengthQuota;
                pipeBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                pipeBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                pipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            }
            if (binding != null)
            {
                factory = new ChannelFactory<TServiceContract>(binding, new EndpointAddress(fullPath));


            
                //This code has been added to ensure that WCF does not limit the
                //the amount of items in an object graph.
                //For example, it is useful when no rows are returned by a data query.
                //An Message "(Maximum number of items that can be serialized or deserialized...
                //10,000 by default - Xml Dictionary Data) is returned to the client channel.
                //By setting the MaxItemsInObjectGraph property to MaxInt (2,147,483,647)
                //we set the maximum to a larger number than 32bit* 2cpu max memory.

                foreach (var operationDescription in factory.Endpoint.Contract.Operations)
                {
                    var dataContractBehavior = operationDescription.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
                    }
                }

                if (operationalTimeout.HasValue)
                {
                    binding.ReceiveTimeout = operationalTimeout.Value;
                    binding.SendTimeout = operationalTimeout.Value;
                }
                else
                {
                    //this allows service interfaces to be decorated with custom attributes
                    //that define the *DEFAULT* receive and send timeout values, which operates on the client side.
                    var attrs = serviceType.GetCustomAttributes(typeof (WCFBaseTimeout), false);
                    var receiveTimeout = attrs.OfType<WCFReceiveTimeout>().FirstOrDefault();
                    if (receiveTimeout != null)
                    {
                        binding.ReceiveTimeout = receiveTimeout.Timeout;
                    }
                    var sendTimeout = attrs.OfType<WCFSendTimeout>().FirstOrDefault();
                    if (sendTimeout != null)
                    {
                        binding.SendTimeout = sendTimeout.Timeout;
                    }
                }

                //create the channel, and close the factory once the channel is closed or aborted
                client = factory.CreateChannel();
                ((ICommunicationObject)client).Closed += (sender, e) => factory.Abort();

                //ensure that the channel is created with the provided operationalTimeout, if specified.
                var channel = client as IContextChannel;
                if(channel != null)
                {
                    channel.OperationTimeout = operationalTimeout ?? channel.OperationTimeout;
                }
            }
            return client;
        }
        #endregion

        #region Public Methods - GetServiceCallbackClient

        /// <summary>
        /// Gets a client channel for the WCF service that in the object model is a duplex channel
        /// </summary>
        /// <typeparam name="TServiceContract"></typeparam>
        /// <param name="callbackObject"></param>
        /// <param name="operationalTimeout">This parameter is used to override the system
        /// the amount of time that passes before a transport operation times out.</param>
        /// <returns></returns>
        public static TServiceContract GetServiceCallbackClient<TServiceContract>(InstanceContext callbackObject, TimeSpan? operationalTimeout)
        {            
            var client = default(TServiceContract);

            var serviceType = typeof(TServiceContract);
            ChannelFactory<TServiceContract> factory = null;

            //Strips the "I" and then appends the ".svc suffix"
            var fullPath = new Uri(ServiceAddress.Trim() + (ServiceAddress.Trim().EndsWith("/") ? "" : "/")
                                   + serviceType.Name.Substring(1) + ".svc");
            Binding binding = null;
            if (fullPath.Scheme == "net.tcp")
            {
                var tcpBinding = new NetTcpBinding(SecurityMode.None);
                binding = tcpBinding;
                tcpBinding.MaxBufferSize = int.MaxValue;
                tcpBinding.MaxReceivedMessageSize = MaxArrayLengthQuota;
                tcpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                tcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            }
            else if (fullPath.Scheme == "http")
            {
                var httpBinding = new WSDualHttpBinding();
                binding = httpBinding;
                httpBinding.MaxReceivedMessageSize = MaxArrayLengthQuota;
                httpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                httpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                httpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            }
            else if (fullPath.Scheme == "net.pipe")
            {
                var pipeBinding = new NetNamedPipeBinding();
                binding = pipeBinding;
                pipeBinding.MaxBufferSize = int.MaxValue;
                pipeBinding.MaxReceivedMessageSize = MaxArrayLengthQuota;
                pipeBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                pipeBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                pipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            }
            if (binding != null)
            {
                //this allows service interfaces to be decorated with custom attributes
                //that define the *DEFAULT* receive and send timeout values, which operates on the client side.
                var attrs = serviceType.GetCustomAttributes(typeof(WCFBaseTimeout), false);
                if(operationalTimeout.HasValue)
                {
                    binding.ReceiveTimeout = operationalTimeout.Value;
                    binding.SendTimeout = operationalTimeout.Value;
                }
                else
                {
                    var receiveTimeout = attrs.OfType<WCFReceiveTimeout>().FirstOrDefault();
                    if(receiveTimeout != null)
                    {
                        binding.ReceiveTimeout = receiveTimeout.Timeout;
                    }
                    var sendTimeout = attrs.OfType<WCFSendTimeout>().FirstOrDefault();
                    if (sendTimeout != null)
                    {
                        binding.SendTimeout = sendTimeout.Timeout;
                    }
                }
                
                factory = new DuplexChannelFactory<TServiceContract>(callbackObject, binding, new EndpointAddress(fullPath));


                //This code has been added to ensure that WCF does not limit the
                //the amount of items in an object graph.
                //For example, it is useful when no rows are returned by a data query.
                //An Message "(Maximum number of items that can be serialized or deserialized...
                //10,000 by default - Xml Dictionary Data) is returned to the client channel.
                //By setting the MaxItemsInObjectGraph property to MaxInt (2,147,483,647)
                //we set the maximum to a larger number than 32bit* 2cpu max memory.

                foreach (var operationDescription in factory.Endpoint.Contract.Operations)
                {
                    var dataContractBehavior = operationDescription.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
                    }
                }

                var waitHandle = new ManualResetEvent(false);
                ExceptionDispatchInfo createError = null;
                ThreadPool.QueueUserWorkItem(
                    obj =>
                    {
                        try
                        {
                            client = factory.CreateChannel();
                        }
                        catch (Exception ex)
                        {
                            createError = ExceptionDispatchInfo.Capture(ex);
                        }
                        waitHandle.Set();
                    });
                waitHandle.WaitOne();
                if (createError != null)
                {
                    factory.Abort();
                    createError.Throw();
                }

                //close the factory once the channel is closed or aborted
                ((ICommunicationObject)client).Closed += (sender, e) => factory.Abort();

                var channel = client as IContextChannel;
                if(channel != null)
                {
                    channel.OperationTimeout = operationalTimeout ?? channel.OperationTimeout;
                }
            }
            return client;
        }
        #endregion

        #region Delegates

        /// <summary>
        /// This Delegate is used as the code block for the Using wrapers.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="proxy">The proxy.</param>
        public delegate void UseServiceDelegate<T>(T proxy);
        #endregion
    }
}
