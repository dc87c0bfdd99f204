// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.DataComponents.Contracts
{
    /// <summary>
    /// Keeps the namespace (imported by the Model's ConfigurationModel).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.ExceptionHandler
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.ExceptionHelper
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.Logger
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.Reports.Model
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.StoredProcedure
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.StoredProcedure.SP_ABPM_Doctor_SetupTableAdapters
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.DataComponents.StoredProcedure.SP_ABPMTableAdapters
{
    /// <summary>
    /// Keeps the namespace (imported by the Report's view model).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
