// Namespaces that callers import but from which they use no type; a namespace of a referenced
// assembly exists only through a type in it.
namespace ElsaFen.LANDENEX.Domain.Client
{
    /// <summary>Keeps the namespace (imported by the Report's LandenexMonitorConfiguration).</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Domain.Repository
{
    /// <summary>Keeps the namespace (imported by the Report's LandenexReportViewModel).</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Domain.StudyAnalysis.Models
{
    /// <summary>Keeps the namespace (imported by the Model's MonitorConfigurationMapper).</summary>
    internal static class NamespaceAnchor
    {
    }
}
