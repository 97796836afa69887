using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using Zaldazo.Utilities.Data;

namespace Zaldazo.Utilities
{
    public static class DirectoryServicesHelper
    {
        public static PrincipalContext GetActiveDirectoryConnection(string domain, string userName, string encryptedPassword)
        {
            // A blank domain falls back to the domain of the account running the process.
            if (string.IsNullOrWhiteSpace(domain))
                domain = Environment.UserDomainName;

            string decryptedPassword = null;
            if (string.IsNullOrWhiteSpace(encryptedPassword) == false)
            {
                decryptedPassword = DataEncrypt.DecryptTriple(encryptedPassword, true);
            }

            // When no user name is given, both name and password may stay null, and
            // PrincipalContext then binds with the current process credentials.
            string fullUserName = null;
            if (string.IsNullOrWhiteSpace(userName) == false)
                fullUserName = domain + "\\" + userName;

            return new PrincipalContext(ContextType.Domain, domain, fullUserName, decryptedPassword);
        }

        /// <summary>
        /// The ref userName is rewritten to the bare account name without its domain part, even
        /// when validation fails.
        /// </summary>
        public static PrincipalContext GetActiveDirectoryConnection(ref string userName, string encryptedPassword, string fallbackDomain , string adminUserName , string encryptedAdminPassword)
        {
            string domain = null;
            string userNameHolder = userName;
            string decryptedPassword = DataEncrypt.DecryptTriple(encryptedPassword, true);
            string contextUserName = null;
            string contextPassword = null;

            string[] userInfo = userName.Split(@"\".ToCharArray());
            if (userInfo.Length == 2)
            {
                domain = userInfo[0];
                userNameHolder = userInfo[1];
            }
            else
            {
                userInfo = userName.Split("@".ToCharArray());
                if (userInfo.Length == 2)
                {
                    domain = userInfo[1];
                    userNameHolder = userInfo[0];
                }
            }

            // The admin bind account is used only when the domain comes from fallbackDomain; a
            // domain parsed from the name, or the process domain, binds with null credentials.
            if(domain == null)
            {
                if (String.IsNullOrWhiteSpace(fallbackDomain) == false)
                {
                    domain = fallbackDomain;
                    if(string.IsNullOrWhiteSpace(adminUserName) == false)
                        contextUserName = adminUserName;

                    if(string.IsNullOrWhiteSpace(encryptedAdminPassword) == false)
                        contextPassword =DataEncrypt.DecryptTriple(encryptedAdminPassword, true);
                }
                else
                    domain = Environment.UserDomainName;  
            }

            userName = userNameHolder;
            PrincipalContext retVal = null;
            // Any exception from binding or validating is swallowed and yields null, as does a
            // failed password check.
            try
            {

                PrincipalContext DomainSearcher = new PrincipalContext(ContextType.Domain, domain, contextUserName, contextPassword);
                // An empty password would make an unauthenticated bind, which succeeds for any user.
                if (string.IsNullOrWhiteSpace(decryptedPassword))
                    decryptedPassword = " ";
                bool userNamePasswordMatch = DomainSearcher.ValidateCredentials(userNameHolder, decryptedPassword);
                if (userNamePasswordMatch == true)
                    retVal = DomainSearcher;

            }
            catch { }
            return retVal;
        }

        public static UserPrincipal GetActiveDirectoryUser(PrincipalContext domain, Guid ID, string userName)
        {
            // A lookup by name happens only when ID is empty; a non-empty ID always takes
            // precedence and searches by the GUID identity type.
            if((ID == Guid.Empty == true) && (string.IsNullOrWhiteSpace(userName) == false))
                return UserPrincipal.FindByIdentity(domain, userName);
            else if (ID != Guid.Empty)
                return UserPrincipal.FindByIdentity(domain, IdentityType.Guid, ID.ToString());

            // Both an empty ID and a blank name give null.
            return null;
        }

        public static bool ValidateActiveDirectoryUserPassword(PrincipalContext domain, string userName, string decryptedPassword,bool useSSL)
        {
            // Without SSL the check negotiates Kerberos or NTLM; with SSL it does a simple bind
            // over a secure socket.
            ContextOptions options = ContextOptions.Negotiate;
            if(useSSL)
                options = ContextOptions.SimpleBind | ContextOptions.SecureSocketLayer;

            // A blank password is sent as a single space, the same rule
            // GetActiveDirectoryConnection applies.
            if(string.IsNullOrWhiteSpace(decryptedPassword))
                decryptedPassword = " ";

            return (domain.ValidateCredentials(userName,decryptedPassword,options));
        }
    }
}
