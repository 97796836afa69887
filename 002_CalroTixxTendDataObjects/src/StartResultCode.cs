namespace CalroTix.xTend.DataObjects
{
    /*
     * Values are also used in the ErrorCodeField of the BatchOperation object.
     *  If value is changed, then ErrorCodeField will be incorrect.
     *  If adding additional values then explicity specify values.
     */
    public enum StartResultCode { Success, OpenProductTransactionExists, OperationAlreadyCompleted , WorkstationLineStop}
}
