// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.WindowLauncher.Helper.Interfaces
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.WindowLauncher.Helper.Model
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
