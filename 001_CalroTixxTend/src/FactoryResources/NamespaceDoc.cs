namespace CalroTix.xTend.FactoryResources {
    class NamespaceDoc {
        // Summary:
        // This namespace houses all the functions related to managing resources.
    }
}
