namespace CalroTix.xTend.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract()]
    public class Parameter
    {
        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember()]
        public string Name { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is required.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is required; otherwise, <c>false</c>.
        /// </value>
        [DataMember()]
        public bool IsRequired { get; internal set; }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        [DataMember()]
        public ParameterType ParameterType { get; internal set; }
    }
}
