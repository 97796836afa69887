/*
 * Round-trips objects through NetDataContractSerializer and DataContractSerializer over in-memory
 * streams. The objects are an xTendException, a page of results typed by a base class, exceptions
 * carrying an ErrorType through ExceptionSerializationBinder, a Batch, and a fiducial read back
 * through its base type. A second test sends a fault whose detail is an unrelated serializable
 * type and counts, through an OnDeserialized hook, whether either client inspector built it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using CalroTix.xTend;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;
using Xunit;
using Zaldazo.Utilities.WCFExceptionHandling;

namespace CalroTixxTend.Tests
{
    public class WireSerializationTests
    {
        [Fact]
        public void ExceptionAndDerivedDataObjectSurviveTheWireSerializers()
        {
            var stream = new MemoryStream();
            new NetDataContractSerializer().Serialize(stream, new xTendException("part 42 is locked"));
            // The stream is rewound after writing; otherwise the reader would start at the end.
            stream.Position = 0;
            var fault = Assert.IsType<xTendException>(new NetDataContractSerializer().Deserialize(stream));
            Assert.Equal("part 42 is locked", fault.Message);

            var page = new PagedSearchResults<ResourceBase>
            {
                Results = new List<ResourceBase> { new Stock { Name = "Shelf A", Priority = 3 } }
            };
            // The serializer is built for the base-typed page, so getting a Stock back shows the
            // derived type is carried across with its Name and Priority.
            var serializer = new DataContractSerializer(typeof(PagedSearchResults<ResourceBase>));
            stream = new MemoryStream();
            serializer.WriteObject(stream, page);
            stream.Position = 0;
            var read = (PagedSearchResults<ResourceBase>)serializer.ReadObject(stream);
            var stock = Assert.IsType<Stock>(Assert.Single(read.Results));
            Assert.Equal("Shelf A", stock.Name);
            Assert.Equal(3, stock.Priority);

            // The same binder-equipped serializer both writes and reads inside Resend, so each
            // exception passes through ExceptionSerializationBinder in both directions.
            var exceptions = new NetDataContractSerializer { Binder = new ExceptionSerializationBinder() };
            T Resend<T>(T error)
            {
                var bytes = new MemoryStream();
                exceptions.Serialize(bytes, error);
                bytes.Position = 0;
                return (T)exceptions.Deserialize(bytes);
            }
            var receiving = new ReceivingException("PO 7 is in receipt");
            // The receiving error type is set through reflection, while ReservationException takes
            // its error type in the constructor; both must keep it after the round trip.
            typeof(ReceivingException).GetProperty("ErrorType").SetValue(receiving, ReceivingException.ReceivingErrorType.GRNInProcess);
            Assert.Equal(ReceivingException.ReceivingErrorType.GRNInProcess, Resend(receiving).ErrorType);
            Assert.Equal(ReservationException.ReservationErrorType.KitGroupIsScheduled,
                Resend(new ReservationException(ReservationException.ReservationErrorType.KitGroupIsScheduled)).ErrorType);

            // Copy builds its serializer from the static type T, so Copy<PCBFeature> reads a
            // PCBFiducial back through the PCBFeature contract.
            T Copy<T>(T value)
            {
                var contract = new DataContractSerializer(typeof(T));
                var bytes = new MemoryStream();
                contract.WriteObject(bytes, value);
                bytes.Position = 0;
                return (T)contract.ReadObject(bytes);
            }
            var vendor = Guid.NewGuid();
            Assert.Equal(vendor, Copy(new Batch { Name = "B1", ReceivingVendorId = vendor }).ReceivingVendorId);
            Assert.Equal(2, Assert.IsType<PCBFiducial>(Copy<PCBFeature>(new PCBFiducial { FeatureType = FeatureType.PanelFiducial, FiducialType = FiducialType.Panel, FiducialNumber = 2 })).FiducialNumber);
        }

        /// <summary>
        /// A serializable type with no link to exceptions; the OnDeserialized callback adds one to
        /// the static Built each time an instance is deserialized.
        /// </summary>
        [Serializable]
        public class Pallet
        {
            public static int Built;

            [OnDeserialized]
            void Count(StreamingContext context)
            {
                Built++;
            }
        }

        [Fact]
        public void FaultDetailOfAnotherTypeIsNotBuiltOnTheClient()
        {
            var inspectors = new[] { new ExceptionMarshallingMessageInspector(), (IClientMessageInspector)Activator.CreateInstance(
                typeof(APIExceptionMarshallingBehavior).Assembly.GetType("CalroTix.xTend.Services.ExceptionHandling.APIExceptionMarshallingMessageInspector"), true) };
            foreach (var inspector in inspectors)
            {
                // NetDataContractSerializer writes the detail together with its type information,
                // so a reader that honoured it would construct a Pallet.
                var fault = Message.CreateMessage(MessageVersion.Soap12WSAddressing10,
                    MessageFault.CreateFault(new FaultCode("Sender"), new FaultReason("pallet"), new Pallet(), new NetDataContractSerializer()), (string)null);
                // AfterReceiveReply must return without throwing and leave the reply a fault,
                // since the detail is not an exception.
                inspector.AfterReceiveReply(ref fault, null);
                Assert.True(fault.IsFault);
            }
            // Built is never reset, so a count of zero means no Pallet was deserialized anywhere
            // in the process during this test.
            Assert.Equal(0, Pallet.Built);
        }
    }
}
