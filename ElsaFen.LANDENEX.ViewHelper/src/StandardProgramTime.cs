/*
 * Abstract layer over ProgramTime that adds a sequence name, an integer Id and settings for
 * brachial and central BP intervals. Each interval is kept both as a string and as a separate
 * integer index. The string and index of a pair are set independently, and nothing here keeps them
 * consistent. Every setter routes through the base SetProperty.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    public abstract class StandardProgramTime : ProgramTime
    {
        private string m_brachialBPInterval;
        private string m_centralBPInterval;
        private int m_BrachialBPIntervalIndex;
        private int m_CentralBPIntervalIndex;
        /// <summary>
        /// Id starts at zero, and the string fields start as null until they are assigned.
        /// </summary>
        private int id = 0;
        private string _sequenceName;
        #region Public Property

        public string SequenceName
        {
            get { return _sequenceName; }
            set
            {
                this.SetProperty(ref _sequenceName, value, () => this.SequenceName);
            }
        }

        public int Id
        {
            get { return id; }
            set {
                this.SetProperty(ref id, value, () => this.Id);
            }
        }

        public string BrachialBPInterval 
        {
            get { return this.m_brachialBPInterval; }
            set {
                    this.SetProperty(ref this.m_brachialBPInterval, value, () => this.BrachialBPInterval);
                }

        }

        public string CentralBPInterval
        {
            get { return this.m_centralBPInterval; }
            set
            {
                this.SetProperty(ref this.m_centralBPInterval, value, () => this.CentralBPInterval);
            }
        }

        public int BrachialBPIntervalIndex
        {
            get { return this.m_BrachialBPIntervalIndex; }
            set
            {
                this.SetProperty(ref this.m_BrachialBPIntervalIndex, value, () => this.BrachialBPIntervalIndex);
            }
        }

        public int CentralBPIntervalIndex
        {
            get { return this.m_CentralBPIntervalIndex; }
            set
            {
                this.SetProperty(ref this.m_CentralBPIntervalIndex, value, () => this.CentralBPIntervalIndex);
            }
        }

        #endregion
    }
}
