/*
 * Open is 0, so a default-initialised status reads as Open.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum WorkOrderStatus { Open, Closed, OnHold }
}
