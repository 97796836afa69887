using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Represents a group of users in the system.
    /// </summary>
    [DataContract()]
    public class UserGroup : UserBase
    {
        /// <summary>
        /// Name given to the user group in the database.
        /// </summary>
        [DataMember]
        public String UserGroupName { get; set; }

        /// <summary>
        /// Email address associated with the group.
        /// </summary>
        [DataMember]
        public String EmailAddress { get; set; }

        /// <summary>
        /// Set of users in this usergroup
        /// </summary>
        public IEnumerable<User> GroupMembers
        {
            get { return GroupMemberList.ToList(); }
        }

        /// <summary>
        /// List of group members associated with the group
        /// </summary>
        [DataMember(Name = "GroupMembers")]
        internal List<User> GroupMemberList = new List<User>();
    }
}
