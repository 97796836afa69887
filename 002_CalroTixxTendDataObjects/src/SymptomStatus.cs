/*
 * Open = 0 through Deleted = 4, so a default-initialised status reads Open.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum SymptomStatus { Open, Closed, Fixed, False,  Deleted }
}
