/*
 * Serializable data source identified by a string id and a name, and carrying the parameters it
 * takes.
 */
namespace CalroTix.xTend.DataObjects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract()]
    public class DataSource
    {
        [DataMember()]
        public string Id { get; internal set; }

        [DataMember()]
        public string Name { get; internal set; }

        /// <summary>
        /// The serializer reads and writes this internal list under the wire name Parameters, and
        /// the public Parameters property wraps the same list.
        /// </summary>
        [DataMember(Name="Parameters")]
        internal List<Parameter> ParametersList
        {
            get { return parametersList; }
            set { parametersList = value; }
        }

        private List<Parameter> parametersList = new List<Parameter>();
        public IEnumerable<Parameter> Parameters
        {
            get { return parametersList; }
        }
    }
}
