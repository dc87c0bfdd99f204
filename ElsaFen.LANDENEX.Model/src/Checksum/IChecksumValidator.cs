namespace ElsaFen.LANDENEX.Model.Checksum
{
  /// <summary>
  /// Interface to validate the checksum 
  /// </summary>
  public interface IChecksumValidator
  {
    /// <summary>
    /// Validates the checksum of the downloaded data.
    /// </summary>
    /// <param name="downlodedInformation">The downloaded information.</param>
    bool Validate(string downlodedInformation);
  }
}
