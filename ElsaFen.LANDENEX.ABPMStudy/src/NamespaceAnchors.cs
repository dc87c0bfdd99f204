// Namespaces that the files import but from which they use no type; a namespace exists only through a type in it.
namespace ElsaFen.LANDENEX.ModelHelper
{
    /// <summary>
    /// Keeps the namespace (imported by the DeletePatient and GroupWindow views).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.CommonFunctions.Models.GroupManagment
{
    /// <summary>
    /// Keeps the namespace (imported by the DeletePatient and GroupWindow views).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.Model.DataServices
{
    /// <summary>
    /// Keeps the namespace (imported by MonitorConfigurationViewModel).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.ABPMStudy.Utility
{
    /// <summary>
    /// Keeps the namespace (imported by ABPMainDisplayViewModel).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.ABPMStudy.Model
{
    /// <summary>
    /// Keeps the namespace (imported by the report view model, Report).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace ElsaFen.LANDENEX.ABPMStudy.View.Statistics
{
    /// <summary>
    /// Keeps the namespace (imported by the report view model, Report).
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
