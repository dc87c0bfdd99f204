using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Represents Patient data, BP Data and study dates
    /// </summary>
    [Serializable]
    public class LANDENEXPatientProgram
    {
        #region Member Variables

        /// <summary>
        /// ID of  Landenex Patient  data as assigned by the database of the design database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        [NonSerialized]
        private long landenexPatientId;

        /// <summary>
        ///  ID of  Patient Program data as assigned by the database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        [NonSerialized]
        private long patientProgramId;

        [NonSerialized]
        private string interpretiveSummary;
        
        /// <summary>
        /// This will hold the dosage response sequence of patient (assigned before printing)
        /// </summary>        
        [NonSerialized]
        private Collection<DosageResponseSequence> dosageResponseSequenceCollection;

        #endregion

        #region Constructor

        public LANDENEXPatientProgram()
        {
            this.BrachialBPData = new List<AWPBPData>();
            this.CentralBPData = new List<LANDENEXCentralBPData>();
            this.ReferringPhysician = new LANDENEXPhysician();
            this.InterpretingPhysician = new LANDENEXPhysician();
            this.TimeSlices = new List<LANDENEXTimeSlice>();
            this.dosageResponseSequenceCollection = new Collection<DosageResponseSequence>();
            this.LandenexPreStudyBpReadings = new Collection<LANDENEXPreStudyBPReading>();
            this.AdditionalTimePeriods = new List<SpecialTimePeriod>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Patient First Name
        /// </summary>
        [EncryptedString]
        public string PatientFirstName { get; set; }

        /// <summary>
        /// Patient Last Name
        /// </summary>
        [EncryptedString]
        public string PatientLastName { get; set; }

        /// <summary>
        /// Patient Middle Name
        /// </summary>
        [EncryptedString]
        public string PatientMiddleName { get; set; }

        /// <summary>
        /// Patient Birth Date
        /// </summary>
        [EncryptedDate]
        public string BirthDate { get; set; }

        /// <summary>
        /// Date on which study was taken
        /// </summary>
        public string TestDate { get; set; }

        /// <summary>
        /// Date on which study will start
        /// </summary>
        public string StudyStartDateDate { get; set; }

        /// <summary>
        /// Patient Reference
        /// </summary>
        [EncryptedString]
        public string StudyReference { get; set; }

        /// <summary>
        /// External Patient ID
        /// </summary>
        [EncryptedString]
        public string ExternalPatientID { get; set; }

        /// <summary>
        /// Brachial BP Data Collection
        /// </summary>
        [EncryptedList]
        public IList<AWPBPData> BrachialBPData { get; set; }

        /// <summary>
        /// Central BP Data Collection
        /// </summary>
        [EncryptedList]
        public IList<LANDENEXCentralBPData> CentralBPData { get; set; }

        /// <summary>
        /// Central Waveform Data Collection
        /// </summary>
        [EncryptedList]
        public IList<LANDENEXCentralWaveformBPData> CentralWaveformData { get; set; }

        /// <summary>
        /// BP Data Event Codes
        /// </summary>
        public IList<LANDENEXEventCode> BPDataEventCodes { get; set; }

        /// <summary>
        /// List to hold LANDENEXTimeSlice. Each LANDENEXTimeSlice may corresponds to an event marked by patient (event code can be populated by matching time with building event codes).
        /// </summary>
        [EncryptedList]
        public IList<LANDENEXTimeSlice> TimeSlices { get; set; }

        /// <summary>
        /// Additional Time Periods
        /// </summary>
        public List<SpecialTimePeriod> AdditionalTimePeriods { get; set; }

        /// <summary>
        /// Group Name
        /// </summary>
        [EncryptedString]
        public string GroupName { get; set; }

        /// <summary>
        /// Patient History
        /// </summary>
        [EncryptedString]
        public string History { get; set; }

        /// <summary>
        /// Threshold Values Type
        /// </summary>
        [EncryptedString]
        public string ThresholdType { get; set; }

        /// <summary>
        /// Threshold Awake Time
        /// </summary>
        [EncryptedDate]
        public string ThresholdAwakeTime { get; set; }

        /// <summary>
        /// Threshold Sleep Time
        /// </summary>
        [EncryptedDate]
        public string ThresholdSleepTime { get; set; }

        /// <summary>
        /// Program Name
        /// </summary>
        [EncryptedString]
        public string StudyName { get; set; }

        /// <summary>
        /// Program Number
        /// </summary>
        [EncryptedString]
        public string StudyNumber { get; set; }

        /// <summary>
        /// Site Number
        /// </summary>
        [EncryptedString]
        public string SiteNumber { get; set; }

        /// <summary>
        /// AdditionA Note 1
        /// </summary>
        [EncryptedString]
        public string Note1 { get; set; }

        /// <summary>
        /// AdditionA Note 2
        /// </summary>
        [EncryptedString]
        public string Note2 { get; set; }

        /// <summary>
        /// QCReviewPeriodStart
        /// </summary>
        [EncryptedString]
        public string QCReviewPeriodStart { get; set; }

        /// <summary>
        /// QCReviewPeriodEnd
        /// </summary>
        [EncryptedString]
        public string QCReviewPeriodEnd { get; set; }

        /// <summary>
        /// QCReadingCapturePercent
        /// </summary>
        [EncryptedString]
        public string QCReadingCapturePercent { get; set; }

        /// <summary>
        /// QCReadingCapturePerHour
        /// </summary>
        [EncryptedString]
        public string QCReadingCapturePerHour { get; set; }

        /// <summary>
        /// HourContainingReadings
        /// </summary>
        [EncryptedString]
        public string QCHourContainingReadings { get; set; }

        /// <summary>
        /// AwakeTime
        /// </summary>
        [EncryptedDate]
        public string AwakeTime { get; set; }

        /// <summary>
        /// SleepTime
        /// </summary>
        [EncryptedDate]
        public string SleepTime { get; set; }

        /// <summary>
        /// Patient Insurance Id
        /// </summary>
        [EncryptedString]
        public string InsuranceID { get; set; }

        /// <summary>
        /// Patient Gender
        /// </summary>
        [EncryptedString]
        public string Gender { get; set; }

        /// <summary>
        /// Patient Address
        /// </summary>
        [EncryptedString]
        public string Address { get; set; }

        /// <summary>
        /// Patient Phone 1
        /// </summary>
        [EncryptedString]
        public string Phone1 { get; set; }

        /// <summary>
        /// Patient Phone 2
        /// </summary>
        [EncryptedString]
        public string Phone2 { get; set; }

        /// <summary>
        /// Patient Race
        /// </summary>
        [EncryptedString]
        public string Race { get; set; }

        /// <summary>
        /// Patient Height
        /// </summary>
        [EncryptedString]
        public string Height { get; set; }

        /// <summary>
        /// Patient Weight
        /// </summary>
        [EncryptedString]
        public string Weight { get; set; }

        /// <summary>
        /// Patient assurance id
        /// </summary>
        [EncryptedString]
        public string AssuranceId { get; set; }

        /// <summary>
        /// Bed No
        /// </summary>
        [EncryptedString]
        public string Bed { get; set; }

        /// <summary>
        /// Awake time systolic low threshold
        /// </summary>
        public Nullable<int> AwakeSystolicLowThreshold { get; set; }

        /// <summary>
        /// Awake time diastolic low threshold
        /// </summary>
        public Nullable<int> AwakeDiastolicLowThreshold { get; set; }

        /// <summary>
        /// Sleep time systolic low threshold
        /// </summary>
        public Nullable<int> AsleepSystolicLowThreshold { get; set; }

        /// <summary>
        /// Sleep time diastolic low threshold
        /// </summary>
        public Nullable<int> AsleepDiastolicLowThreshold { get; set; }

        /// <summary>
        /// Physician Name
        /// </summary>
        [EncryptedString]
        public string Physician { get; set; }

        /// <summary>
        /// Test Reason
        /// </summary>
        [EncryptedString]
        public string TestReason { get; set; }

        /// <summary>
        /// ID of  Patient Program raw data as assigned by the database
        /// </summary>
        public long PatientProgramRawDataID { get; set; }

        /// <summary>
        /// Physican Intepretations
        /// </summary>
        [EncryptedString]
        public string PhysicianIntepretations { get; set; }

        /// <summary>
        /// Current Medications
        /// </summary>
        [EncryptedString]
        public string CurrentMedication { get; set; }

        /// <summary>
        /// Reffering Physician - Object of LANDENEXPhysician
        /// </summary>
        [EncryptedObject]
        public LANDENEXPhysician ReferringPhysician { get; set; }

        /// <summary>
        /// Interpreting Physician - Object of LANDENEXPhysician
        /// </summary>
        [EncryptedObject]
        public LANDENEXPhysician InterpretingPhysician { get; set; }

        public BPThreshold BrachialThreshold { get; set; }

        public BPThreshold CentralThreshold { get; set; }

        /// <summary>
        /// MonitorConfigurationSettings
        /// </summary>
        [EncryptedObject]
        public LANDENEXMonitorConfigurationSettings MonitorConfigurationSettings { get; set; }

        /// <summary>
        /// PatientDoseResponseResults
        /// </summary>
        public Collection<LANDENEXDoseResponseSequence> DoseResponseSequences { get; set; }

        /// <summary>
        /// Patient Age
        /// </summary>
        public Int32 Age { get; set; }

        /// <summary>
        /// Will be matching the clinic number during the study
        /// </summary>
        [EncryptedList]
        public IList<LANDENEXPreStudyBPReading> LandenexPreStudyBpReadings { get; set; }

        /// <summary>
        /// Insurance Status
        /// </summary>
        [EncryptedString]
        public string InsuranceStatus { get; set;}

        /// <summary>
        /// Address 1
        /// </summary>
        [EncryptedString]
        public string Address1 { get; set; }

        /// <summary>
        /// Address 2
        /// </summary>
        [EncryptedString]
        public string Address2 { get; set; }

        /// <summary>
        /// Address 3
        /// </summary>
        [EncryptedString]
        public string Address3 { get; set; }

        /// <summary>
        /// City 
        /// </summary>
        [EncryptedString]
        public string City { get; set; }

        /// <summary>
        /// State
        /// </summary>
        [EncryptedString]
        public string State { get; set; }

        /// <summary>
        /// Postal Code
        /// </summary>
        [EncryptedString]
        public string PostalCode { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        [EncryptedString]
        public string Country { get; set; }

        [EncryptedString]
        public string SpoonedState { get; set; }

        #region Database column properties

        /// <summary>
        /// ID of  Patient Program data as assigned by the database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        public long PatientProgramID
        {
            get { return patientProgramId; }
            set { patientProgramId = value; }
        }

        /// <summary>
        /// This contains the interpretive summary recommendations.
        /// </summary>        
        public string InterpretiveSummary
        {
            get { return interpretiveSummary; }
            set { interpretiveSummary = value; }
        }

        /// <summary>
        /// ID of  Landenex Patient  data as assigned by the database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        public long LandenexPatientID
        {
            get { return landenexPatientId; }
            set { landenexPatientId = value; }
        }

        /// <summary>
        /// This will hold the dosage response sequence of patient (assigned before printing)
        /// </summary>
        public Collection<DosageResponseSequence> DosageResponseSequences
        {
            get { return dosageResponseSequenceCollection; }
            set
            {
                dosageResponseSequenceCollection = value;
            }
        }

        #endregion
        #endregion Properties

        /// <summary>
        /// To Create a duplicate copy of patient program Class
        /// </summary>
        public LANDENEXPatientProgram Clone()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(stream, this);
                stream.Position = 0;
                LANDENEXPatientProgram clone = (LANDENEXPatientProgram)serializer.Deserialize(stream);
                clone.landenexPatientId = this.landenexPatientId;
                clone.patientProgramId = this.patientProgramId;
                clone.interpretiveSummary = this.interpretiveSummary;
                clone.dosageResponseSequenceCollection = this.dosageResponseSequenceCollection == null
                    ? null
                    : new Collection<DosageResponseSequence>(new List<DosageResponseSequence>(this.dosageResponseSequenceCollection));
                return clone;
            }
        }
    }
}
