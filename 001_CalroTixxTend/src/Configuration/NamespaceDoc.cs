/*
 * An empty internal class in the Configuration namespace, with no members.
 */
namespace CalroTix.xTend.Configuration
{
    internal class NamespaceDoc
    {
    }
}
