namespace ElsaFen.LANDENEX.DatabaseConnection
{
    /// <summary>
    /// How the suite logs in to its SQL Server instance.
    /// </summary>
    public enum DbAuthenticationMode
    {
        WindowsAuthentication,
        SqlAuthentication,

        /// <summary>The name the installer uses for <see cref="SqlAuthentication"/>.</summary>
        SQLServerAuthenticationMode = SqlAuthentication
    }
}
