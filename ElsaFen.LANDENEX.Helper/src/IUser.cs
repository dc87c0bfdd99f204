namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Interface for User.
    /// </summary>
    public interface IUser
    {
        /// <summary>
        /// Gets or sets LANDENEXUserId field.
        /// </summary>
        string UserId { get; set; }

    }
}
