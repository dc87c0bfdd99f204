// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.Encrypter.Eunums
{
    /// <summary>
    /// Keeps the namespace (imported by the Model's ImportModel).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
