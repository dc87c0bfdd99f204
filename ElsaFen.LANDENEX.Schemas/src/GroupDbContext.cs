/*
 * Reads and edits patient group assignments through an entity context opened per call. Groups are
 * rows with a Deleted flag of "Y" or "N", and each patient holds its group as a GroupName string,
 * so membership is matched by name rather than by key. Moving patients first registers the group
 * name if no live group has it, then sets GroupName on each patient; UpdateGroup adds,
 * soft-deletes or renames groups, or moves patients between them. The read methods build
 * LandenexGroupDetail rows from patient programs, patients and reading dates. Every public method
 * except GetAllPatientsSummary wraps failures in LANDENEXDbContextException.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Schemas.Services;

#endregion

namespace ElsaFen.LANDENEX.Schemas
{
	/// <summary>
	/// Class for Handling database related group operations
	/// </summary>
	public class GroupDbContext : IGroupDbContext
	{
		#region Constants
		/// <summary>
		/// Soft-delete flag values for the Deleted columns; every query here keeps only rows equal
		/// to No, so a row set to Yes is treated as gone.
		/// </summary>
		private static readonly string No = "N";
		private static readonly string Yes = "Y";
		#endregion

		#region Members
		/// <summary>
		/// Resolved once in the constructor; each method opens and disposes its own context with
		/// it, so no context or tracked entity is shared between calls.
		/// </summary>
		private readonly string _connectionString;
		#endregion

		#region Constructor(s)

		/// <summary>
		/// Default Constructor
		/// </summary>
		public GroupDbContext()
		{
			this._connectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
		}

		#endregion

		#region Methods

		/// <summary>
		/// Moves the patients to group.
		/// </summary>
		/// <param name="groupName">Name of the group.</param>
		/// <param name="patientIdCollection">The patients id collection.</param>
		/// <param name="userId">The user id.</param>
		/// <returns></returns>
		public bool MovePatientsToGroup(string groupName, Collection<long> patientIdCollection, string userId)
		{
			try
			{
				// A null or empty group name, or a null or empty id collection, returns false
				// without opening a context.
				if (!String.IsNullOrEmpty(groupName) && patientIdCollection != null && patientIdCollection.Count > 0)
				{
					using (var groupEntities = new LANDENEXEntities(this._connectionString))
					{
						foreach (var patient in patientIdCollection)
						{
							// The query is deferred and only runs when MovePatientToGroup
							// enumerates it, which is after SaveGroupName for this patient.
							IQueryable<PatientProgram> landenexPatientProgram = groupEntities.PatientPrograms.Where(c => c.PatientID == patient && c.Deleted == No);

							// Called once per patient, but only the first call can insert; it
							// saves at once, so later calls find the live group and do nothing.
							SaveGroupName(groupEntities, groupName, userId);

							MovePatientToGroup(groupName, groupEntities, patient, landenexPatientProgram);
						}

						// True when this final save reports at least one affected row; a group
						// insert was already saved inside SaveGroupName and is not counted here.
						return groupEntities.SaveChanges() > 0;
					}
				}

				return false;
			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}

		/// <summary>
		/// A patient with no live program is looked up directly, and First throws for an unknown
		/// id, which the caller wraps. A patient with live programs is reached through each
		/// program's Patient, so several programs just set the same name again.
		/// </summary>
		private static void MovePatientToGroup(string groupName, LANDENEXEntities groupEntities, long patientId, IQueryable<PatientProgram> landenexPatientProgram)
		{
			if (!landenexPatientProgram.Any())
			{
				var patientById = groupEntities.Patients.First(p => p.PatientID == patientId);
				
				patientById.GroupName = groupName;
			}
			else
			{
				foreach (var landenexProgram in landenexPatientProgram)
				{
					landenexProgram.Patient.GroupName = groupName;
				}
			}
		}

		#region Group and Patient Method

		/// <summary>
		/// Gets the details of LANDENEX group.
		/// </summary>
		/// <param name="isRetrieve"></param>
		/// <returns>List of LANDENEXGroupDetail</returns>
		public Collection<LandenexGroupDetail> GetLandenexGroupDetails(bool isRetrieve = false)
		{
			try
			{

				// One row per live program that has at least one brachial BP reading, so a patient
				// with two such programs yields two rows.
				Collection<LandenexGroupDetail> landenexGroupDetails = new Collection<LandenexGroupDetail>();
				using (LANDENEXEntities groupEntities = new LANDENEXEntities(this._connectionString))
				{
					// Fetching data from database.
					IQueryable<PatientProgram> groups = groupEntities.PatientPrograms.Where(c => c.Deleted == No 
						&& c.PatientProgramBrachialBPdatas.Any());

					if (groups.Any())
					{
						foreach (var awpgroup in groups)
						{
							// Going inside the result
							PatientProgramBrachialBPdata firstPatientProgramBrachialBPdata = awpgroup.PatientProgramBrachialBPdatas.OrderBy(p => p.RecordID).FirstOrDefault();
							// Readings are ordered by RecordID: with RecordIDs 5, 7 and 9,
							// TestDate and StartDate come from 5 and EndDate from 9.
							PatientProgramBrachialBPdata lastPatientProgramBrachialBPdata = awpgroup.PatientProgramBrachialBPdatas.OrderBy(p => p.RecordID).LastOrDefault();

							if (firstPatientProgramBrachialBPdata != null && lastPatientProgramBrachialBPdata != null)
							{
								// Creating group detail
								landenexGroupDetails.Add(new LandenexGroupDetail
								{
									GroupName = awpgroup.Patient != null ? awpgroup.Patient.GroupName : string.Empty,
									PatientId = awpgroup.PatientID,
									ExternalPatientId = (awpgroup.Patient != null)
														? awpgroup.Patient.ExternalPatientID
														: awpgroup.PatientID.ToString(),
									PatientFirstName = (awpgroup.Patient != null)
														? awpgroup.Patient.FirstName
														: string.Empty,
									PatientMiddleName = (awpgroup.Patient != null)
														? awpgroup.Patient.MiddleName
														: string.Empty,
									PatientLastName = (awpgroup.Patient != null)
														? awpgroup.Patient.LastName
														: string.Empty,
									StudyName = awpgroup.StudyName,
									NoStudy = 0,
									PatientProgramId = awpgroup.PatientProgramID,
									TestDate = firstPatientProgramBrachialBPdata.ReadingDate,
									StartDate = firstPatientProgramBrachialBPdata.ReadingDate,
									EndDate = lastPatientProgramBrachialBPdata.ReadingDate
								});

							}
						}
					}

					// Adds each live patient that has no row yet, marked with NoStudy -1,
					// PatientProgramId 0 and empty dates, as opposed to NoStudy 0 for program
					// rows; the match is a linear search of the rows built so far.
					if (isRetrieve)
					{
						// Fetching data from database.
						IQueryable<Patient> patients = groupEntities.Patients.Where(c => c.Deleted == No);

						if (patients != null)
						{
							foreach (var landenexPatient in patients)
							{
								if (landenexGroupDetails.FirstOrDefault(c => c.PatientId == landenexPatient.PatientID) ==
									null)
								{
									// Creating group detail
									landenexGroupDetails.Add(new LandenexGroupDetail
									{
										GroupName = landenexPatient.GroupName,
										PatientId = landenexPatient.PatientID,
										ExternalPatientId = landenexPatient.ExternalPatientID,
										PatientFirstName = (landenexPatient != null) ? landenexPatient.FirstName : string.Empty,
										PatientMiddleName =
											(landenexPatient != null) ? landenexPatient.MiddleName : string.Empty,
										PatientLastName = (landenexPatient != null) ? landenexPatient.LastName : string.Empty,
										StudyName = string.Empty,
										NoStudy = -1,
										PatientProgramId = 0,
										TestDate = string.Empty,
										StartDate = string.Empty,
										EndDate = string.Empty
									});
								}
							}
						}
					}
				}

				return landenexGroupDetails;

			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}

		/// <summary>
		/// For fetching Details of group
		/// </summary>
		/// <returns>list of group names</returns>
		public Collection<string> GetLandenexGroupName()
		{
			try
			{
				// Holds the names of live groups in the order the query returns them; empty when
				// there are none.
				var thegroupCollection = new Collection<string>();

				using (LANDENEXEntities groupEntities = new LANDENEXEntities(this._connectionString))
				{
					// Fetching data from database.
					List<Group> group = groupEntities.Groups.Where(c => c.Deleted == No).ToList();

					if (group != null && group.Count > 0)
					{
						group.ToList().ForEach(c => thegroupCollection.Add(c.GroupName));
					}
				}

				return thegroupCollection;
			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}

		/// <summary>
		/// Gets the patient with study details.
		/// </summary>
		/// <returns>
		/// Collection of LANDENEX Group Detail.
		/// </returns>
		public Collection<LandenexGroupDetail> GetPatients()
		{
			try
			{
				var thepatientCollection = new Collection<LandenexGroupDetail>();

				using (LANDENEXEntities groupEntities = new LANDENEXEntities(this._connectionString))
				{
					// Produces one entry per PatientID among live programs; StudyName and patient
					// details come from whichever program the grouping yields first, since no
					// order is applied.
					if (groupEntities.PatientPrograms.Where(c => c.Deleted == No).Any())
					{
						foreach (var patientProgram in groupEntities.PatientPrograms.Where(c => c.Deleted == No)
							.GroupBy(p => p.PatientID))
						{
							// If the first program has no Patient, only PatientId and StudyName
							// are filled and the other fields keep their defaults.
							LandenexGroupDetail patientgroup = new LandenexGroupDetail { PatientId = patientProgram.Key };

							PatientProgram programdetail = patientProgram.FirstOrDefault();
							if (programdetail != null)
							{
								patientgroup.StudyName = programdetail.StudyName;

								if (programdetail.Patient != null)
								{
									patientgroup.ExternalPatientId = programdetail.Patient.ExternalPatientID;
									patientgroup.PatientFirstName = programdetail.Patient.FirstName;
									patientgroup.PatientLastName = programdetail.Patient.LastName;
									patientgroup.PatientMiddleName = programdetail.Patient.MiddleName;
									patientgroup.GroupName = programdetail.Patient.GroupName;
								}
							}

							thepatientCollection.Add(patientgroup);
						}
					}
				}

				return thepatientCollection;
			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}

		/// <summary>
		/// Record or save group name into group table
		/// Check if group already exist in database
		/// If not then insert new record of group
		/// </summary>
		/// <param name="groupEntities">Collection of patient and their study</param>
		/// <param name="p">Name of the group</param>
		/// <param name="UserId"></param>
		private void SaveGroupName(LANDENEXEntities groupEntities, string p, string UserId)
		{
			try
			{
				// An empty name inserts nothing; an existing live group with the same name also
				// prevents an insert.
				if (!String.IsNullOrEmpty(p))
				{
					// Fetching data from database
					IQueryable<Group> result = groupEntities.Groups.Where(c => c.GroupName == p && c.Deleted == No);

					if (result == null || result.Count() == 0)
					{
						var grp = new Group
						{
							GroupName = p,
							CreatedBy = UserId,
							CreatedOn = DateTime.UtcNow,
							Deleted = No
						};

						groupEntities.AddToGroups(grp);
						// Saving here commits the group at once, along with anything else already
						// pending in the shared context.
						groupEntities.SaveChanges();
					}
				}
			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}

		/// <summary>
		/// For group operation on database
		/// </summary>
		/// <param name="groupOperation"></param>
		/// <param name="oldGroupName"></param>
		/// <param name="newGroupName"></param>
		/// <param name="userId"></param>
		/// <returns>Status</returns>
		public bool UpdateGroup(GroupOperations groupOperation, string oldGroupName, string newGroupName, string userId)
		{
			try
			{

				// The method returns true whenever no exception occurs, including when an
				// operation changed nothing or the value matched no case.
				Group group = null;

				using (var groupEntities = new LANDENEXEntities(this._connectionString))
				{
					switch (groupOperation)
					{
						// Nothing is added when the name is empty or a live group already has it;
						// CreatedBy replaces the value set in InsertGroup.
						case GroupOperations.AddGroup:

							// Decide whether we need to Insert a new Group
							group = InsertGroup(groupEntities, newGroupName);

							if (group != null)
							{
								group.CreatedBy = userId;

								groupEntities.AddToGroups(group);

								// Save the group entities for so that new record can be updated.
								groupEntities.SaveChanges();

							}
							break;

						// Soft-deletes the old group and moves its live patients to newGroupName
						// without creating a group row for that name. If no live group named
						// oldGroupName exists, its patients are left untouched.
						case GroupOperations.RemoveGroup:
							Group newDeletedGroup = groupEntities.Groups.FirstOrDefault(c => c.GroupName.Equals(oldGroupName) && c.Deleted == No);

							if (newDeletedGroup != null)
							{
								// Fetching data from database.
								IQueryable<Patient> patients =
									groupEntities.Patients.Where(c => c.GroupName.Equals(oldGroupName) && c.Deleted == No);

								if (patients != null && patients.Count() > 0)
								{
									patients.ToList().ForEach(p => p.GroupName = newGroupName);
								}

								newDeletedGroup.Deleted = Yes;
								groupEntities.SaveChanges();
							}
							break;

						// A blank or whitespace new name does nothing. Otherwise the new group
						// insert, the patient reassignment and the old group's soft delete are all
						// committed by the single save below.
						case GroupOperations.RenameGroup:

							if (!String.IsNullOrWhiteSpace(newGroupName))
							{
								// Decide whether we need to Insert a new Group
								group = InsertGroup(groupEntities, newGroupName);

								if (group != null)
								{
									group.CreatedBy = userId;
									groupEntities.AddToGroups(group);
								}

								// The old group is looked up after the new one is added; if it is
								// not found, patients keep oldGroupName while the new group is
								// still saved.
								Group oldGroup = groupEntities.Groups.FirstOrDefault(c => c.GroupName.Equals(oldGroupName) && c.Deleted == No);

								if (oldGroup != null)
								{
									// Fetching data from database.
									IQueryable<Patient> patients =
										groupEntities.Patients.Where(c => c.GroupName.Equals(oldGroupName) && c.Deleted == No);

									if (patients != null && patients.Count() > 0)
									{
										patients.ToList().ForEach(p => p.GroupName = newGroupName);
									}

									oldGroup.Deleted = Yes;
								}

								groupEntities.SaveChanges();
							}

							break;

						// Only reassigns live patients; no group row is added or soft-deleted, and
						// the save runs even when no patient matched.
						case GroupOperations.ChangeGroup:

							// Fetching data from database.
							IQueryable<Patient> groupPatients =
								groupEntities.Patients.Where(c => c.GroupName.Equals(oldGroupName) && c.Deleted == No);

							if (groupPatients != null && groupPatients.Count() > 0)
							{
								groupPatients.ToList().ForEach(p => p.GroupName = newGroupName);
							}

							groupEntities.SaveChanges();

							break;
					}

					return true;
				}

			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}

		/// <summary>
		/// Inserts new group to group table
		/// </summary>
		/// <param name="groupEntities">Collection of landenex entities</param>
		/// <param name="newGroupName">New group name to be added</param>
		/// <returns>Returns group object if group need to be added else null</returns>
		private Group InsertGroup(LANDENEXEntities groupEntities, string newGroupName)
		{
			// Returns a new Group that is not yet attached; callers must add it to the context and
			// save. Returns null when IsNewGroup says no.
			Group group = null;

			if (IsNewGroup(groupEntities, newGroupName))
			{
				group = new Group
				{
					GroupName = newGroupName,
					CreatedBy = "1",
					CreatedOn = DateTime.UtcNow,
					Deleted = No
				};
			}

			return group;
		}

		/// <summary>
		/// Check if group is new
		/// </summary>
		/// <param name="groupEntities">Collection of landenex entities</param>
		/// <param name="groupName">Name of the group</param>
		/// <returns>Indicator that group is new or not</returns>
		private bool IsNewGroup(LANDENEXEntities groupEntities, string groupName)
		{
			try
			{
				// A null or empty name is never new. Otherwise the name is new when no live group
				// matches it, or when the match's name is whitespace, as with a name of three
				// spaces.
				bool isNewGroup = false;
				if (!string.IsNullOrEmpty(groupName))
				{
					Group group = groupEntities.Groups.FirstOrDefault(c => c.GroupName.Equals(groupName) && c.Deleted == No);
					if (group == null || string.IsNullOrWhiteSpace(group.GroupName))
					{
						isNewGroup = true;
					}
				}

				return isNewGroup;
			}
			catch (Exception e)
			{
				throw new LANDENEXDbContextException(e);
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Gets summary of all patients
		/// </summary>
		/// <returns></returns>
		public IEnumerable<LandenexGroupDetail> GetAllPatientsSummary()
		{
			// Has no try/catch, so failures reach the caller unwrapped. Patients come from the
			// entity context, while reading dates come from StudiesDatesService over a separate
			// SqlConnection built from another connection string.
			using (var context = new LANDENEXEntities(this._connectionString))
			{
				using (var sqlConnection = new SqlConnection(ConnectionStringHelper.ConnectionString("LANDENEX")))
				{
					var studiesDatesService = new StudiesDatesService(sqlConnection);

					IEnumerable<PatientWithPatientProgramId> patients = GetPatientsWithPatientProgramId(context);

					// All program ids are collected first so the service is asked once for start
					// dates and once for end dates instead of once per patient.
					long[] patientProgramIds =
						patients.Where(p => p.PatientProgramId.HasValue)
							.Select(p => p.PatientProgramId.Value)
							.ToArray();

					StudiesDatesService.StudiesDate[] studiesStartDates =
						studiesDatesService.GetStudiesStartDate(patientProgramIds)
										   .ToArray();

					StudiesDatesService.StudiesDate[] studiesEndDates =
						studiesDatesService.GetStudiesEndDate(patientProgramIds)
										   .ToArray();

					var reports = new List<LandenexGroupDetail>();

					foreach (var patientWithPatientProgramId in patients)
					{
						if (patientWithPatientProgramId.PatientProgramId.HasValue)
						{
							// First throws if the service returned no date for this program id. A
							// patient with several live programs yields one row per program.
							StudiesDatesService.StudiesDate studyStartDate =
								studiesStartDates.First(s => s.PatientProgramId == patientWithPatientProgramId.PatientProgramId);
							StudiesDatesService.StudiesDate studyEndDate =
								studiesEndDates.First(s => s.PatientProgramId == patientWithPatientProgramId.PatientProgramId);

							LandenexGroupDetail landenexGroupDetail = CreateLandenexGroupDetail(patientWithPatientProgramId.Patient,
																				 patientWithPatientProgramId.PatientProgramId
																				 						.Value,
																			 	 studyStartDate.ReadingDate,
																			 	 studyEndDate.ReadingDate);

							reports.Add(landenexGroupDetail);
						}
						else
						{
							// A patient with no live program gets a row with PatientProgramId 0
							// and empty start and end dates.
							var landenexGroupDetail = CreateEmptyLandenexGroupDetail(patientWithPatientProgramId.Patient);
							reports.Add(landenexGroupDetail);
						}
					}

					return reports;
				}
			}

			// Local functions share the row-building code between program rows and rows without a
			// program.
			LandenexGroupDetail CreateEmptyLandenexGroupDetail(Patient patient)
			{
				return CreateLandenexGroupDetail(patient, 0, String.Empty, String.Empty);
			}

			LandenexGroupDetail CreateLandenexGroupDetail(Patient patient,
												long patientProgramId,
												string startDate,
												string endDate)
			{
				// Unlike GetLandenexGroupDetails, this fills PatientBirthdate but leaves
				// StudyName, TestDate and NoStudy at their defaults.
				return new LandenexGroupDetail
				{
					ExternalPatientId = patient.ExternalPatientID,
					GroupName = patient.GroupName,
					PatientFirstName = patient.FirstName,
					PatientMiddleName = patient.MiddleName,
					PatientLastName = patient.LastName,
					PatientBirthdate = patient.Birthdate,
					PatientId = patient.PatientID,
					PatientProgramId = patientProgramId,
					StartDate = startDate,
					EndDate = endDate
				};
			}
		}

		/// <summary>
		/// Left outer join through DefaultIfEmpty: each live patient appears once per live program,
		/// or once with a null id when it has none. For a patient with programs 11 and 12, the
		/// result has two entries, and for a patient with no program it has one entry with null.
		/// </summary>
		private static IEnumerable<PatientWithPatientProgramId> GetPatientsWithPatientProgramId(LANDENEXEntities context)
		{
			IEnumerable<PatientWithPatientProgramId> patientsWithPatientProgramId =
				from patient in context.Patients
				from patientProgram in context.PatientPrograms.Where(patientProgram => patientProgram.Deleted == No && (patientProgram.PatientID == patient.PatientID)).DefaultIfEmpty()
				where patient.Deleted == No
				select new PatientWithPatientProgramId
				{
					// The nullable cast lets the missing side of the join come out as null instead
					// of failing.
					Patient = patient,
					PatientProgramId = (Nullable<long>) patientProgram.PatientProgramID
				};

			// ToArray runs the query while the context is still open and lets the caller enumerate
			// the result twice without querying again.
			return patientsWithPatientProgramId.ToArray();
		}

		/// <summary>
		/// Pairs a patient with one of its live program ids, or with null when it has none.
		/// </summary>
		private class PatientWithPatientProgramId
		{
			public Patient Patient { get; set; }
			public long? PatientProgramId { get; set; }
		}
	}
}
