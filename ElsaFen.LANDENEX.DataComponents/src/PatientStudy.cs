using System;
using System.ComponentModel;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One study of a patient in a study list: its id, its number in the list and its first and
    /// last reading dates.
    /// </summary>
    [Serializable]
    public class PatientStudy : INotifyPropertyChanged
    {
        [NonSerialized]
        private EventHandler settingsUpdated;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        private bool isStudySelected;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChanged += value; }
            remove { this.propertyChanged -= value; }
        }

        /// <summary>
        /// Raised when the study is selected or deselected.
        /// </summary>
        public event EventHandler SettingsUpdated
        {
            add { this.settingsUpdated += value; }
            remove { this.settingsUpdated -= value; }
        }

        public long PatientProgramId { get; set; }

        public int StudyNumber { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public bool IsStudySelected
        {
            get
            {
                return this.isStudySelected;
            }

            set
            {
                this.isStudySelected = value;
                var propertyHandler = this.propertyChanged;
                if (propertyHandler != null)
                {
                    propertyHandler(this, new PropertyChangedEventArgs("IsStudySelected"));
                }

                var handler = this.settingsUpdated;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
    }
}
