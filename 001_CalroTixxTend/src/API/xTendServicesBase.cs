namespace CalroTix.xTend.API
{
    /// <summary>
    /// This class is the base for the API service classes.
    /// </summary>
    public abstract class xTendServicesBase
    {
        protected xTendServicesBase()
        {
        }
    }
}
