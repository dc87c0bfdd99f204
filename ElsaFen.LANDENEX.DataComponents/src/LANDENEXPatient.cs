using ElsaFen.LANDENEX.Helper;
using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    [Serializable]
    public class LANDENEXPatient
    {
        #region Member Variables

        /// <summary>
        /// ID of  Patient Program data as assigned by the database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        [NonSerialized]
        private long patientProgramId;

        /// <summary>
        /// ID of  Landenex Patient  data as assigned by the database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        [NonSerialized]
        private long landenexPatientId;

        #endregion

        #region Properties
        [EncryptedString]
        public string PatientFirstName { get; set; }
        
        [EncryptedString]
        public string ExternalPatientId { get; set; }

        [EncryptedString]
        public string StudyReference { get; set; }

        [EncryptedString]
        public string PatientLastName { get; set; }
       
        [EncryptedString]
        public string PatientMiddleName { get; set; }

        public string Age { get; set; }

        /// <summary>
        /// This property will store site number 
        /// </summary>
        public string SiteNumber { get; set; }

        /// <summary>
        /// This property will store study number 
        /// </summary>
        public string StudyNumber { get; set; }

        
        [EncryptedString]
        public string InsuranceId { get; set; }
      
        [EncryptedString]
        public string Gender { get; set; }

       
        public string Address { get; set; }

        public string Note1 { get; set; }

        public string Note2 { get; set; }

       
        [EncryptedString]
        public string Race { get; set; }


        [EncryptedString]
        public string Height { get; set; }

        [EncryptedString]
        public string Weight { get; set; }

        public string Phone { get; set; }

 
        [EncryptedDate]
        public string BirthDate { get; set; }


        [EncryptedString]
        public string AddressLine1 { get; set; }

        [EncryptedString]
        public string AddressLine2 { get; set; }

        [EncryptedString]
        public string AddressLine3 { get; set; }

        [EncryptedString]
        public string City { get; set; }

        [EncryptedString]
        public string State { get; set; }

        [EncryptedString]
        public string PostalCode { get; set; }

        [EncryptedString]
        public string Country { get; set; }

        [EncryptedString]
        public string Phone1 { get; set; }

        [EncryptedString]
        public string Phone2 { get; set; }

	[EncryptedString]
        public string InsurancStatus { get; set; }

        public LANDENEXPhysician InterpretingPhysician { get; set; }

        public LANDENEXPhysician ReferringPhysician { get; set; }

        [EncryptedString]
        public string GroupName { get; set; }

        [EncryptedString]
        public string ReasonForTest { get; set; }

        /// <summary>
        /// To hold the patient creation date
        /// </summary>
        public DateTime PatientCreationDate { get; set; }

        /// <summary>
        /// To hold the patient created by
        /// </summary>
        public string PatientCreatedBy { get; set; }

        /// <summary>
        /// To hold the last patient modified by
        /// </summary>
        public string PatientModifiedBy { get; set; }

        [EncryptedString]
        public string Bed { get; set; }
        
        [EncryptedString]
        public string AssuranceId { get; set; }
        
        [EncryptedString]
        public string Physician { get; set; }

        /// <summary>
        /// Awake period systolic low threshold
        /// </summary>
        public Nullable<int> AwakeSystolicLowThreshold { get; set; }

        /// <summary>
        /// Awake period diastolic low threshold
        /// </summary>
        public Nullable<int> AwakeDiastolicLowThreshold { get; set; }

        /// <summary>
        /// Asleep period systolic low threshold
        /// </summary>
        public Nullable<int> AsleepSystolicLowThreshold { get; set; }

        /// <summary>
        /// Asleep period diastolic low threshold
        /// </summary>
        public Nullable<int> AsleepDiastolicLowThreshold { get; set; }
         

        /// <summary>
        /// ID of  Patient Program data as assigned by the database
        /// </summary>
        /// <remarks>the user does not need to assign this member any value before saving the data in the db. it is for retrieve operation mainly</remarks>
        public long PatientProgramId
        {
            get { return patientProgramId; }
            set { patientProgramId = value; }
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
        #endregion 

        public LANDENEXPatient Clone()
        {
            return new LANDENEXPatient
            {
                PatientFirstName = this.PatientFirstName,
                Address = this.Address,
                AddressLine1 = this.AddressLine1,
                AddressLine2 = this.AddressLine2,
                AddressLine3 = this.AddressLine3,
                Age = this.Age,
                AsleepDiastolicLowThreshold = this.AsleepDiastolicLowThreshold,
                AsleepSystolicLowThreshold = this.AsleepSystolicLowThreshold,
                AssuranceId = this.AssuranceId,
                AwakeDiastolicLowThreshold = this.AwakeDiastolicLowThreshold,
                AwakeSystolicLowThreshold = this.AwakeSystolicLowThreshold,
                LandenexPatientID = this.LandenexPatientID,
                Bed = this.Bed,
                BirthDate = this.BirthDate,
                City = this.City,                
                Country = this.Country,
                ExternalPatientId = this.ExternalPatientId,
                Gender = this.Gender,
                GroupName = this.GroupName,
                Height = this.Height,
                InsuranceId = this.InsuranceId,
                InsurancStatus = this.InsurancStatus,
                InterpretingPhysician = this.InterpretingPhysician,
                ReferringPhysician = this.ReferringPhysician,
                Note1 = this.Note1,
                Note2 = this.Note2,
                PatientCreatedBy = this.PatientCreatedBy,
                PatientCreationDate = this.PatientCreationDate,
                PatientLastName = this.PatientLastName,
                PatientMiddleName = this.PatientMiddleName,
                PatientModifiedBy = this.PatientModifiedBy,   
                PatientProgramId = this.patientProgramId,
                Phone = this.Phone,
                Phone1 = this.Phone1,
                Phone2 = this.Phone2,
                Physician = this.Physician,
                PostalCode = this.PostalCode,
                Race = this.Race,
                ReasonForTest = this.ReasonForTest,
                SiteNumber = this.SiteNumber,
                State = this.State,
                StudyNumber = this.StudyNumber,
                StudyReference = this.StudyReference,                
                Weight = this.Weight
            };
        }         
    }
}                        
