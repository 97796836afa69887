/*
 * LegacyVersion7 is -1, so Unknown takes 0 and is the default. AuthType starts at 1.
 */
namespace Zaldazo.Utilities.Data
{
    public enum AuthType
    {
        DBAuth = 1, NTAuth = 2
    }

    public enum DatabaseType
    {
        LegacyVersion7 = -1, Unknown, CalroTix, iMonitorExpress, Other
    }

    public enum QueryTimeoutType
    {
        Default, Custom
    }
}
