namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Certification.cs
    /// </summary>
    [DataContract()]
    public class Certification
    {
        /// <summary>
        /// Gets or sets the CertificationId of the Certification.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember()]
        public Guid Id { get; internal set; }


        /// <summary>
        /// Gets or sets the CertificationName of the Certification.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember()]
        public string CertificationName { get; internal set; }

        /// <summary>
        /// Gets or sets the EffectiveDate of the Certification.
        /// </summary>
        /// <value>The EffectiveDate.</value>
        [DataMember()]
        public DateTime? EffectiveDate { get; set; }

        /// <summary>
        /// Gets or sets the ExpirationDate of the Certification.
        /// </summary>
        /// <value>The ExpirationTime.</value>
        [DataMember()]
        public DateTime? ExpirationDate { get; set; }
    }
}
