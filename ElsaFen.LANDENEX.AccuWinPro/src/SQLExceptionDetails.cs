namespace ElsaFen.LANDENEX.AccuWinPro
{
    /// <summary>
    /// What App.IsSqlException found: whether the startup failure is a SQL connection error, and its message.
    /// </summary>
    internal class SQLExceptionDetails
    {
        public bool IsSQLConnectionError { get; set; }

        public string ErrorMessage { get; set; }
    }
}
