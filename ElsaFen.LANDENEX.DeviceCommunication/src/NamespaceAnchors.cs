// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.DeviceCommunication.Helpers
{
    /// <summary>
    /// Keeps the namespace (imported by the program monitor's additional time period).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace NutMeg.WelnoBex
{
    /// <summary>
    /// Keeps the namespace (imported by the Model's program monitor model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
