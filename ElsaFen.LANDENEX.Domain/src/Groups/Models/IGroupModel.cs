using System.Collections.Generic;

namespace ElsaFen.LANDENEX.Domain.Groups.Models
{
    using ElsaFen.LANDENEX.DataComponents;

    /// <summary>
    /// Default "groups" that the Overview list will show.
    /// All - all patients no matter what
    /// Studies - all patients who HAVE a study
    /// Unassigned - all patients whose group name = "Unassigned"
    /// Groups - whichever group name is GroupName
    /// Worklist - all patients with at least one order
    /// </summary>
    public enum DefaultGroups
    {
        Studies,
        Worklist,
        All,
        Unassigned,
        Groups,
        AllPatientsGroup = All,
        Custom = Groups,
        AllSites,
        SearchGroup,
        Default
    }

    public interface IGroupModel
    {
        IEnumerable<Patients> GetPatientsByGroup(DefaultGroups defaultGroups, string groupName = "");
    }
}
