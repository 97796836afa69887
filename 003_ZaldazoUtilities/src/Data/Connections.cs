/*
 * Defines how connection settings are laid out in the configuration file, and the object callers
 * work with. The section holds one collection under the DataConnections element; the collection
 * writes each entry as an element named by PropertyName and keys it by its connectionname
 * attribute. Each element exposes its attributes as typed properties read and written through the
 * ConfigurationElement indexer. DataConnection is a separate plain object with change
 * notification, and ConnectionStorage copies values field by field between it and the elements.
 */
using System;
using System.Configuration;
using System.ComponentModel;

namespace Zaldazo.Utilities.Data
{
    #region Connections Sectin information

    /// <summary>
    /// This section defines connection string information storage
    /// </summary>
    public class CalroTixDBConnectionsSection : ConfigurationSection
    {
        /// <summary>
        /// Returns the list of connections
        /// </summary>
        [ConfigurationProperty("DataConnections", IsDefaultCollection = false)]
        public CalroTixDBConnectionCollection DataConnections
        {
            get
            {
                // The configuration system creates and fills this collection from the
                // DataConnections property declared by the attribute above; the setter replaces it
                // as a whole.
                return (CalroTixDBConnectionCollection)base["DataConnections"];
            }

            set
            {
                base["DataConnections"] = value;
            }
        }
    }

    #endregion

    /// <summary>
    /// This is the actual definition of our connection string
    /// </summary>
    [ConfigurationCollection(typeof(CalroTixDBConnection))]
    public class CalroTixDBConnectionCollection : ConfigurationElementCollection
    {
        #region Static Members

        /// <summary>
        /// Element name used for each entry, both when writing and, through IsElementName, when
        /// reading.
        /// </summary>
        internal const string PropertyName = "CalroTixDBConnection";

        #endregion

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // A basic map writes entries as plain elements named by ElementName, rather than
                // as add, remove and clear directives.
                return ConfigurationElementCollectionType.BasicMapAlternate;
            }
        }

        protected override string ElementName
        {
            get
            {
                return PropertyName;
            }
        }

        protected override bool IsElementName(string elementName)
        {
            // Matching ignores case, so an element spelled in lower case is still read as an
            // entry.
            return elementName.Equals(PropertyName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool IsReadOnly()
        {
            // Reports the collection as writable, so BaseAdd and BaseRemove, which refuse
            // read-only collections, can change it at runtime.
            return false;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            // Called by the configuration system to create an element for each entry it reads.
            return new CalroTixDBConnection();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Entries are keyed by ConnectionName; removing an element looks up this key too, so
            // it removes whatever entry currently holds that name.
            return ((CalroTixDBConnection)element).ConnectionName;
        }

        public CalroTixDBConnection this[int idx]
        {
            get
            {
                // The index follows the collection's stored order.
                return (CalroTixDBConnection)BaseGet(idx);
            }
        }

        /// <summary>
        /// Gets a connection from its name
        /// </summary>
        /// <param name="connectionName"></param>
        /// <returns></returns>
        public CalroTixDBConnection GetConnectionByName(string connectionName)
        {
            // A linear scan comparing names with string.Compare, ignoring case under the current
            // culture; the first match wins and null means no match. E.g. asking for "line1" finds
            // an element named "LINE1".
            foreach (CalroTixDBConnection element in this)
            {
                if (string.Compare(element.ConnectionName, connectionName, true) == 0)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// remove a connection by name
        /// </summary>
        /// <param name="name"></param>
        public void Remove(string name)
        {
            // Passes the name straight to BaseRemove as the key.
            base.BaseRemove(name);
        }

        /// <summary>
        /// remove a connection
        /// </summary>
        /// <param name="connection"></param>
        public void Remove(CalroTixDBConnection connection)
        {
            // Get the key, which is a string in this collection.
            string key = (string)this.GetElementKey(connection);

            // Remove the object by passing the key to the BaseRemove method.
            this.BaseRemove(key);
        }

        /// <summary>
        /// Adds a connection
        /// </summary>
        /// <param name="connection"></param>
        public void Add(CalroTixDBConnection connection)
        {
            // Adds through BaseAdd; ConnectionStorage looks the name up first and adds only when
            // no element has it.
            base.BaseAdd(connection);
        }
    }

    /// <summary>
    /// One stored connection; each property maps to an attribute of the same lower-case name,
    /// except isFLxDB, and an attribute left out reads back as its declared default.
    /// </summary>
    public class CalroTixDBConnection : ConfigurationElement
    {
        /// <summary>
        /// Gets the Connection name (Key)
        /// </summary>
        [ConfigurationProperty("connectionname", DefaultValue = "", IsKey = true, IsRequired = true)]
        public string ConnectionName
        {
            get
            {
                // Required and the key: an entry without a connectionname attribute can't be
                // loaded, and this value is what GetElementKey returns.
                return (string)base["connectionname"];
            }
            set
            {
                base["connectionname"] = value;
            }
        }

        /// <summary>
        /// Gets the Data Provider name
        /// </summary>
        [ConfigurationProperty("providername", DefaultValue = "", IsKey = false, IsRequired = false)]
        public string ProviderName
        {
            get
            {
                // The string attributes all default to an empty string, so a missing attribute
                // reads back as "" rather than null.
                return (string)base["providername"];
            }
            set
            {
                base["providername"] = value;
            }
        }

        /// <summary>
        /// Gets the Server name
        /// </summary>
        [ConfigurationProperty("servername", DefaultValue = "", IsKey = false, IsRequired = false)]
        public string ServerName
        {
            get
            {
                return (string)base["servername"];
            }
            set
            {
                base["servername"] = value;
            }
        }

        /// <summary>
        /// Gets the Authentication type
        /// </summary>
        [ConfigurationProperty("authenticationtype", DefaultValue = AuthType.NTAuth, IsKey = false, IsRequired = false)]
        public AuthType AuthenticationType
        {
            get
            {
                // Defaults to AuthType.NTAuth when the attribute is absent.
                return (AuthType)base["authenticationtype"];
            }
            set
            {
                base["authenticationtype"] = value;
            }
        }

        /// <summary>
        /// Gets the User name
        /// </summary>
        [ConfigurationProperty("username", DefaultValue = "", IsKey = false, IsRequired = false)]
        public string UserName
        {
            get
            {
                return (string)base["username"];
            }
            set
            {
                base["username"] = value;
            }
        }

        /// <summary>
        /// Gets the Password
        /// </summary>
        [ConfigurationProperty("password", DefaultValue = "", IsKey = false, IsRequired = false)]
        public string Password
        {
            get
            {
                return (string)base["password"];
            }
            set
            {
                base["password"] = value;
            }
        }

        /// <summary>
        /// Gets the Database name
        /// </summary>
        [ConfigurationProperty("databasename", DefaultValue = "", IsKey = false, IsRequired = false)]
        public string DatabaseName
        {
            get
            {
                return (string)base["databasename"];
            }
            set
            {
                base["databasename"] = value;
            }
        }

        /// <summary>
        /// Gets the Connection string
        /// </summary>
        [ConfigurationProperty("connectionstring", DefaultValue = "", IsKey = false, IsRequired = false)]
        public string ConnectionString
        {
            get
            {
                return (string)base["connectionstring"];
            }
            set
            {
                base["connectionstring"] = value;
            }
        }

        /// <summary>
        /// Gets whether this is the default connection
        /// </summary>
        [ConfigurationProperty("defaultconnection", DefaultValue = "false", IsKey = false, IsRequired = false)]
        public bool DefaultConnection
        {
            get
            {
                // The stored value is passed through DataConvert.ToBoolean instead of being cast,
                // and its declared default is the string "false".
                return DataConvert.ToBoolean(base["defaultconnection"]);
            }
            set
            {
                base["defaultconnection"] = value;
            }
        }

        /// <summary>
        /// Gets whether this connection is a FLx database
        /// </summary>
        [ConfigurationProperty("isFLxDB", DefaultValue = "true", IsKey = false, IsRequired = false)]
        public bool IsFLxDB
        {
            get
            {
                // The declared default is the string "true", whereas a new DataConnection starts
                // with IsFLxDB false; persistent saves copy the DataConnection value, so the
                // attribute carries whatever the caller set.
                return DataConvert.ToBoolean(base["isFLxDB"]);
            }
            set
            {
                base["isFLxDB"] = value;
            }
        }
    }

    /// <summary>
    /// Represents a connection that can be saved in the connection store and can be used
    /// by the DataLayer assembly.
    /// </summary>
    public class DataConnection : ICloneable, INotifyPropertyChanged
    {
        #region Private data

        /// <summary>
        /// All fields start from non-null defaults, so the getters return empty strings rather than
        /// null until a caller assigns null.
        /// </summary>
        private string name = "";
        private string providerName = "";
        private AuthType authenticationType = AuthType.NTAuth;
        private string userName = "";
        private string password = "";
        private string serverName = "";
        private string databaseName = "";
        private string connectionString = "";
        private bool defaultConnection = false;
        private bool isFLxDB = false;
        #endregion

        /// <summary>
        /// The name of the connection.
        /// </summary>
        public string Name
        {
            // The key under which ConnectionStorage stores the connection, both as connectionname
            // in the configuration and as the in-memory dictionary key; blank names are skipped on
            // save.
            get
            {
                return name;
            }
            set
            {
                // Every setter follows this pattern: the field changes and PropertyChanged is
                // raised only when the new value differs under the string or value equality
                // operator, so assigning the current value raises nothing.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The data provider used for the connection.
        /// </summary>
        public string ProviderName
        {
            get
            {
                return providerName;
            }
            set
            {
                if (providerName != value)
                {
                    providerName = value;
                    OnPropertyChanged("ProviderName");
                }
            }
        }

        /// <summary>
        /// The authentication method for the connection as defined in AuthType.
        /// </summary>
        public AuthType AuthenticationType
        {
            get
            {
                // Starts as AuthType.NTAuth, the same default the configuration element declares.
                return authenticationType;
            }
            set
            {
                if (authenticationType != value)
                {
                    authenticationType = value;
                    OnPropertyChanged("AuthenticationType");
                }
            }
        }

        /// <summary>
        /// If AuthenticationType is set to Standard, this specifies the connection's user name.
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// If AuthenticationType is set to Standard, this specifies the connection's password.
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                if (password != value)
                {
                    password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// The machine where the database resides. If the database is on a SQL Server named instance, specify the instance as [computerName]\[instanceName].
        /// </summary>
        public string ServerName
        {
            get
            {
                return serverName;
            }
            set
            {
                if (serverName != value)
                {
                    serverName = value;
                    OnPropertyChanged("ServerName");
                }
            }
        }

        /// <summary>
        /// The database to connect. The user must have permissions in this database.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                if (databaseName != value)
                {
                    databaseName = value;
                    OnPropertyChanged("DatabaseName");
                }
            }
        }

        /// <summary>
        /// Custom connection string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                if (connectionString != value)
                {
                    connectionString = value;
                    OnPropertyChanged("ConnectionString");
                }
            }
        }

        /// <summary>
        /// Ensures ToString displays only the name of the connection as a string.
        /// </summary>
        /// <returns>The name of the connection as a string.</returns>
        public override string ToString()
        {
            // Lists and combo boxes that show items through ToString therefore display the
            // connection name.
            return this.Name;
        }


        /// <summary>
        /// Sets the connection to default(so that it is chosen first).
        /// </summary>
        public bool DefaultConnection
        {
            get
            {
                return defaultConnection;
            }
            set
            {
                if (defaultConnection != value)
                {
                    defaultConnection = value;
                    OnPropertyChanged("DefaultConnection");
                }
            }
        }

        /// <summary>
        /// Is this connection a FLx database?
        /// </summary>
        public bool IsFLxDB
        {
            get
            {
                return isFLxDB;
            }
            set
            {
                if (isFLxDB != value)
                {
                    isFLxDB = value;
                    OnPropertyChanged("IsFLxDB");
                }
            }
        }

        /// <summary>
        /// Creates a new DataConnection with the same data as this object.
        /// </summary>
        /// <returns>The cloned data connection.</returns>
        public object Clone()
        {
            // Only strings and value types in this object, so a shallow copy will do.
            return this.MemberwiseClone();
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Backing delegate for the explicitly implemented event; MemberwiseClone in Clone copies
        /// this field too, so a clone starts with the original's subscribers.
        /// </summary>
        private event PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference, which is how WPF binding subscribes.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                propertyChanged += value;
            }
            remove
            {
                propertyChanged -= value;
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name for every handler; with no subscribers it
        /// does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
