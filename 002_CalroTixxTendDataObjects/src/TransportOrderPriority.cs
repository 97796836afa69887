/*
 * Low = 0, Normal = 1 and High = 2, so the numeric order follows the priority.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderPriority { Low = 0, Normal, High}
}
