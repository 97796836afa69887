/*
 * By position, Success is 0, Warning is 1 and Error is 2.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TrackingResultType { Success, Warning, Error }
}
