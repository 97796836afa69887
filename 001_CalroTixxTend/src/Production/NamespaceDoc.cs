namespace CalroTix.xTend.Production
{
    /// <summary>
    /// A library containing types useful for the implementation
    /// of an automated production system.
    /// </summary>
    class NamespaceDoc
    {
    }
}
