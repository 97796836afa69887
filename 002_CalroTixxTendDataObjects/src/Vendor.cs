/*
 * Serializable vendor with id, name, account number, description, sampling plan, receiving process
 * and label profile.
 */
using System;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Vendor
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// These three strings can be set only inside this assembly, while name, account number and
        /// description are public.
        /// </summary>
        [DataMember]
        public string SamplingPlan { get; internal set; }

        [DataMember]
        public string ReceivingProcess { get; internal set; }

        [DataMember]
        public string LabelProfile { get; internal set; }
    }
}
