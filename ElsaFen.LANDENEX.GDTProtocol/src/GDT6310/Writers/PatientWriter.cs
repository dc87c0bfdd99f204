/*
 * Writes the patient section of a 6310 file into the shared StringBuilder, one field code per
 * property, in a fixed order. Optional length checks and the required checks for Id and
 * MethodSpecificField all finish before the first line is appended. Scalar, date, time, enum and
 * list values go through the IContentWriter overloads. Result texts are handed to
 * IResultTextWriter so they can be split into 60-character parts. TreatmentDate feeds two fields:
 * its date goes under 6200 and its time under 6201.
 */
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.GDTProtocol.Services;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class PatientWriter : IPatientWriter
    {
        private readonly IContentWriter _contentWriter;
        private readonly IResultTextWriter _resultTextWriter;
        private readonly IValidatorService _validatorService;

        public PatientWriter(IContentWriter contentWriter, IResultTextWriter resultTextWriter, IValidatorService validatorService)
        {
            _contentWriter = contentWriter;
            _resultTextWriter = resultTextWriter;
            _validatorService = validatorService;
        }

        public void Write(StringBuilder builder, Patient patient, bool shouldValidateField)
        {
            if (shouldValidateField)
                ValidateFieldLength(patient);

            ValidateRequiredField(patient);

            _contentWriter.WriteContent(builder, 3000, patient.Id);
            _contentWriter.WriteContent(builder, 3100, patient.AdditionalName);
            _contentWriter.WriteContent(builder, 3101, patient.Name);
            _contentWriter.WriteContent(builder, 3102, patient.FirstName);
            _contentWriter.WriteDateContent(builder, 3103, patient.BirthDate);
            _contentWriter.WriteContent(builder, 3104, patient.Title);
            _contentWriter.WriteContent(builder, 3105, patient.InsuranceNumber);
            _contentWriter.WriteContent(builder, 3106, patient.Residence);
            _contentWriter.WriteContent(builder, 3107, patient.Street);
            _contentWriter.WriteEnumContent(builder, 3108, patient.InsuranceStatus);
            _contentWriter.WriteEnumContent(builder, 3110, patient.Gender);
            // Height and weight are nullable floats and go through the numeric overload.
            _contentWriter.WriteContent(builder, 3622, patient.HeightInCm);
            _contentWriter.WriteContent(builder, 3623, patient.WeightInKg);
            _contentWriter.WriteContent(builder, 3628, patient.FirstLanguage);
            _contentWriter.WriteContent(builder, 8402, patient.MethodSpecificField);
            _contentWriter.WriteDateContent(builder, 6200, patient.TreatmentDate);
            _contentWriter.WriteTimeContent(builder, 6201, patient.TreatmentDate);
            // Each list is passed whole under a single code; how its entries are emitted is left
            // to IContentWriter.
            _contentWriter.WriteContent(builder, 6205, patient.CurrentDiagnoses);
            _contentWriter.WriteContent(builder, 6220, patient.Results);
            _contentWriter.WriteContent(builder, 6221, patient.ThirdPartyResults);
            _contentWriter.WriteContent(builder, 6227, patient.Comments);
            // Result texts come last, after comments, and no code is given here; ResultTextWriter
            // chooses 6226 and 6228 itself.
            _resultTextWriter.Write(builder, patient.ResultTexts);
        }

        private void ValidateFieldLength(Patient patient)
        {
            // Limits differ per field: 15 for AdditionalName and Title, 28 for the names and the
            // street, 30 for Residence, 12 for InsuranceNumber and 6 for MethodSpecificField.
            _validatorService.ValidateLength(patient.AdditionalName, 3100, nameof(patient.AdditionalName), 15);
            _validatorService.ValidateLength(patient.Name, 3101, nameof(patient.Name), 28);
            _validatorService.ValidateLength(patient.FirstName, 3102, nameof(patient.FirstName), 28);
            _validatorService.ValidateLength(patient.Title, 3104, nameof(patient.Title), 15);
            _validatorService.ValidateLength(patient.InsuranceNumber, 3105, nameof(patient.InsuranceNumber), 12);
            _validatorService.ValidateLength(patient.Residence, 3106, nameof(patient.Residence), 30);
            _validatorService.ValidateLength(patient.Street, 3107, nameof(patient.Street), 28);
            _validatorService.ValidateLength(patient.FirstLanguage, 3628, nameof(patient.FirstLanguage), 60);
            _validatorService.ValidateLength(patient.MethodSpecificField, 8402, nameof(patient.MethodSpecificField), 6);
            // All is used only to visit every entry. ValidateListContentLength always returns
            // true, so the scan never stops early, and only an exception from ValidateLength ends
            // it.
            patient.CurrentDiagnoses.All(diagnosis => ValidateListContentLength(diagnosis, 6205, nameof(patient.CurrentDiagnoses), 60));
            patient.Results.All(result => ValidateListContentLength(result, 6220, nameof(patient.Results), 60));
            patient.ThirdPartyResults.All(result => ValidateListContentLength(result, 6221, nameof(patient.ThirdPartyResults), 60));
            patient.Comments.All(comment => ValidateListContentLength(comment, 6227, nameof(patient.Comments), 60));
            // Each result text is checked against the same 60-character limit that
            // ResultTextWriter uses when splitting, under code 6228.
            patient.ResultTexts.All(result => ValidateListContentLength(result, 6228, nameof(patient.ResultTexts), 60));
        }

        /// <summary>
        /// Adapter that lets the void ValidateLength act as a predicate for All by always returning
        /// true.
        /// </summary>
        private bool ValidateListContentLength(string value, int fieldCode, string propertyName, int maxLength)
        {
            _validatorService.ValidateLength(value, fieldCode, propertyName, maxLength);
            return true;
        }

        private void ValidateRequiredField(Patient patient)
        {
            // Id and MethodSpecificField are required on every write, even when length validation
            // is off.
            _validatorService.ValidateRequired(patient.Id, 3000, nameof(patient.Id));
            _validatorService.ValidateRequired(patient.MethodSpecificField, 8402, nameof(patient.MethodSpecificField));
        }
    }
}
