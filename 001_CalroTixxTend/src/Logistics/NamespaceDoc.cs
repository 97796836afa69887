/*
 * Declares an empty internal class with no members, visible only inside this assembly.
 */
namespace CalroTix.xTend.Logistics
{
    internal class NamespaceDoc
    {
    }
}
