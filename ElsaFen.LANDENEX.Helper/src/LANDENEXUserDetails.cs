using System;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// A user account with its role, the modules the role may open and the pending changes of the
    /// user management screen.
    /// </summary>
    public class LANDENEXUserDetails : IUser
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Name of a <see cref="UserStatus"/> member (stored encrypted).
        /// </summary>
        public string UserStatus { get; set; }

        public RoleDetails UserRoleDetails { get; set; }

        /// <summary>
        /// Module ids the user's role gives access to.
        /// </summary>
        public Collection<Guid> AccessibleModules { get; set; }

        public bool IsInternal { get; set; }

        public bool IsNewUser { get; set; }

        public bool IsUserDeleted { get; set; }

        public bool IsPasswordReset { get; set; }

        public bool IsRoleChanged { get; set; }
    }

    /// <summary>
    /// The role of a user.
    /// </summary>
    public class RoleDetails
    {
        public string RoleName { get; set; }
    }
}
