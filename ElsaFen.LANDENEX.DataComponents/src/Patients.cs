using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A patient in the patient list with its studies and worklist orders.
    /// </summary>
    [Serializable]
    public class Patients
    {
        public Patients()
        {
            this.Studies = new Collection<PatientStudy>();
            this.Orders = new List<LANDENEXOrder>();
        }

        public long Id { get; set; }

        public string ActualPatientId { get; set; }

        public string GroupName { get; set; }

        private string name;

        /// <summary>
        /// The name set for the patient; when none is set, the last, first and middle name.
        /// </summary>
        public string Name
        {
            get { return this.name ?? string.Join(" ", new[] { this.PatientLastName, this.PatientFirstName, this.PatientMiddleName }.Where(n => !string.IsNullOrWhiteSpace(n))); }
            set { this.name = value; }
        }

        public string PatientFirstName { get; set; }

        public string PatientMiddleName { get; set; }

        public string PatientLastName { get; set; }

        public string PatientBirthdate { get; set; }

        public string StudyName { get; set; }

        public bool IsSelected { get; set; }

        public Collection<PatientStudy> Studies { get; set; }

        public List<LANDENEXOrder> Orders { get; set; }
    }
}
