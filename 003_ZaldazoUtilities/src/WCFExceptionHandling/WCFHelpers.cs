/*
 * Adjusts WCF endpoints in two independent ways, each applied before the endpoint opens.
 * DisableIReplyChannelShape rebuilds a binding that contains an element named
 * UdpTransportBindingElement and places DisableIReplyChannelShapeBindingElement just above the
 * transport. That element refuses to build request-reply listeners, so the other channel shapes
 * are used instead. WorkaroundBehavior, added to a client endpoint, replaces the callback
 * runtime's handler for unmatched actions with an invoker that answers with an empty message.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Zaldazo.Utilities.WCFExceptionHandling
{
    public class WCFHelpers
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods" )]
        public static void DisableIReplyChannelShape( ServiceEndpoint endpoint )
        {
            // A null endpoint or binding leaves the endpoint unchanged instead of throwing.
            if( endpoint != null
                && endpoint.Binding != null )
            {
                // Copying into a CustomBinding exposes the element list so an element can be
                // inserted. The original binding object is not modified.
                CustomBinding newBinding = new CustomBinding( endpoint.Binding );

                // Types are matched by simple name only, so any class with that name qualifies. A
                // binding without such an element stays untouched.
                if( newBinding.Elements.Any( e => e.GetType().Name == "UdpTransportBindingElement" ) ) //!!!\\ Hack-a-rama //!!!\\
                {
                    // Count - 1 inserts just before the last element, which in a WCF stack is the
                    // transport. For example, [encoder, transport] becomes [encoder, new element,
                    // transport].
                    newBinding.Elements.Insert( newBinding.Elements.Count - 1, new DisableIReplyChannelShapeBindingElement() );
                    endpoint.Binding = newBinding;
                }
            }
        }
    }

    public class DisableIReplyChannelShapeBindingElement : BindingElement
    {
        #region BindingElement

        /// <summary>
        /// The element holds no state, so the same instance serves as every clone.
        /// </summary>
        public override BindingElement Clone()
        {
            return this;
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return default( T );
        }

        /// <summary>
        /// Only IReplyChannel is refused. Whether any other shape can be built is left to the
        /// elements below.
        /// </summary>
        public override bool CanBuildChannelListener<TChannel>( BindingContext context )
        {
            if( typeof( TChannel ) == typeof( IReplyChannel ) )
            {
                return false;
            }

            return context.CanBuildInnerChannelListener<TChannel>();
        }

        #endregion
    }

    public class WorkaroundBehavior : IEndpointBehavior
    {
        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if (clientRuntime == null )
            {
                throw new ArgumentNullException("clientRuntime");
            }

            // Callback messages whose action matches no callback operation are routed to this
            // invoker.
            clientRuntime.CallbackDispatchRuntime.UnhandledDispatchOperation.Invoker = new UnhandledActionOperationInvoker();
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region Helper Methods

        class UnhandledActionOperationInvoker : IOperationInvoker
        {
            #region IOperationInvoker Members

            /// <summary>
            /// Because this returns true, the dispatcher calls Invoke, and the Begin/End pair,
            /// which throws NotSupportedException, goes unused.
            /// </summary>
            public bool IsSynchronous
            {
                get { return true; }
            }

            public object[] AllocateInputs()
            {
                return new object[1];
            }

            /// <summary>
            /// Ignores the inputs and returns an empty message with MessageVersion.None, an empty
            /// action and no outputs.
            /// </summary>
            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                outputs = new object[0];
                return Message.CreateMessage(MessageVersion.None, string.Empty);
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                throw new NotSupportedException();
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                throw new NotSupportedException();
            }

            #endregion
        }

        #endregion
    }
}
