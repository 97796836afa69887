namespace CalroTix.xTend.API
{
    /// <summary>
    /// This class is the base for the API service classes.
    /// </summary>
    public abstract class xTendServicesBase
    {
        /// <summary>
        /// The namespace of the service contracts: the WCF default that the contract interfaces use.
        /// </summary>
        public const string TargetNamespace = "http://tempuri.org/";

        protected xTendServicesBase()
        {
        }
    }
}
