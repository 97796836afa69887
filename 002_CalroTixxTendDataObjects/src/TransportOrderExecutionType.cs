namespace CalroTix.xTend.DataObjects


{
    // Transport Order Type radio buttons group items
    // --------------------------------------------------
    // Now - the default
    // Duration 
    // Time Stamp
    // --------------------------------------------------
    public enum TransportOrderExecutionType : short
    {
        Now = 1, Duration = 2, TimeStamp = 3
    }
}
