using System.Collections.Generic;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Patient groups as key/value pairs: the key is the group name stored with the patient, the
    /// value the name shown.
    /// </summary>
    public static class GroupsDto
    {
        /// <summary>
        /// The group of patients not assigned to any other group.
        /// </summary>
        public static readonly KeyValuePair<string, string> Unassigned = new KeyValuePair<string, string>("Unassigned", "Unassigned");

        /// <summary>
        /// The pair of a group name; an empty name is the unassigned group.
        /// </summary>
        public static KeyValuePair<string, string> GetGroupKeyValuePair(string groupName)
        {
            if (string.IsNullOrWhiteSpace(groupName) || string.Equals(groupName.Trim(), Unassigned.Key, System.StringComparison.OrdinalIgnoreCase))
            {
                return Unassigned;
            }

            return new KeyValuePair<string, string>(groupName, groupName);
        }
    }
}
