namespace CalroTix.xTend.Core {
    class NamespaceDoc {
        // Summary:
        // This namespace houses the Core xTend API,
        // including the Connection Services API Calls.
    }
}
