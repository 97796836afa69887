/*
 * Defines a WCF service contract for managing users, user groups, roles with their permissions,
 * and user certifications, plus a password check. Every operation takes a session Guid as its
 * first argument, and users, groups, roles and certifications are addressed by name strings rather
 * than by IDs. Each Create operation sends a whole object and returns one, while the Update,
 * Delete and membership operations return nothing. The interface holds no logic; implementations
 * and clients share it as the contract.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    /// <summary>
    /// ServiceContract exposes the interface through WCF, and APIExceptionMarshallingBehavior is
    /// attached at contract level, so it covers the whole contract rather than single operations.
    /// </summary>
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IUserSecurityServices
    {
        #region User

        [OperationContract]
        User GetUser(System.Guid sessionId, string userName);

        [OperationContract]
        IEnumerable<User> GetAllUsers(System.Guid sessionId);

        /// <summary>
        /// CreateUser returns a User, unlike UpdateUser and DeleteUser, so a caller that needs the
        /// stored result reads it from this return value.
        /// </summary>
        [OperationContract]
        User CreateUser(System.Guid sessionId, User newUser);

        [OperationContract]
        void UpdateUser(System.Guid sessionId, User user);

        [OperationContract]
        void DeleteUser(System.Guid sessionId, string userName);

        #endregion

        #region UserGroup

        [OperationContract]
        UserGroup GetUserGroup(System.Guid sessionId, string userGroupName);

        [OperationContract]
        IEnumerable<UserGroup> GetAllUserGroups(System.Guid sessionId);

        [OperationContract]
        UserGroup CreateUserGroup(System.Guid sessionId, UserGroup newUserGroup);

        [OperationContract]
        void UpdateUserGroup(System.Guid sessionId, UserGroup userGroup);

        [OperationContract]
        void DeleteUserGroup(System.Guid sessionId, string userGroupName);

        [OperationContract]
        void AddUserToGroup(System.Guid sessionId, string userGroupName, string userName);

        /// <summary>
        /// Group membership has a single-name form and an IEnumerable&lt;string&gt; form that
        /// changes several users of one group in a single call.
        /// </summary>
        [OperationContract]
        void AddUsersToGroup(System.Guid sessionId, string userGroupName, IEnumerable<string> userNames);

        [OperationContract]
        void RemoveUserFromGroup(System.Guid sessionId, string userGroupName, string userName);

        [OperationContract]
        void RemoveUsersFromGroup(System.Guid sessionId, string userGroupName, IEnumerable<string> userNames);

        #endregion

        #region Role

        [OperationContract]
        Role GetRole(System.Guid sessionId, string roleName);

        /// <summary>
        /// WebGet marks GetAllRoles for HTTP GET when the contract is hosted with the WCF web
        /// programming model, and it is the only operation here with that attribute; with the
        /// default URI template its sessionId travels in the query string.
        /// </summary>
        [OperationContract]
        [WebGet()]
        IEnumerable<Role> GetAllRoles(System.Guid sessionId);

        [OperationContract]
        Role CreateRole(System.Guid sessionId, Role newRole);

        [OperationContract]
        void UpdateRole(System.Guid sessionId, Role role);

        [OperationContract]
        void DeleteRole(System.Guid sessionId, string roleName);

        [OperationContract]
        IEnumerable<Permission> GetAllPermissions(System.Guid sessionId);

        [OperationContract]
        IEnumerable<Permission> GetRolePermissions(System.Guid sessionId, string roleName);

        /// <summary>
        /// A role's permissions can be changed through SetRolePermissions or through the
        /// AddPermissionsToRole and RemovePermissionsFromRole pair, all keyed by role name.
        /// </summary>
        [OperationContract]
        void SetRolePermissions(System.Guid sessionId, string roleName, IEnumerable<Permission> permissions);

        [OperationContract]
        void AddPermissionsToRole(System.Guid sessionId, string roleName, IEnumerable<Permission> permissions);

        [OperationContract]
        void RemovePermissionsFromRole(System.Guid sessionId, string roleName, IEnumerable<Permission> permissions);

        #endregion

        #region Certification

        [OperationContract]
        IEnumerable<Certification> GetAllCertifications(System.Guid sessionId);

        [OperationContract]
        Certification GetCertification(System.Guid sessionId, string certificationName);

        [OperationContract]
        IEnumerable<Certification> GetUserCertifications(System.Guid sessionId, string userName);

        [OperationContract]
        void AddUserCertifications(System.Guid sessionId, string userName, IEnumerable<Certification> newCertifications);

        [OperationContract]
        void RemoveAllUserCertifications(System.Guid sessionId, string userName);

        [OperationContract]
        void RemoveUserCertifications(System.Guid sessionId, string userName, IEnumerable<Certification> certificationsToRemove);

        #endregion


        /// <summary>
        /// Unlike the other operations, this one returns a plain bool and also takes a session id,
        /// so an open session is passed when checking credentials.
        /// </summary>
        [OperationContract]
        bool ValidateUserPassword(System.Guid sessionId, string userName, string password);

    }
}
