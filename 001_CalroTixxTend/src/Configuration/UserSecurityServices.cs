using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;
using System.Collections.Generic;

namespace CalroTix.xTend.Configuration
{
    public class UserSecurityServices : xTendServicesBase, IUserSecurityServices
    {
        #region IUserSecurity Members

        /// <summary>
        /// Retrieves a user by name
        /// </summary>
        /// <param name="userName">Name of the user to retrieve from the database</param>
        /// <returns>User information if found otherwise null</returns>
        public User GetUser(System.Guid sessionId, string userName)
        {
            User returnobj = null;
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => returnobj = client.GetUser(sessionId, userName));
            return returnobj;
        }

        /// <summary>
        /// Retrieves all users that exist in the database
        /// </summary>
        /// <returns>Collection of user information if database calls are successful otherwise an empty list</returns>
        public IEnumerable<User> GetAllUsers(System.Guid sessionId)
        {
            IEnumerable<User> results = new List<User>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetAllUsers(sessionId));
            return results;
        }

        /// <summary>
        /// Creates a new user in the database
        /// </summary>
        /// <param name="newUser">Information about the new user to create</param>
        /// <returns>User information with new ID</returns>
        public User CreateUser(System.Guid sessionId, User newUser)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => newUser = client.CreateUser(sessionId, newUser));
            return newUser;
        }

        /// <summary>
        /// Updates user information. This will not change users password.
        /// </summary>
        /// <param name="user">Updated user information</param>
        public void UpdateUser(System.Guid sessionId, User user)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.UpdateUser(sessionId, user));
        }

        /// <summary>
        /// Deletes the selected user
        /// </summary>
        /// <param name="userName">Name of the user to delete</param>
        public void DeleteUser(System.Guid sessionId, string userName)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.DeleteUser(sessionId, userName));
        }

        /// <summary>
        /// Retrieves a user group by name
        /// </summary>
        /// <param name="userGroupName">Name of the user group</param>
        /// <returns>User group information if found, otherwise null</returns>
        public UserGroup GetUserGroup(System.Guid sessionId, string userGroupName)
        {
            UserGroup returnobj = null;
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => returnobj = client.GetUserGroup(sessionId, userGroupName));
            return returnobj;
        }

        /// <summary>
        /// Retrieves all users groups that exist in the database
        /// </summary>
        /// <returns>Collection of user group information if database calls are successful, otherwise an empty list</returns>
        public IEnumerable<UserGroup> GetAllUserGroups(System.Guid sessionId)
        {
            IEnumerable<UserGroup> results = new List<UserGroup>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetAllUserGroups(sessionId));
            return results;
        }

        /// <summary>
        /// Creates a new user group in the database
        /// </summary>
        /// <param name="newUserGroup">Information about the new user group to create</param>
        /// <returns>User group information with new ID</returns>
        public UserGroup CreateUserGroup(System.Guid sessionId, UserGroup newUserGroup)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => newUserGroup = client.CreateUserGroup(sessionId, newUserGroup));
            return newUserGroup;
        }

        /// <summary>
        /// Updates user group information.
        /// </summary>
        /// <param name="userGroup">Updated user group information</param>
        public void UpdateUserGroup(System.Guid sessionId, UserGroup userGroup)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.UpdateUserGroup(sessionId, userGroup));
        }

        /// <summary>
        /// Deletes a user group
        /// </summary>
        /// <param name="userGroupName">Name of the user group to delete</param>
        public void DeleteUserGroup(System.Guid sessionId, string userGroupName)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.DeleteUserGroup(sessionId, userGroupName));
        }

        /// <summary>
        /// Adds a user to the specified user group
        /// </summary>
        /// <param name="userGroupName">Name of user group to add user</param>
        /// <param name="userName">Name of the user to add to the group</param>
        public void AddUserToGroup(System.Guid sessionId, string userGroupName, string userName)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.AddUserToGroup(sessionId, userGroupName, userName));
        }

        /// <summary>
        /// Adds multiple users to a user group
        /// </summary>
        /// <param name="userGroupName">User group to add users to</param>
        /// <param name="userNames">Users to add to the specified user group</param>
        public void AddUsersToGroup(System.Guid sessionId, string userGroupName, IEnumerable<string> userNames)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.AddUsersToGroup(sessionId, userGroupName, userNames));
        }

        /// <summary>
        /// Removes the specified user from a user group
        /// </summary>
        /// <param name="userGroupName">User group to remove user from</param>
        /// <param name="userName">Name of user to remove</param>
        public void RemoveUserFromGroup(System.Guid sessionId, string userGroupName, string userName)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.RemoveUserFromGroup(sessionId, userGroupName, userName));
        }

        /// <summary>
        /// Removes multiple users from a user group
        /// </summary>
        /// <param name="userGroupName">User group to remove user from</param>
        /// <param name="userNames">Names of users to remove</param>
        public void RemoveUsersFromGroup(System.Guid sessionId, string userGroupName, IEnumerable<string> userNames)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.RemoveUsersFromGroup(sessionId, userGroupName, userNames));
        }

        /// <summary>
        /// Retrieves a role by name
        /// </summary>
        /// <param name="roleName">Name of the role to retrieve</param>
        /// <returns>Role information if found, otherwise null</returns>
        public Role GetRole(System.Guid sessionId, string roleName)
        {
            Role role = null;
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => role = client.GetRole(sessionId, roleName));
            return role;
        }

        /// <summary>
        /// Retrieves all roles
        /// </summary>
        /// <returns>Collection of Role objects</returns>
        public IEnumerable<Role> GetAllRoles(System.Guid sessionId)
        {
            IEnumerable<Role> results = new List<Role>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetAllRoles(sessionId));
            return results;
        }

        /// <summary>
        /// Creates a new Role
        /// </summary>
        /// <param name="newRole">Information about the new role to create</param>
        /// <returns>The created role</returns>
        public Role CreateRole(System.Guid sessionId, Role newRole)
        {
            Role role = null;
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => role = client.CreateRole(sessionId, newRole));
            return role;
        }

        /// <summary>
        /// Updates a roles name
        /// </summary>
        /// <param name="role">Updated role information</param>
        public void UpdateRole(System.Guid sessionId, Role role)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.UpdateRole(sessionId, role));
        }

        /// <summary>
        /// Deletes the role by specified name
        /// </summary>
        /// <param name="roleName">Name of role to delete</param>
        public void DeleteRole(System.Guid sessionId, string roleName)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.DeleteRole(sessionId, roleName));
        }

        /// <summary>
        /// Retrieves all permissions in the database
        /// </summary>
        /// <returns>Collection of Permission objects</returns>
        public IEnumerable<Permission> GetAllPermissions(System.Guid sessionId)
        {
            IEnumerable<Permission> results = new List<Permission>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetAllPermissions(sessionId));
            return results;
        }

        /// <summary>
        /// Retrieves all permission for a named role
        /// </summary>
        /// <param name="roleName">Role to retrieve permissions</param>
        /// <returns>Collection of Permission objects</returns>
        public IEnumerable<Permission> GetRolePermissions(System.Guid sessionId, string roleName)
        {
            IEnumerable<Permission> results = new List<Permission>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetRolePermissions(sessionId, roleName));
            return results;
        }

        /// <summary>
        /// Sets a roles permissions based on list of permission objects.  Replaces all permissions for the role with the new list
        /// </summary>
        /// <param name="roleName">Role to set permissions for</param>
        /// <param name="permissions">Collection of permission objects</param>
        public void SetRolePermissions(System.Guid sessionId, string roleName, IEnumerable<Permission> permissions)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.SetRolePermissions(sessionId, roleName, permissions));
        }

        /// <summary>
        /// Adds new Permission objects for a named role
        /// </summary>
        /// <param name="roleName">Role to modify</param>
        /// <param name="permissions">Enumeration of permissions objects to add</param>
        public void AddPermissionsToRole(System.Guid sessionId, string roleName, IEnumerable<Permission> permissions)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.AddPermissionsToRole(sessionId, roleName, permissions));
        }

        /// <summary>
        /// Removes permission objects form a named role
        /// </summary>
        /// <param name="roleName">Role to modify</param>
        /// <param name="permissions">Collection of Permission objects to remove</param>
        public void RemovePermissionsFromRole(System.Guid sessionId, string roleName, IEnumerable<Permission> permissions)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.RemovePermissionsFromRole(sessionId, roleName, permissions));
        }

        /// <summary>
        /// Retrieves all available certifications
        /// </summary>
        /// <returns>Collection of Certification objects</returns>
        public IEnumerable<Certification> GetAllCertifications(System.Guid sessionId)
        {
            IEnumerable<Certification> results = new List<Certification>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetAllCertifications(sessionId));
            return results;
        }

        /// <summary>
        /// Gets a certification
        /// </summary>
        /// <param name="certificationName">Certification to retrieve</param>
        /// <returns>Certification information if found, otherwise null</returns>
        public Certification GetCertification(System.Guid sessionId, string certificationName)
        {
            Certification certification = null;
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => certification = client.GetCertification(sessionId, certificationName));
            return certification;
        }

        /// <summary>
        /// Retrieves certifications for a user
        /// </summary>
        /// <param name="userName">Name of user to retrieve certifications</param>
        /// <returns>Collection of certifications the user has</returns>
        public IEnumerable<Certification> GetUserCertifications(System.Guid sessionId, string userName)
        {
            IEnumerable<Certification> results = new List<Certification>();
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => results = client.GetUserCertifications(sessionId, userName));
            return results;
        }

        /// <summary>
        /// Adds certifications to a user
        /// </summary>
        /// <param name="userName">Name of user to add certification</param>
        /// <param name="newCertifications">List of certifications to add to the user</param>
        public void AddUserCertifications(System.Guid sessionId, string userName, IEnumerable<Certification> newCertifications)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.AddUserCertifications(sessionId, userName, newCertifications));
        }

        /// <summary>
        /// Removes all certifications from the user
        /// </summary>
        /// <param name="userName">Name of the user to remove certifications</param>
        public void RemoveAllUserCertifications(System.Guid sessionId, string userName)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.RemoveAllUserCertifications(sessionId, userName));
        }

        /// <summary>
        /// Removes certifications from a user
        /// </summary>
        /// <param name="userName">Name of the user to remove certifications</param>
        /// <param name="certificationsToRemove">List of certifications to remove</param>
        public void RemoveUserCertifications(System.Guid sessionId, string userName, IEnumerable<Certification> certificationsToRemove)
        {
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => client.RemoveUserCertifications(sessionId, userName, certificationsToRemove));
        }

        /// <summary>
        /// Validates a user password
        /// </summary>
        /// <param name="userName">User to validate</param>
        /// <param name="password">Password in plain text to validate against user</param>
        /// <returns>True if user name and password are valid otherwise false</returns>
        public bool ValidateUserPassword(System.Guid sessionId, string userName, string password)
        {
            bool result = false;
            ChannelFactoryHelper.UsingUserSecurityServiceClient((client) => result = client.ValidateUserPassword(sessionId, userName, password));
            return result;
        }

        #endregion
    }
}
