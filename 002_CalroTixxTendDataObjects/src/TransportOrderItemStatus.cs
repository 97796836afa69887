/*
 * By declaration order, None is 0 and the values run through Deleted = 5.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderItemStatus { None, Pending, Picked, Swapped, Short, Deleted}
}
