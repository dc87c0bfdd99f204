/*
 * Holds the clinical context a report needs for one patient program: the interpreting and
 * referring physicians, history and reason text, a suspected white coat hypertension flag,
 * medication lists and readings taken before the study. The constructor gives both physicians and
 * most lists a non-null starting value. Clone builds a separate copy. Strings are shared, which is
 * harmless because they are immutable. The physicians, each list and each pre-study reading are
 * rebuilt, so adding to, removing from or editing the copy's lists, physicians or readings leaves
 * the source unchanged.
 */
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.DataComponents
{
	public class LandenexPhysicianDetail
	{
		#region Public Properties
		public  bool IsSuspectedWhiteCoatHypertension { get; set; }
		public  string History { get; set; }
		public string Reason { get; set; }
		public  string PhysicianInterpretation { get; set; }
		public LANDENEXPhysician InterPretingPhysician  { get; set; }
		public  LANDENEXPhysician ReferringPhysician { get; set; }
		public  long PatientId { get; set; }
		public long  PatientProgrmId { get; set; }
		public string PatientCurrentMedication { get; set; }

		/// <summary>
		/// Unlike the other lists, the constructor leaves this one null, and Clone turns a null
		/// here into an empty collection.
		/// </summary>
		public  Collection<string> CurrentMedication { get; set; }
		public  Collection<string> Reasons { get; set; }
		public  Collection<string> Medication { get; set; }
		public  Collection<string> Dosage { get; set; }
		public  Collection<string> Frequency { get; set; }
	    public Collection<LANDENEXPreStudyBPReading> LandenexPreStudyBpReadingCollection { get; set; }
		#endregion Public Property
		#region Contructor
		public  LandenexPhysicianDetail()
		{
			// Both physicians start as empty objects, which Clone relies on because it reads their
			// properties without a null check; if a caller sets either one to null, Clone throws
			// NullReferenceException.
			InterPretingPhysician = new LANDENEXPhysician();
			ReferringPhysician = new LANDENEXPhysician();
			Frequency = new Collection<string>();
			Dosage = new Collection<string>();
			Reasons = new Collection<string>();
			Medication = new Collection<string>();
		    LandenexPreStudyBpReadingCollection = new Collection<LANDENEXPreStudyBPReading>();
		}
	    #endregion Constructor

		/// <summary>
		/// Returns a new instance whose collections are always non-null: each is empty when the
		/// matching source list is null or empty.
		/// </summary>
		public LandenexPhysicianDetail Clone()
		{
			var landenexPhysicianDetail = new LandenexPhysicianDetail();
			bool isSuspectedWhiteCoatHypertension = IsSuspectedWhiteCoatHypertension;
			landenexPhysicianDetail.IsSuspectedWhiteCoatHypertension = isSuspectedWhiteCoatHypertension;
			string History = this.History;
			landenexPhysicianDetail.History = History;
			string Reason = this.Reason;
			landenexPhysicianDetail.Reason = Reason;
			string physicianInterpretation = PhysicianInterpretation;
			landenexPhysicianDetail.PhysicianInterpretation = physicianInterpretation;
			// Only FirstName, ID, LastName and MiddleName are carried over; any other LANDENEXPhysician
			// property keeps whatever a new LANDENEXPhysician starts with.
			var physican = new LANDENEXPhysician
			{
				FirstName = this.InterPretingPhysician.FirstName,
				ID = this.InterPretingPhysician.ID,
				LastName = this.InterPretingPhysician.LastName,
				MiddleName = this.InterPretingPhysician.MiddleName

			};
			landenexPhysicianDetail.InterPretingPhysician = physican;
			physican = new LANDENEXPhysician
			{
				FirstName = this.ReferringPhysician.FirstName,
				ID = this.ReferringPhysician.ID,
				LastName = this.ReferringPhysician.LastName,
				MiddleName = this.ReferringPhysician.MiddleName

			};
			landenexPhysicianDetail.ReferringPhysician = physican;
			long patientId = PatientId;
			landenexPhysicianDetail.PatientId = patientId;
			long patienctProgrmId = PatientProgrmId;
			landenexPhysicianDetail.PatientProgrmId = patienctProgrmId;
			string patientCurrentMedication = PatientCurrentMedication;
			landenexPhysicianDetail.PatientCurrentMedication = patientCurrentMedication;
			var arrCurrentMedication = new Collection<string>();
			// The Count check only skips an empty loop, so a null source and an empty source both
			// end as an empty list on the copy.
			if((CurrentMedication !=null)  && (CurrentMedication.Count > 0))
			{
				foreach (string arrstring in CurrentMedication)
				{
					arrCurrentMedication.Add(arrstring);
				}
			}
			landenexPhysicianDetail.CurrentMedication = arrCurrentMedication;
			var arrReasons = new Collection<string>();
			if((Reasons != null) && (Reasons.Count > 0))
			{
				foreach (string arrstring in Reasons)
				{
					arrReasons.Add(arrstring);
				}
			}
			landenexPhysicianDetail.Reasons = arrReasons;
			var arrMedication = new Collection<string>();
			if ((Medication != null) && (Medication.Count > 0))
			{
				foreach (string arrstring in Medication)
				{
					arrMedication.Add(arrstring);
				}
			}
			landenexPhysicianDetail.Medication = arrMedication;
			var arrDosage = new Collection<string>();
			if ((Dosage != null) && (Dosage.Count > 0))
			{
				foreach (string arrstring in Dosage)
				{
					arrDosage.Add(arrstring);
				}
			}
			landenexPhysicianDetail.Dosage = arrDosage;
			var arrFrequency = new Collection<string>();
			if ((Frequency != null) && (Frequency.Count > 0))
			{
				foreach (string arrstring in Frequency)
				{
					arrFrequency.Add(arrstring);
				}
			}
			landenexPhysicianDetail.Frequency = arrFrequency;
			var arrprestudyBps = new Collection<LANDENEXPreStudyBPReading>();
			if((LandenexPreStudyBpReadingCollection !=null) && (LandenexPreStudyBpReadingCollection.Count > 0))
			{
				foreach (LANDENEXPreStudyBPReading landenexPreStudyBpReading in LandenexPreStudyBpReadingCollection)
				{
					// Each reading is rebuilt from its six listed properties, so the clone's list
					// holds new objects rather than references to the source's readings.
					var preStudyBps = new LANDENEXPreStudyBPReading
					{
						BPReadingAt = landenexPreStudyBpReading.BPReadingAt,
						BPReadingDate = landenexPreStudyBpReading.BPReadingDate,
						Diastolic = landenexPreStudyBpReading.Diastolic,
						No = landenexPreStudyBpReading.No,
						PatientProgramID = landenexPreStudyBpReading.PatientProgramID,
						Systolic = landenexPreStudyBpReading.Systolic
					};
					arrprestudyBps.Add(preStudyBps);
				}
			}
			landenexPhysicianDetail.LandenexPreStudyBpReadingCollection = arrprestudyBps;
			return landenexPhysicianDetail;
		}

		
	}


}
