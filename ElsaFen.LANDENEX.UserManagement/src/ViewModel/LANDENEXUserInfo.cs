/*
 * Holds one account's state for the user administration view model. Only RoleName, IsRoleChanged
 * and IsUserDeleted route their writes through the inherited SetProperty; the other four are plain
 * auto-properties. Clone builds a separate instance carrying all seven values, so assigning to the
 * copy leaves the source object's fields untouched.
 */
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.UserManagement.Properties;

namespace ElsaFen.LANDENEX.UserManagement.ViewModel
{
    public class LANDENEXUserInfo : NotifyPropertyChangedBase
    {
        private string m_RoleName;
        private bool m_IsRoleChanged;
        private bool m_IsUserDeleted;

        /// <summary>
        /// The setters of UserId, UserName, IsPasswordReset and IsNewUser raise no notification of
        /// their own.
        /// </summary>
        public string UserId { get; set; }
        public string UserName { get; set; }
        public bool IsPasswordReset { get; set; }
        public bool IsNewUser { get; set; }

        public string RoleName
        {
            get { return m_RoleName; }
            set { SetProperty(ref m_RoleName, value, () => RoleName); }
        }

        public bool IsRoleChanged
        {
            get { return m_IsRoleChanged; }
            set { SetProperty(ref m_IsRoleChanged, value, () => IsRoleChanged); }
        }

        public bool IsUserDeleted
        {
            get { return m_IsUserDeleted; }
            set { SetProperty(ref m_IsUserDeleted, value, () => IsUserDeleted); }
        }

        public LANDENEXUserInfo Clone()
        {
            // The object initializer calls each setter, so the three SetProperty-backed values
            // pass through SetProperty on the new instance.
            LANDENEXUserInfo landenexUserInfo = new LANDENEXUserInfo
                                          {
                                              UserId = this.UserId,
                                              UserName = this.UserName,
                                              IsPasswordReset = this.IsPasswordReset,
                                              IsNewUser = this.IsNewUser,
                                              RoleName = this.RoleName,
                                              IsRoleChanged = this.IsRoleChanged,
                                              IsUserDeleted =this.IsUserDeleted
                                          };
            return landenexUserInfo;
        }
    }
}
