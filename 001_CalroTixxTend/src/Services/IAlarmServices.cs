/*
 * WCF service contract with a single operation that runs a named alarm reaction, with
 * APIExceptionMarshallingBehavior applied.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
[ServiceContract]
[APIExceptionMarshallingBehavior]
public interface IAlarmServices
{



		/// <summary>
		/// The three optional ids default to null, so callers may leave them out.
		/// </summary>
		[OperationContract]
		void RunAlarmReaction(Guid sessionId, string alarmReactionName, string cause, string UID, Guid? assemblyId = null, Guid? processId = null, Guid? batchId = null);
}

}
