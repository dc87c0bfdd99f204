using System.Collections.Generic;

namespace ElsaFen.LANDENEX.Model.UnusableReadingDates
{
  /// <summary>
  /// Interface to provide the functionality related to handling 
  /// the unusable reading date.
  /// </summary>
  public interface IUnusableReadingDate
  {
    /// <summary>
    /// Fixes the date.
    /// </summary>
    /// <param name="readings">The readings.</param>
    /// <param name="defaultDate">The default date.</param>
    void FixDates(IEnumerable<IReading> readings, string defaultDate);
  }
}
