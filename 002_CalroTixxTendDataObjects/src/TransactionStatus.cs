/*
 * Unknown is zero and each outcome is negative, from Passed = -1 to StatusCode = -3.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum TransactionStatus : int
    {
        Unknown = 0, Passed = -1, Failed = -2, StatusCode = -3
    }
}
