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
        ResetPassword,

        /// <summary>
        /// Active (normal) user.
        /// </summary>
        Active,

        // Other names callers use for the same states (the state is stored by name, and any of
        // these names parses back to the same value).
        Normal = Active,
        Locked_out = Lock,
        Change_Password = ResetPassword,
        PasswordReset = ResetPassword,
        PasswordChanged = ResetPassword,
        UserForcedToChangePasswordAtNextLogon = ResetPassword,
        CredentialsExpired = PasswordExpired
    }
}
