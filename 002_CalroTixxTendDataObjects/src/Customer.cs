/*
 * Serializable customer with an id, a name and the users or groups linked to it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Customer
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember(Name = "AssociatedUsersAndGroups")]
        internal List<UserBase> AssociatedUsersAndGroupsList = new List<UserBase>();

        /// <summary>
        /// Each read returns a separate copy, so the stored list changes only through
        /// AssociatedUsersAndGroupsList inside this assembly.
        /// </summary>
        public IEnumerable<UserBase> AssociatedUsersAndGroups
        {
            // do not expose the internal modifiable list when someone can enumerate this data
            get { return AssociatedUsersAndGroupsList.ToList(); }
        }
    }
}
