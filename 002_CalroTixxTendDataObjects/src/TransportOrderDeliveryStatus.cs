/*
 * There are only two values: UserAcknowledge = 0, which is the default, and Auto = 1.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransportOrderDeliveryStatus { UserAcknowledge, Auto }
}
