// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.Helper.Enum
{
    /// <summary>
    /// Keeps the namespace (imported by the Model's MonitorConfigurationMapper). Note that inside
    /// namespace ElsaFen.LANDENEX.Helper the simple name Enum means this namespace: write
    /// System.Enum there.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Helper.Constants
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Helper.Enums.Privileges
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Helper.Resources
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Helper.ReadingsCategory
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Helper.OtherSettings
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
