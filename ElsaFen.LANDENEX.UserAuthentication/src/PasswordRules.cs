namespace ElsaFen.LANDENEX.UserAuthentication
{
    /// <summary>
    /// Rules a new password must meet ("Enter a password that has at least 6 characters").
    /// </summary>
    public static class PasswordRules
    {
        public const int MinimumLength = 6;

        public static bool IsLongEnough(string password)
        {
            return password != null && password.Length >= MinimumLength;
        }
    }
}
