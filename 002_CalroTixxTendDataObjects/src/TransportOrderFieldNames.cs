/*
 * Values are explicit from 1 to 9 with no zero member, so a default value names no field.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderFieldNames
    {
        TransportOrderNumber = 1, BatchName = 2, BatchId = 3, Status = 4, OrderType = 5, Priority = 6, ReservationName = 7,
        SourceResource = 8, DestinationResource = 9
    }
}
