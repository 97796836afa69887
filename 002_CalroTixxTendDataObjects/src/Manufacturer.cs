/*
 * Serializable manufacturer with an id that only this assembly can set, a name and an account
 * number.
 */
using System;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Manufacturer
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }
    }
}
