/*
 * An empty internal class in the Analytics namespace, with no members.
 */
namespace CalroTix.xTend.Analytics
{
    internal class NamespaceDoc
    {
    }
}
