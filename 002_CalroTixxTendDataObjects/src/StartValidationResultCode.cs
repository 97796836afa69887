namespace CalroTix.xTend.DataObjects
{
    /*
     * Values are also used in the ErrorCodeField of the BatchOperation object.
     *  If value is changed, then ErrorCodeField will be incorrect.
     *  If adding additional values then explicity specify values.
     */
    public enum StartValidationResultCode { Success, NotFound, NotAllowedAtResource, ItemScrapped, InvalidBatchStatus, InvalidOperation,
        OperatorNotCertified, BatchRejected, InvalidQuantity, ConditionFailure, ConditionFailureReroute, UndefinedError = 0xffff}
}
