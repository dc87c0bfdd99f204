using System.Globalization;
using System.Linq;

namespace ElsaFen.LANDENEX.Model.Checksum
{
  /// <summary>
  /// Validates a block read back from the monitor's scratchpad. The block is written through
  /// HelperFunctions.CalculateCRC: the sum of its characters (the last three counted as '\0'),
  /// masked to one byte, stands in its last three characters as hexadecimal ("X3").
  /// </summary>
  public class ChecksumValidator : IChecksumValidator
  {
    private const int ChecksumLength = 3;

    /// <summary>
    /// See definition in the interface
    /// </summary>
    public bool Validate(string downlodedInformation)
    {
      if (string.IsNullOrEmpty(downlodedInformation) || downlodedInformation.Length <= ChecksumLength)
      {
        return false;
      }

      int dataLength = downlodedInformation.Length - ChecksumLength;
      int storedChecksum;
      if (!int.TryParse(downlodedInformation.Substring(dataLength), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out storedChecksum))
      {
        return false;
      }

      int checksum = downlodedInformation.Take(dataLength).Aggregate(0, (current, c) => current + c) & 0xFF;
      return checksum == storedChecksum;
    }
  }
}
