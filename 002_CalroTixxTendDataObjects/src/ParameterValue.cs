namespace CalroTix.xTend.DataObjects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract()]
    public class ParameterValue
    {
        /// <summary>
        /// Gets the data source id.
        /// </summary>
        /// <value>
        /// The data source id.
        /// </value>
        [DataMember()]
        public string DataSourceId { get; set; }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        /// <value>
        /// The parameter id.
        /// </value>
        [DataMember()]
        public string ParameterId { get; set; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        private List<object> valuesList = new List<object>();
        [DataMember()]
        public List<object> Values
        {
            get { return this.valuesList; }
            internal set { this.valuesList = value; }
        }
    }
}
