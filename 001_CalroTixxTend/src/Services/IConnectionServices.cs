using System;
using System.Collections.Generic;
using System.ServiceModel;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{

[ServiceContract]
[APIExceptionMarshallingBehavior]
public interface IConnectionServices
{



		[OperationContract]
		Guid Connect(string serverName, string userName, string password, string databaseConnection, string cultureName = null);


		[OperationContract]
		void Disconnect(Guid sessionId);


		[OperationContract]
		List<string> DiscoverServers();


		[OperationContract]
		List<string> DiscoverServersWithTimeout(int timeout);


		[OperationContract]
		/// <summary>
		/// Retrieve the list of available connections at the server we are currently connected to
		/// </summary>
		/// <param name="serverName">Name of the target server whose database connections will be returned</param>
		/// <returns>List of available connections or null if no connections exist or the server is not responding</returns>
		List<string> GetDatabaseConnections(string serverName);


		[OperationContract]
		/// <summary>
		/// Get the default database connection name for the server we are currently connected to
		/// </summary>
		/// <returns>Name of the default database connection or null if no default connection or the server is not responding</returns>
		string GetDefaultDatabaseConnection(string serverName);
}

}
