using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Represents a user in the system.
    /// </summary>
    [DataContract()]
    public class User : UserBase
    {
        /// <summary>
        /// .Net string username of the user.
        /// </summary>
        [DataMember]
        public String UserName { get; set; }

        /// <summary>
        /// First name of the user.
        /// </summary>
        [DataMember]
        public String FirstName { get; set; }

        /// <summary>
        /// Last name of the user.
        /// </summary>
        [DataMember]
        public String LastName { get; set; }

        /// <summary>
        /// Email address of the user.
        /// </summary>
        [DataMember]
        public String EmailAddress { get; set; }

        /// <summary>
        /// A users phone number
        /// </summary>
        [DataMember]
        public String PhoneNumber { get; set; }

        /// <summary>
        /// The users badge number
        /// </summary>
        [DataMember]
        public String BadgeNumber { get; set; }
    }
}
