// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.Model.Exceptions
{
    /// <summary>
    /// Keeps the namespace (imported by the main window's toolbar view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Model.Configuration
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Model.User
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
