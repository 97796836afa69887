/*
 * Numbering starts at Priority = 1 and runs to ReservationName = 5, so zero names no field.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderSortFieldNames
    {
        Priority=1, ExecutionTime, DestinationResource, SourceResource, ReservationName
    }
}
