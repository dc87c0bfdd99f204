/*
 * Repairs dates on blood pressure records by wrapping each AWPBPData in IReading adapters that
 * expose either its reading date or its reading end date. The adapters read and write straight
 * through to the wrapped record, so whatever the IUnusableReadingDate implementation assigns to
 * Date lands on the original AWPBPData items.
 */
namespace ElsaFen.LANDENEX.Model.UnusableReadingDates
{
  using System.Collections.Generic;
  using System.Linq;

  using ElsaFen.LANDENEX.DataComponents;

  /// <summary>
  /// Conencts IUnusableReadingDate and AWPBPData
  /// </summary>
  public class BpDataUnusableReadingDate
  {
    private readonly IUnusableReadingDate unusableReadingDate;

    public BpDataUnusableReadingDate(IUnusableReadingDate unusableReadingDate)
    {
      this.unusableReadingDate = unusableReadingDate;
    }

    /// <summary>
    /// Makes two passes over the same records, one per date field, each with the same default date.
    /// bpDatas is enumerated once per pass.
    /// </summary>
    public void FixBpDataDates(IEnumerable<AWPBPData> bpDatas, string defaultDate)
    {
      this.unusableReadingDate.FixDates(
        (from b in bpDatas select new AWPBPDataReadingDate(b)).ToArray(),
        defaultDate);
      this.unusableReadingDate.FixDates(
        (from b in bpDatas select new AWPBPDataReadingEndDate(b)).ToArray(),
        defaultDate);
    }

    /// <summary>
    /// Both adapters share the record's ErrorCode and differ only in Date, which is bound to
    /// ReadingDate here.
    /// </summary>
    private class AWPBPDataReadingDate : IReading
    {
      private readonly AWPBPData landenexBpData;

      public AWPBPDataReadingDate(AWPBPData landenexBpData)
      {
        this.landenexBpData = landenexBpData;
      }

      public string ErrorCode
      {
        get
        {
          return this.landenexBpData.ErrorCode;
        }
      }

      public string Date
      {
        get
        {
          return this.landenexBpData.ReadingDate;
        }

        set
        {
          this.landenexBpData.ReadingDate = value;
        }
      }
    }

    /// <summary>
    /// Same adapter shape, with Date bound to ReadingEndDate instead.
    /// </summary>
    private class AWPBPDataReadingEndDate : IReading
    {
      private readonly AWPBPData landenexBpData;

      public AWPBPDataReadingEndDate(AWPBPData landenexBpData)
      {
        this.landenexBpData = landenexBpData;
      }

      public string ErrorCode
      {
        get
        {
          return this.landenexBpData.ErrorCode;
        }
      }

      public string Date
      {
        get
        {
          return this.landenexBpData.ReadingEndDate;
        }

        set
        {
          this.landenexBpData.ReadingEndDate = value;
        }
      }
    }
  }
}
