namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Role.cs
    /// </summary>
    [DataContract()]
    public class Role
    {
        /// <summary>
        /// Gets or sets the RoleId of the Role.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets or sets the RoleName of the Role.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember()]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the RolePermissions of the Role.
        /// </summary>
        /// <value>The Permissions.</value>
        [DataMember(Name="Permissions")]
        internal List<Permission> PermissionsList = new List<Permission>();

        public IEnumerable<Permission> Permissions
        {
            get { return PermissionsList.ToList(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is administrator role.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is administrator role; otherwise, <c>false</c>.
        /// </value>
        [DataMember()]
        public bool IsAdministratorRole { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is everyone role.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is everyone role; otherwise, <c>false</c>.
        /// </value>
        [DataMember()]
        public bool IsEveryoneRole { get; internal set; }
    }
}
