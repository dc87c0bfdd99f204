/*
 * Adapts central BP data records to the reading interface so the shared date-fixing routine can
 * fill in their missing reading dates. Each record is wrapped in a private adapter whose Date
 * reads and writes the record's ReadingDate directly, so the routine's changes land on the
 * original records.
 */
using ElsaFen.LANDENEX.DataComponents;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.Model.UnusableReadingDates
{
    public class CentralBpDataUnusableReadingDate
    {
        private readonly IUnusableReadingDate unusableReadingDate;

        public CentralBpDataUnusableReadingDate(IUnusableReadingDate unusableReadingDate)
        {
            this.unusableReadingDate = unusableReadingDate;
        }

        public void FixCentralBpDataDates(IEnumerable<LANDENEXCentralBPData> centralBpDatas, string defaultDate)
        {
            // The adapters are built into an array, so the routine sees the same adapter objects,
            // in input order, on each pass.
            this.unusableReadingDate.FixDates(
                centralBpDatas.Select(b =>
                    new LANDENEXCentralBPDataReadingDate(b)).ToArray(),
                defaultDate);
        }

        private class LANDENEXCentralBPDataReadingDate : IReading
        {
            private readonly LANDENEXCentralBPData landenexCentralBpData;

            public LANDENEXCentralBPDataReadingDate(LANDENEXCentralBPData landenexCentralBpData)
            {
                this.landenexCentralBpData = landenexCentralBpData;
            }

            public string ErrorCode
            {
                get
                {
                    return this.landenexCentralBpData.ErrorCode;
                }
            }

            public string Date
            {
                get
                {
                    return this.landenexCentralBpData.ReadingDate;
                }
                set
                {
                    this.landenexCentralBpData.ReadingDate = value;
                }
            }
        }
    }
}
