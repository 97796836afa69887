/*
 * Declares an empty internal class inside the CalroTix.xTend namespace.
 */
namespace CalroTix.xTend
{
 class NamespaceDoc
 {
	//http://stackoverflow.com/questions/12861690/using-xml-comments-with-namespaces-under-c-sharp
 }
}
