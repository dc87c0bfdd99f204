namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// UserStatus enum.
    /// </summary>
    public enum UserStatus
    {
        /// <summary>
        /// NewUser.
        /// </summary>
        NewUser,

        /// <summary>
        /// Lock.
        /// </summary>
        Lock,

        /// <summary>
        /// LogIn.
        /// </summary>
        LogIn,

        /// <summary>
        /// UserExpired.
        /// </summary>
        UserExpired,

        /// <summary>
        /// PasswordExpired.
        /// </summary>
        PasswordExpired,

        /// <summary>
        /// ResetPassword.
        /// </summary>
        ResetPassword
    }
}
