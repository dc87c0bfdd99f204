namespace ElsaFen.LANDENEX.Model.UnusableReadingDates
{
  /// <summary>
  /// Interface for the reading information.
  /// </summary>
  public interface IReading
  {
    /// <summary>
    /// Gets the error code.
    /// </summary>
    string ErrorCode { get; }

    /// <summary>
    /// Gets or sets the date.
    /// </summary>
    string Date { get; set; }
  }
}
