/*
 * Describes a user touched by an operation, with flags recording what the operation changed.
 */
using System;

namespace ElsaFen.LANDENEX.Helper
{
    public class UserInfo
    {
        /// <summary>
        /// Id and name start as empty strings rather than null.
        /// </summary>
        public UserInfo()
        {
            UserId = String.Empty;
            UserName = String.Empty;
        }

        /// <summary>
        /// User Id is the key to identify any operation on the level of user object
        /// So the user id remains the same even after we Delete or reactivate the user
        /// If an operation is done by a user on other users, the user id of the user who performed the operation will be the value of this property
        /// e.g: if admin reactivates a user, the userId that admin has will be written in this property
        /// </summary>
        public String UserId { get; set; }

        /// <summary>
        /// The user name that is visible to other users
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// These flags start false, and nothing in this class sets them.
        /// </summary>
        public Boolean IsNewUser { get; set; }

        public Boolean IsUserDeleted { get; set; }

        public Boolean IsPasswordReset { get; set; }

        public Boolean IsRoleChanged { get; set; }

    }
}
