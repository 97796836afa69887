namespace CalroTix.xTend.DataObjects

{
    // Transport Order Execution Duration type Radio buttons 
    // --------------------------------------------------
    // None 
    // Hours
    // Shifts
    // Days
    // --------------------------------------------------
    public enum TransportOrderExecutionDurationType : short
    {
        None = 0, Hour = 1, Shift = 2, Day = 3
    }
}
