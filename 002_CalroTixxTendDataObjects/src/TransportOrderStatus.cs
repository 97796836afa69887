/*
 * Pending is 2 and the values run through Canceled = 8, so 0 and 1 are not members.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderStatus { Pending = 2, Active, Executing, OnHold, Executed, Delivered, Canceled }
}
