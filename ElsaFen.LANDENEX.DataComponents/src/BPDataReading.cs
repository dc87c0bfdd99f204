/*
 * Carries one row of a study, either a measurement or an event: brachial and central numbers,
 * matching preformatted Display strings, error and event codes, and annotations. Only Comment,
 * TaggedContent and IsTagged raise PropertyChanged, so those are the only edits a bound view is
 * told about; the other properties change silently. The class is binary serializable, and its
 * notification plumbing keeps subscribers out of both serialized data and clones.
 */
using System;
using System.ComponentModel;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One reading (or event row) of a study as shown in the data grid, graphs and reports.
    /// </summary>
    [Serializable]
    public class BPDataReading : INotifyPropertyChanged
    {
        /// <summary>
        /// The backing field of the event is NonSerialized, so serializing a reading does not try
        /// to serialize the views subscribed to it. After deserialization the field is null until
        /// something subscribes again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        private string comment;
        private bool isTagged;
        private string taggedContent;

        public BPDataReading()
        {
        }

        /// <summary>
        /// These explicit accessors tie the public event to the non-serialized field above.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChanged += value; }
            remove { this.propertyChanged -= value; }
        }

        public int SrNo { get; set; }

        public string Number { get; set; }

        public DateTime ReadingDateTime { get; set; }

        public DateTime ReadingEndDateTime { get; set; }

        public double BrachialSysValue { get; set; }

        public double BrachialDiaValue { get; set; }

        public double BrachialMAPValue { get; set; }

        public double HeartRate { get; set; }

        public double PulsePressure { get; set; }

        public double BrachialSysBPData { get; set; }

        public double BrachialDiaBPData { get; set; }

        public double CentralSysValue { get; set; }

        public double CentralDiaValue { get; set; }

        public double CentralHeartRate { get; set; }

        public double CAP { get; set; }

        public double CPP { get; set; }

        public double CMAP { get; set; }

        public double AIx { get; set; }

        public double AIx_75 { get; set; }

        public int CIndex { get; set; }

        public string CentralErrorCode { get; set; }

        public string EC { get; set; }

        public string ErrorCode { get; set; }

        public string EventCode { get; set; }

        public int? EventMarkerSymbolId { get; set; }

        public ReadingType BPReadingType { get; set; }

        public string Comment
        {
            get { return this.comment; }
            set
            {
                // The notification fires on every assignment, even when the value is unchanged.
                this.comment = value;
                this.OnPropertyChanged("Comment");
            }
        }

        public string Comments { get; set; }

        public string TaggedContent
        {
            get { return this.taggedContent; }
            set
            {
                this.taggedContent = value;
                this.OnPropertyChanged("TaggedContent");
            }
        }

        public bool IsAwake { get; set; }

        public bool IsEvent { get; set; }

        public bool IsTagged
        {
            get { return this.isTagged; }
            set
            {
                this.isTagged = value;
                this.OnPropertyChanged("IsTagged");
            }
        }

        public bool IsErroneousEventCode { get; set; }

        public string BrachialSysValueDisplay { get; set; }

        public string BrachialDiaValueDisplay { get; set; }

        public string BrachialMAPDisplay { get; set; }

        public string HeartRateDisplay { get; set; }

        public string CentralSysValueDisplay { get; set; }

        public string CentralDiaValueDisplay { get; set; }

        public string CentralHeartRateDisplay { get; set; }

        public string CPPDisplay { get; set; }

        public string CAPDisplay { get; set; }

        public string CMAPDisplay { get; set; }

        public string AlxDisplay { get; set; }

        public string Alx_75Display { get; set; }

        public BPDataReading Clone()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares the original's string
            // references, which cannot be changed in place.
            var copy = (BPDataReading)this.MemberwiseClone();
            // Without this, the copy would notify the original's subscribers.
            copy.propertyChanged = null;
            return copy;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Reading the handler into a local first means an unsubscribe between the null check
            // and the call cannot leave a null delegate to invoke.
            var handler = this.propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
