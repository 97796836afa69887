/*
 * Serializable report reference holding a Guid id and a name, both settable only from inside this
 * assembly.
 */
namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class Report
    {
        [DataMember()]
        public Guid Id { get; internal set; }

        [DataMember()]
        public string Name { get; internal set; }
    }
}
