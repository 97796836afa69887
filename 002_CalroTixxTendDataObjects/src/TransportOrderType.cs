/*
 * None is 0 and the following values run from ProductionBatch = 1 through Generic = 7.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderType { None = 0, ProductionBatch, MissingParts, Unplanned, ReOrder, AutomatedReOrder, MissingReOrder, Generic }
}
