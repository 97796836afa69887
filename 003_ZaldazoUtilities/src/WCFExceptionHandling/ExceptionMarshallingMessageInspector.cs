using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Zaldazo.Utilities.WCFExceptionHandling
{
    public class ExceptionMarshallingMessageInspector : IClientMessageInspector
    {
        void IClientMessageInspector.AfterReceiveReply(ref Message reply, object correlationState)
        {
            if (!reply.IsFault)
                return;

            using (MessageBuffer bufferedCopy = reply.CreateBufferedCopy(int.MaxValue))
            {
                using (Message m = bufferedCopy.CreateMessage())
                {
                    reply = bufferedCopy.CreateMessage();

                    object detail = ReadFaultDetail(m);
                    Exception ex = detail as Exception;
                    if (ex != null)
                        throw ex;
                }
            }
        }

        object IClientMessageInspector.BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            return null;
        }

        static object ReadFaultDetail(Message reply)
        {
            using (XmlDictionaryReader r = reply.GetReaderAtBodyContents())
            {
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element && r.LocalName == "Detail")
                        break;
                };

                if (r.NodeType != XmlNodeType.Element || r.LocalName != "Detail")
                    return null;

                if (!r.Read())
                    return null;

                NetDataContractSerializer serializer = new NetDataContractSerializer();
                serializer.Binder = new ExceptionSerializationBinder();
                try
                {
                    return serializer.ReadObject(r);
                }
                catch (System.IO.FileNotFoundException)
                {
                    //
                    // This can occur when the server has thrown an exception that's declared in an
                    // assembly that's not present on the client.
                    //
                    // This makes for a bad user experience, since the client will end up getting much
                    // less context about the exception than the server intended to convey.
                    //

                    return null;
                }
                catch (SerializationException)
                {
                    //
                    // Similarly to the above, we can experience serialization exceptions when
                    // the client has a version of a type (such as an exception type generated
                    // by WCF codegen) different from that of the server, or when the detail
                    // names a type that no exception is serialized with.
                    //
                    // In such cases, we'll just swallow the exception details and not promote
                    // those up the stack on the client.
                    //

                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Lets a fault detail name only the types an exception is serialized with: exceptions, enumerations,
    /// primitive values, strings and the dictionary of the exception's data.
    /// </summary>
    public class ExceptionSerializationBinder : SerializationBinder
    {
        static readonly Type dataType = new Exception().Data.GetType();

        public override Type BindToType(string assemblyName, string typeName)
        {
            // "0" is the serializer's short name for mscorlib.
            Assembly assembly = assemblyName == "0" ? typeof(object).Assembly : Assembly.Load(assemblyName);
            Type type = assembly.GetType(typeName);
            if (type == null || !(typeof(Exception).IsAssignableFrom(type) || type.IsEnum || type.IsPrimitive || type == typeof(string)
                || type == dataType || type.DeclaringType == dataType))
                throw new SerializationException("The fault detail names the type " + typeName + ", which no exception is serialized with.");
            return type;
        }
    }
}
