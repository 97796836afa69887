using CalroTix.xTend.API;
using CalroTix.xTend.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Discovery;
using System.Threading;
using CalroTix.xTend.Core;

namespace CalroTix.xTend.Core
{
    public class ConnectionServices : xTendServicesBase, IConnectionServices
    {
        /// <summary>
        /// Connects to a specified server and database connection
        /// </summary>
        /// <param name="serverName">Server to connect to</param>
        /// <param name="userName">Current user logging on</param>
        /// <param name="password">Users password</param>
        /// <param name="databaseConnection">Database connection to use</param>
        /// <returns>Session ID for future request</returns>
        public Guid Connect(string serverName, string userName, string password, string databaseConnection, string cultureName = null)
        {
            Guid sessionId = Guid.Empty;

            ChannelFactoryHelper.ServerName = serverName;

            ChannelFactoryHelper.UsingConnectionServiceClient((c) => sessionId = c.Connect(serverName, userName, password, databaseConnection, 
                string.IsNullOrWhiteSpace(cultureName) ? Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName : cultureName));
            Session.SessionId = sessionId;
            return sessionId;
        }

        /// <summary>
        /// Disconnect from a specified server and permanently remove SessionID
        /// </summary>
        /// <param name="sessionId">User SessionID</param>
        public void Disconnect(Guid sessionId)
        {
            ChannelFactoryHelper.UsingConnectionServiceClient((c) => c.Disconnect(sessionId));
        }

        /// <summary>
        /// Discovers available xTend Services on the network using a timeout of 500 milliseconds
        /// </summary>
        /// <returns>Collection of server names</returns>
        [Obsolete]
        public List<string> DiscoverServers()
        {
            return DiscoverServersWithTimeout(500);
        }

        /// <summary>
        /// Discovers available xTend Services on the network (Server and Service will be running)
        /// </summary>
        /// <returns>Collection of server names</returns>
        public List<string> DiscoverServersWithTimeout(int timeout)
        {
            List<string> serverNames = new List<string>();
            
            FindCriteria fc = new FindCriteria(typeof(IConnectionServices));
            
            if (timeout > 0)
            {
                if(timeout > 60000)
                {
                    timeout = 60000;
                }
                fc.Duration = TimeSpan.FromMilliseconds(timeout);
            }

            using (DiscoveryClient client = new DiscoveryClient(new UdpDiscoveryEndpoint()))
            {
                FindResponse fr = client.Find(fc);
                foreach (EndpointDiscoveryMetadata edm in fr.Endpoints)
                {
                    serverNames.Add(edm.Address.Uri.Host);
                }                
            }                 
            return serverNames.Distinct().ToList();
        }

        /// <summary>
        /// Gets the available database connections for a named server
        /// </summary>
        /// <returns>Collection of database connection names</returns>
        public List<string> GetDatabaseConnections(string serverName)
        {
            List<string> connectionNames = new List<string>();

            ChannelFactoryHelper.ServerName = serverName;
            ChannelFactoryHelper.UsingConnectionServiceClient((c) => connectionNames = c.GetDatabaseConnections(serverName));
            return connectionNames;
        }      

        /// <summary>
        /// Gets the default database connection for a named server
        /// </summary>
        /// <returns>Name of the default database connection</returns>
        public string GetDefaultDatabaseConnection(string serverName)
        {
            string defaultConnectionName = string.Empty;

            ChannelFactoryHelper.ServerName = serverName;
            ChannelFactoryHelper.UsingConnectionServiceClient((c) => defaultConnectionName = c.GetDefaultDatabaseConnection(serverName));
            return defaultConnectionName;
        }
    }
}
