namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Permission.cs
    /// </summary>
    [DataContract()]
    public class Permission
    {
        /// <summary>
        /// Gets or sets the PermissionId of the Permission.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember()]
        public Guid Id { get; internal set; }


        /// <summary>
        /// Gets or sets the PermissionName of the Permission.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember()]
        public string Name { get; internal set; }

        /// <summary>
        /// Gets or sets the PermissionCategory of the Permission.
        /// </summary>
        /// <value>The Category.</value>
        [DataMember()]
        public string PermissionCategory { get; internal set; }

        /// <summary>
        /// Gets or sets the PermissionSubCategory of the Permission.
        /// </summary>
        /// <value>The SubCategory.</value>
        [DataMember()]
        public string PermissionSubCategory { get; internal set; }
    }
}
