/*
 * Merges an imported patient into the patient loaded from the database field by field, using a
 * rule chosen by MergeOptions. The database object itself is edited and returned, so callers
 * holding it see the change. Fields outside the listed ones, such as IDs, stay as stored. Each
 * rule is a small IFieldMerger that decides between two strings.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Patients.Models;

namespace ElsaFen.LANDENEX.Domain.Patients.Services
{
    public class PatientMergerService
    {
        public LANDENEXPatient Merge(LANDENEXPatient patientFromDatabase, LANDENEXPatient importedPatient, MergeOptions mergeOptions)
        {
            // mergedPatient is the same reference as patientFromDatabase. Each assignment reads
            // one field from both patients and then writes that same field, so the aliasing never
            // reads an already merged value.
            var mergedPatient = patientFromDatabase;
            var fieldMerger = GetFieldMerger(mergeOptions);
            MergePatient(mergedPatient, patientFromDatabase, importedPatient, fieldMerger);
            return mergedPatient;
        }

        private void MergePatient(LANDENEXPatient mergedPatient, LANDENEXPatient patientFromDatabase,
            LANDENEXPatient importedPatient, IFieldMerger fieldMerger)
        {
            mergedPatient.PatientFirstName = fieldMerger.Merge(patientFromDatabase.PatientFirstName, importedPatient.PatientFirstName);
            mergedPatient.PatientLastName = fieldMerger.Merge(patientFromDatabase.PatientLastName, importedPatient.PatientLastName);
            mergedPatient.PatientMiddleName = fieldMerger.Merge(patientFromDatabase.PatientMiddleName, importedPatient.PatientMiddleName);
            mergedPatient.BirthDate = fieldMerger.Merge(patientFromDatabase.BirthDate, importedPatient.BirthDate);
            mergedPatient.InsuranceId = fieldMerger.Merge(patientFromDatabase.InsuranceId, importedPatient.InsuranceId);
            mergedPatient.InsurancStatus = fieldMerger.Merge(patientFromDatabase.InsurancStatus, importedPatient.InsurancStatus);
            mergedPatient.Gender = fieldMerger.Merge(patientFromDatabase.Gender, importedPatient.Gender);
            mergedPatient.Race = fieldMerger.Merge(patientFromDatabase.Race, importedPatient.Race);
            mergedPatient.Height = fieldMerger.Merge(patientFromDatabase.Height, importedPatient.Height);
            mergedPatient.Weight = fieldMerger.Merge(patientFromDatabase.Weight, importedPatient.Weight);
            mergedPatient.Phone1 = fieldMerger.Merge(patientFromDatabase.Phone1, importedPatient.Phone1);
            mergedPatient.Phone2 = fieldMerger.Merge(patientFromDatabase.Phone2, importedPatient.Phone2);
            mergedPatient.AddressLine1 = fieldMerger.Merge(patientFromDatabase.AddressLine1, importedPatient.AddressLine1);
            mergedPatient.AddressLine2 = fieldMerger.Merge(patientFromDatabase.AddressLine2, importedPatient.AddressLine2);
            mergedPatient.AddressLine3 = fieldMerger.Merge(patientFromDatabase.AddressLine3, importedPatient.AddressLine3);
            mergedPatient.City = fieldMerger.Merge(patientFromDatabase.City, importedPatient.City);
            mergedPatient.State = fieldMerger.Merge(patientFromDatabase.State, importedPatient.State);
            mergedPatient.Country = fieldMerger.Merge(patientFromDatabase.Country, importedPatient.Country);
            mergedPatient.PostalCode = fieldMerger.Merge(patientFromDatabase.PostalCode, importedPatient.PostalCode);
        }

        /// <summary>
        /// A new merger is built for each call; any option other than the two named ones keeps
        /// database values.
        /// </summary>
        private IFieldMerger GetFieldMerger(MergeOptions mergeOptions)
        {
            IFieldMerger fieldMerger;
            switch (mergeOptions)
            {
                case MergeOptions.KeepPatientFromDatabase:
                    fieldMerger = new DatabaseFieldMerger();
                    break;
                case MergeOptions.UseImportedPatient:
                    fieldMerger = new ImportedFieldMerger();
                    break;
                default:
                    fieldMerger = new DatabaseFieldMerger();
                    break;
            }

            return fieldMerger;
        }

        /// <summary>
        /// The database value comes first, then the imported one.
        /// </summary>
        internal interface IFieldMerger
        {
            string Merge(string patientField, string importedPatientField);
        }

        /// <summary>
        /// Keeps the database value unless it is null or empty and the imported one is not: Smith
        /// and Jones gives Smith, while empty and Jones gives Jones. When both are empty, the
        /// database's own null or empty value is kept.
        /// </summary>
        internal class DatabaseFieldMerger : IFieldMerger
        {
            public string Merge(string patientField, string importedPatientField)
            {
                if (string.IsNullOrEmpty(patientField) && !string.IsNullOrEmpty(importedPatientField))
                {
                    return importedPatientField;
                }

                return patientField;
            }
        }

        /// <summary>
        /// Takes the imported value unless it is null or empty and the database one is not: Smith
        /// and Jones gives Jones, while Smith and empty gives Smith. When both are empty, the
        /// imported null or empty value wins.
        /// </summary>
        internal class ImportedFieldMerger : IFieldMerger
        {
            public string Merge(string patientField, string importedPatientField)
            {
                if (!string.IsNullOrEmpty(patientField) && string.IsNullOrEmpty(importedPatientField))
                {
                    return patientField;
                }

                return importedPatientField;
            }
        }
    }
}
