/*
 * By position, ProductionOrder is 0, ReceivingOrder is 1 and Outgoing is 2.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum WorkOrderType { ProductionOrder, ReceivingOrder, Outgoing }
}
