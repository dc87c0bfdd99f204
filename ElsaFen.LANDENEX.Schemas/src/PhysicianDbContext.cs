/*
 * Loads and saves the physician-facing details of one study: history, interpretation, current
 * medication, test reason, referring and interpreting physicians, and pre-study blood-pressure
 * readings. GetPhysicianDetails fills an LandenexPhysicianDetail from one context and appends the full
 * Medication, Reason, Frequency and Dosage lists so the caller can offer them as choices.
 * SavePhysician(LandenexPhysicianDetail) first adds any new entries to those lists, each list in its
 * own context and save, and then edits the study in a second context. Private helpers share that
 * second context, and the final SaveChanges commits their work. Helpers that create physician or
 * medication rows save at once, so their generated IDs can be linked before the final save.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Represents Physician.
    /// </summary>
    public class PhysicianDbContext : IPhysicianDbContext, IDisposable
    {
        /// <summary>
        /// The n.
        /// </summary>
        private static readonly string N = "N";

        /// <summary>
        /// The y.
        /// </summary>
        private static readonly string Y = "Y";

        /// <summary>
        /// The _connection string.
        /// </summary>
        private readonly string _connectionString;

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicianDbContext"/> class.
        /// </summary>
        public PhysicianDbContext()
        {
            // Resolved once; each method opens and disposes its own LANDENEXEntities with it, so
            // nothing is held between calls and Dispose has nothing to release.
            this._connectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
        }

        /// <summary>
        /// Gets the by id.
        /// </summary>
        /// <param name="physicianId">
        /// The physician id.
        /// </param>
        /// <returns>
        /// The <see cref="LANDENEXPhysician"/>.
        /// </returns>
        public LANDENEXPhysician GetById(long physicianId)
        {
            using (var entities = new LANDENEXEntities(this._connectionString))
            {
                // ToList pulls the matching row before Select, so PhysicianID.ToString runs in
                // memory rather than in the store query; an unknown ID returns null.
                return
                    entities.Physicians.Where(c => c.PhysicianID == physicianId)
                        .ToList()
                        .Select(
                            x =>
                            new LANDENEXPhysician
                                {
                                    FirstName = x.FirstName,
                                    LastName = x.LastName,
                                    MiddleName = x.MiddleName,
                                    ID = x.PhysicianID.ToString()
                                })
                        .FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the physician details.
        /// </summary>
        /// <param name="patientProgramId">
        /// The patient Program Id.
        /// </param>
        /// <returns>
        /// The <see cref="LandenexPhysicianDetail"/>.
        /// </returns>
        public LandenexPhysicianDetail GetPhysicianDetails(long patientProgramId)
        {
            try
            {
                // The detail object is returned empty, never null, when the ID is zero or less or
                // no non-deleted study matches.
                var theLandenexPhysicianDetail = new LandenexPhysicianDetail();
                if (patientProgramId > 0)
                {
                    using (var entities = new LANDENEXEntities(this._connectionString))
                    {
                        var patientProgram =
                            entities.PatientPrograms.FirstOrDefault(c => c.PatientProgramID == patientProgramId && c.Deleted == N);

                        if (patientProgram != null)
                        {
                            theLandenexPhysicianDetail.PatientId = patientProgram.PatientID;
                            theLandenexPhysicianDetail.PatientProgrmId = patientProgramId;
                            theLandenexPhysicianDetail.History = patientProgram.History;
                            theLandenexPhysicianDetail.Reason = patientProgram.TestReason;

                            // Physician1 is read as the referring physician and Physician as the
                            // interpreting one, the same pairing UpdatePhysician uses with
                            // ReferringPhysicianID and InterpretingPhysicianID.
                            if (patientProgram.Physician1 != null)
                            {
                                theLandenexPhysicianDetail.ReferringPhysician.FirstName = patientProgram.Physician1.FirstName;
                                theLandenexPhysicianDetail.ReferringPhysician.MiddleName = patientProgram.Physician1.MiddleName;
                                theLandenexPhysicianDetail.ReferringPhysician.LastName = patientProgram.Physician1.LastName;
                            }

                            if (patientProgram.Physician != null)
                            {
                                theLandenexPhysicianDetail.InterPretingPhysician.FirstName = patientProgram.Physician.FirstName;
                                theLandenexPhysicianDetail.InterPretingPhysician.MiddleName = patientProgram.Physician.MiddleName;
                                theLandenexPhysicianDetail.InterPretingPhysician.LastName = patientProgram.Physician.LastName;
                            }

                            theLandenexPhysicianDetail.PhysicianInterpretation = patientProgram.PhysicianIntepretations;
                            theLandenexPhysicianDetail.PatientCurrentMedication = patientProgram.CurrentMedication;

                            // Whole master tables are copied into the detail regardless of this
                            // study, and SavePhysician later passes the returned lists to
                            // UpdateMedicationMaster, which adds only new entries.
                            entities.Medications.ToList().ForEach(c => theLandenexPhysicianDetail.Medication.Add(c.Medication1));
                            entities.Reasons.ToList().ForEach(c => theLandenexPhysicianDetail.Reasons.Add(c.Reason1));
                            entities.Frequencies.ToList().ForEach(c => theLandenexPhysicianDetail.Frequency.Add(c.Frequency1));
                            entities.Dosages.ToList().ForEach(c => theLandenexPhysicianDetail.Dosage.Add(c.Dosage1));

                            // Readings are loaded only when the study has any, deleted ones
                            // included; GetPreBpReading then skips the deleted ones.
                            if (patientProgram.PatientProgramPreStudyBPReadings.Any())
                            {
                                this.GetPreBpReading(theLandenexPhysicianDetail, patientProgram);
                            }
                        }
                    }
                }

                return theLandenexPhysicianDetail;
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Gets the pre bp reading.
        /// </summary>
        /// <param name="thLandenexPhysicianDetail">The th landenex physician detail.</param>
        /// <param name="landenexPatientProgram">The landenex patient program.</param>
        private void GetPreBpReading(LandenexPhysicianDetail thLandenexPhysicianDetail, PatientProgram landenexPatientProgram)
        {
            try
            {
                // A null study adds nothing.
                if (landenexPatientProgram != null)
                {
                    foreach (var preReading in landenexPatientProgram.PatientProgramPreStudyBPReadings)
                    {
                        if (preReading.Deleted == N)
                        {
                            // Missing text fields become empty strings and missing pressures
                            // become "0"; a reading stored with a null Systolic reaches the caller
                            // as "0".
                            thLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.Add(
                                new LANDENEXPreStudyBPReading
                                    {
                                        BPReadingAt =
                                            string.IsNullOrEmpty(preReading.BPReadingAt) ? string.Empty : preReading.BPReadingAt,
                                        No = string.IsNullOrEmpty(preReading.No) ? string.Empty : preReading.No,
                                        Systolic =
                                            string.IsNullOrEmpty(
                                                preReading.Systolic) ? "0" : preReading.Systolic,
                                        Diastolic =
                                            string.IsNullOrEmpty(preReading.Diastolic) ? "0" : preReading.Diastolic,
                                        BPReadingDate =
                                            string.IsNullOrEmpty(preReading.BPReadingDate) ? string.Empty : preReading.BPReadingDate
                                    });
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Saves the physician.
        /// </summary>
        /// <param name="theLandenexPhysicianDetail">
        /// The landenex physician.
        /// </param>
        public void SavePhysician(LandenexPhysicianDetail theLandenexPhysicianDetail)
        {
            try
            {
                // Nothing happens for a null detail or a study ID of zero or less.
                if (theLandenexPhysicianDetail != null && theLandenexPhysicianDetail.PatientProgrmId > 0)
                {
                    // Runs before the study is opened and commits in its own contexts, so new
                    // master entries stay saved even if a later step throws.
                    this.UpdateMedicationMaster(theLandenexPhysicianDetail);

                    using (var entities = new LANDENEXEntities(this._connectionString))
                    {
                        // First throws when the patient and study IDs do not match a row; the
                        // catch wraps that exception.
                        var thePatientProgram =
                            entities.PatientPrograms.Where(
                                p =>
                                p.PatientID == theLandenexPhysicianDetail.PatientId
                                && p.PatientProgramID == theLandenexPhysicianDetail.PatientProgrmId).First();

                        thePatientProgram.History = theLandenexPhysicianDetail.History;
                        thePatientProgram.PhysicianIntepretations = theLandenexPhysicianDetail.PhysicianInterpretation;
                        thePatientProgram.CurrentMedication = theLandenexPhysicianDetail.PatientCurrentMedication;

                        // When a new medication row is needed, this helper calls SaveChanges on
                        // the shared context, which also commits the three fields set above at
                        // that moment.
                        this.UpdateCurrentMedication(entities, theLandenexPhysicianDetail.PatientCurrentMedication, thePatientProgram);

                        // Stored readings are replaced only when white-coat hypertension is
                        // suspected; otherwise the existing readings are left unchanged.
                        if (theLandenexPhysicianDetail.IsSuspectedWhiteCoatHypertension)
                        {
                            this.SavePreBpReading(entities, thePatientProgram, theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection);
                        }

                        // May create physicians through separate contexts; only their returned IDs
                        // are set on this study.
                        this.UpdatePhysician(entities, thePatientProgram, theLandenexPhysicianDetail.ReferringPhysician, theLandenexPhysicianDetail.InterPretingPhysician);

                        thePatientProgram.TestReason = theLandenexPhysicianDetail.Reason;

                        // Commits the study fields, reason, physician links and any new readings
                        // together; the row count is not checked.
                        entities.SaveChanges();
                    }
                }
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Updates the physician.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="thePatientProgram">The patient program.</param>
        /// <param name="referringphPhysician">The Referring Physician.</param>
        /// <param name="interpretiPhysician">The Interpreting Physician.</param>
        private void UpdatePhysician(LANDENEXEntities entities, PatientProgram thePatientProgram, LANDENEXPhysician referringphPhysician, LANDENEXPhysician interpretiPhysician)
        {
            try
            {
                // An existing physician is edited in place, so every study linked to the same
                // physician ID shows the new names.
                if (this.IsPhysicianPresent(entities, thePatientProgram.ReferringPhysicianID))
                {
                    thePatientProgram.Physician1.FirstName = referringphPhysician.FirstName;
                    thePatientProgram.Physician1.MiddleName = referringphPhysician.MiddleName;
                    thePatientProgram.Physician1.LastName = referringphPhysician.LastName;
                }
                else
                {
                    // A null ID, or one with no physician row, leads to a new physician saved at
                    // once, whose ID is linked to the study here.
                    thePatientProgram.ReferringPhysicianID = this.SavePhysician(referringphPhysician);
                }

                if (this.IsPhysicianPresent(entities, thePatientProgram.InterpretingPhysicianID))
                {
                    thePatientProgram.Physician.FirstName = interpretiPhysician.FirstName;
                    thePatientProgram.Physician.MiddleName = interpretiPhysician.MiddleName;
                    thePatientProgram.Physician.LastName = interpretiPhysician.LastName;
                }
                else
                {
                    thePatientProgram.InterpretingPhysicianID = this.SavePhysician(interpretiPhysician);
                }
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Save Physician.
        /// </summary>
        /// <param name="landenexPhysician">The LANDENEX Physician.</param>
        /// <returns>Saved Physician Id.</returns>
        public long SavePhysician(LANDENEXPhysician landenexPhysician)
        {
            // Commits in its own context rather than the caller's, so the new row and its ID exist
            // before the caller's save.
            using (var entities = new LANDENEXEntities(this._connectionString))
            {
                var physician = new Physician
                    {
                        FirstName = landenexPhysician.FirstName,
                        MiddleName = landenexPhysician.MiddleName,
                        LastName = landenexPhysician.LastName
                    };
                entities.AddToPhysicians(physician);
                entities.SaveChanges();
                // Read after SaveChanges, so it holds the key value written back to the entity by
                // the save.
                return physician.PhysicianID;
            }
        }

        /// <summary>
        /// Determines whether [is refering physician presesnt] [the specified entities].
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="physicianId">The physician id.</param>
        /// <returns>
        /// Return True if physician  id is present
        /// </returns>
        private bool IsPhysicianPresent(LANDENEXEntities entities, long? physicianId)
        {
            // A null ID matches no row; the whole row is loaded only to test existence.
            return entities.Physicians.FirstOrDefault(c => c.PhysicianID == physicianId) != null;
        }

        /// <summary>
        /// Updates the medication master.
        /// </summary>
        /// <param name="theLandenexPhysicianDetail">The LANDENEX physician detail.</param>
        private void UpdateMedicationMaster(LandenexPhysicianDetail theLandenexPhysicianDetail)
        {
            try
            {
                // Each call opens and saves its own context, so a failure in a later list leaves
                // the earlier lists already saved.
                this.UpdateMasters(PhyicianMasters.Dosages, theLandenexPhysicianDetail.Dosage);
                this.UpdateMasters(PhyicianMasters.Frequency, theLandenexPhysicianDetail.Frequency);
                this.UpdateMasters(PhyicianMasters.Medication, theLandenexPhysicianDetail.Medication);
                this.UpdateMasters(PhyicianMasters.Reasons, theLandenexPhysicianDetail.Reasons);
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Update Masters.
        /// </summary>
        /// <param name="phyicianMasters">The phyician masters.</param>
        /// <param name="theCollection">The Collection.</param>
        private void UpdateMasters(PhyicianMasters phyicianMasters, Collection<string> theCollection)
        {
            try
            {
                // Null or empty lists skip the database entirely.
                if (theCollection != null && theCollection.Any())
                {
                    using (var entities = new LANDENEXEntities(this._connectionString))
                    {
                        switch (phyicianMasters)
                        {
                            case PhyicianMasters.Dosages:
                                // Each master maps to one column: Dosages to Dosage1, Reasons to
                                // Reason1, Medication to Medication1 and Frequency to Frequency1,
                                // and only strings not already stored are added.
                                this.NewMasterCollection(theCollection, entities.Dosages.Select(p => p.Dosage1))
                                    .ToList()
                                    .ForEach(c => entities.AddToDosages(new Dosage { Dosage1 = c }));
                                break;
                            case PhyicianMasters.Reasons:
                                var reasonCollection = this.NewMasterCollection(theCollection, entities.Reasons.Select(p => p.Reason1));
                                foreach (var reason in reasonCollection)
                                {
                                    var theReason = new Reason { Reason1 = reason };
                                    entities.AddToReasons(theReason);
                                }

                                break;
                            case PhyicianMasters.Medication:
                                this.NewMasterCollection(theCollection, entities.Medications.Select(p => p.Medication1))
                                    .ToList()
                                    .ForEach(c => entities.AddToMedications(new Medication { Medication1 = c }));
                                break;
                            case PhyicianMasters.Frequency:
                                this.NewMasterCollection(theCollection, entities.Frequencies.Select(p => p.Frequency1))
                                    .ToList()
                                    .ForEach(c => entities.AddToFrequencies(new Frequency { Frequency1 = c }));
                                break;
                        }

                        // One save per master list; an enum value outside the four cases adds
                        // nothing, so this save writes no rows.
                        entities.SaveChanges();
                    }
                }
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Gets the new master collection >>Case Insensitive<<.
        /// </summary>
        /// <param name="newcollection">The newcollection.</param>
        /// <param name="oldCollection">The old collection.</param>
        /// <returns>Only new items in the newcollection.</returns>
        private IEnumerable<string> NewMasterCollection(IEnumerable<string> newcollection, IEnumerable<string> oldCollection)
        {
            // Enumerable.Except reads the whole stored column, compares ignoring case under the
            // current culture, and drops repeats within the new list; stored {"Daily"} with new
            // {"daily", "Twice", "twice"} yields only "Twice".
            return
                newcollection.Except(
                    oldCollection,
                StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Saves the pre bp reading.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="thePatientProgram">The patient program.</param>
        /// <param name="thePreBpReadingCollection">The pre bp reading collection.</param>
        private void SavePreBpReading(LANDENEXEntities entities, PatientProgram thePatientProgram, IEnumerable<LANDENEXPreStudyBPReading> thePreBpReadingCollection)
        {
            try
            {
                // Existing readings are soft-deleted rather than removed, so the new set replaces
                // them for GetPreBpReading; an empty new set leaves the study with no live
                // readings.
                thePatientProgram.PatientProgramPreStudyBPReadings.ToList().ForEach(c => c.Deleted = Y);
                foreach (var landenexPreStudyBpReading in thePreBpReadingCollection)
                {
                    // The study link comes from each incoming reading's PatientProgramID, not from
                    // thePatientProgram, so the caller must set it on every item.
                    var preBpReading = new PatientProgramPreStudyBPReading
                        {
                            PatientProgramID =
                                landenexPreStudyBpReading.PatientProgramID,
                            BPReadingAt = landenexPreStudyBpReading.BPReadingAt,
                            No = landenexPreStudyBpReading.No,
                            Systolic = landenexPreStudyBpReading.Systolic,
                            Diastolic = landenexPreStudyBpReading.Diastolic,
                            BPReadingDate = landenexPreStudyBpReading.BPReadingDate,
                            Deleted = N
                        };

                    // Rows are only queued here; the caller's final SaveChanges stores them.
                    entities.AddToPatientProgramPreStudyBPReadings(preBpReading);
                }
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Updates the current medication.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="currentMedication">The current medication.</param>
        /// <param name="thePatientProgram">The patient program.</param>
        private void UpdateCurrentMedication(LANDENEXEntities entities, string currentMedication, PatientProgram thePatientProgram)
        {
            try
            {
                // A null or empty medication leaves every medication row unchanged.
                if (!string.IsNullOrEmpty(currentMedication) && thePatientProgram != null)
                {
                    var patientProgramMedication = thePatientProgram.PatientProgramMedication;
                    if (patientProgramMedication != null)
                    {
                        // An existing linked row is updated in place and stored by the caller's
                        // final save.
                        patientProgramMedication.CurrentMedication = currentMedication;
                    }
                    else
                    {
                        var ppMedication = new PatientProgramMedication
                            {
                                PatientProgramID = thePatientProgram.PatientProgramID,
                                CurrentMedication = currentMedication
                            };

                        entities.AddToPatientProgramMedications(ppMedication);
                        // Saved at once so the generated PatientProgramMedicationID can be written
                        // onto the study; this save also commits any other pending edits on the
                        // shared context.
                        entities.SaveChanges();
                        thePatientProgram.PatientProgramMedicationID = ppMedication.PatientProgramMedicationID;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
