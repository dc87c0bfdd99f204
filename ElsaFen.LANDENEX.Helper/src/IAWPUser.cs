namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// IAWPUser consist of properties such as Username and IsAuthenticated.
    /// </summary>
    public interface IAWPUser
    {
        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        string UserName { get; set; }
        
        /// <summary>
        /// Ges a value indicating whether the user has been authenticated.
        /// </summary>
        bool IsAuthenticated { get; }

        bool IsFirstTime{ get; }
        /// <summary>
        /// Gets Role for a user.
        /// </summary>
        Role Role { get; }
    }
}
