/*
 * Writes each test of a 6310 file as a block of 84xx lines plus a signature under 8990, in the
 * order the sequence yields the tests. Each test is validated just before its own block is
 * appended, so if a later test fails, the blocks of earlier tests are already in the builder.
 * Required checks always run: Id for every test, DataStreamUnits once any data stream exists, and
 * Unit once a result value or threshold is set. Length checks run only on request.
 */
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.GDTProtocol.Models;
using System.Collections.Generic;
using ElsaFen.LANDENEX.GDTProtocol.Services;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class TestWriter : ITestWriter
    {
        private readonly IContentWriter _contentWriter;
        private readonly IValidatorService _validatorService;

        public TestWriter(IContentWriter contentWriter, IValidatorService validatorService)
        {
            _contentWriter = contentWriter;
            _validatorService = validatorService;
        }

        public void Write(StringBuilder builder, IEnumerable<Test> tests, bool shouldValidateField)
        {
            // The sequence is enumerated once, and each test is checked and written in turn.
            foreach (var test in tests)
            {
                WriteTest(builder, test, shouldValidateField);
            }
        }

        private void WriteTest(StringBuilder builder, Test test, bool shouldValidateField)
        {
            if (shouldValidateField)
                ValidateFieldLength(test);

            ValidateRequiredField(test);

            _contentWriter.WriteContent(builder, 8410, test.Id);
            _contentWriter.WriteContent(builder, 8411, test.TestName);
            _contentWriter.WriteContent(builder, 8428, test.TestMaterialId);
            // The nullable int is widened to float? so it can use the numeric overload; a null
            // index stays null.
            _contentWriter.WriteContent(builder, 8429, (float?)test.TestMaterialIndex);
            _contentWriter.WriteContent(builder, 8430, test.TestMaterialLabel);
            _contentWriter.WriteContent(builder, 8431, test.TestMaterialSpecifications);
            _contentWriter.WriteContent(builder, 8437, test.DataStreamUnits);
            _contentWriter.WriteContent(builder, 8438, test.DataStreams);

            // The status line sits between the data streams and the result value in the output
            // order.
            WriteTestStatus(builder, test.TestStatus);

            _contentWriter.WriteContent(builder, 8420, test.ResultValue);
            _contentWriter.WriteContent(builder, 8421, test.Unit);
            _contentWriter.WriteDateContent(builder, 8432, test.ReadingDate);
            _contentWriter.WriteTimeContent(builder, 8439, test.ReadingDate);
            _contentWriter.WriteContent(builder, 8460, test.StandardValueText);
            _contentWriter.WriteContent(builder, 8461, test.LowerThresholdStandardValue);
            _contentWriter.WriteContent(builder, 8462, test.UpperThresholdStandardValue);
            _contentWriter.WriteContent(builder, 8470, test.Comments);
            _contentWriter.WriteContent(builder, 8480, test.ResultsTexts);
            _contentWriter.WriteContent(builder, 8990, test.Signature);
        }

        private void ValidateFieldLength(Test test)
        {
            // Id allows 20 characters and TestMaterialId 8; the other text fields and every list
            // entry allow 60.
            _validatorService.ValidateLength(test.Id, 8410, nameof(test.Id), 20);
            _validatorService.ValidateLength(test.TestName, 8411, nameof(test.TestName), 60);
            _validatorService.ValidateLength(test.TestMaterialId, 8428, nameof(test.TestMaterialId), 8);
            _validatorService.ValidateLength(test.TestMaterialLabel, 8430, nameof(test.TestMaterialLabel), 60);
            // All only drives the loop here, because ValidateListContentLength returns true for
            // every entry.
            test.TestMaterialSpecifications.All(specification => ValidateListContentLength(specification, 8431, nameof(test.TestMaterialSpecifications), 60));
            _validatorService.ValidateLength(test.DataStreamUnits, 8437, nameof(test.DataStreamUnits), 60);
            test.DataStreams.All(dataStream => ValidateListContentLength(dataStream, 8438, nameof(test.DataStreams), 60));
            _validatorService.ValidateLength(test.Unit, 8421, nameof(test.Unit), 60);
            _validatorService.ValidateLength(test.StandardValueText, 8460, nameof(test.StandardValueText), 60);
            test.Comments.All(comment => ValidateListContentLength(comment, 8470, nameof(test.Comments), 60));
            test.ResultsTexts.All(resultText => ValidateListContentLength(resultText, 8480, nameof(test.ResultsTexts), 60));
            _validatorService.ValidateLength(test.Signature, 8990, nameof(test.Signature), 60);
        }

        /// <summary>
        /// Turns the void length check into an always-true predicate so that All visits every list
        /// entry.
        /// </summary>
        private bool ValidateListContentLength(string value, int fieldCode, string propertyName, int maxLength)
        {
            _validatorService.ValidateLength(value, fieldCode, propertyName, maxLength);
            return true;
        }

        private void ValidateRequiredField(Test test)
        {
            _validatorService.ValidateRequired(test.Id, 8410, nameof(test.Id));
            // Units are demanded only when there is a data stream for them to describe; with an
            // empty list, DataStreamUnits stays optional.
            if (test.DataStreams.Any())
            {
                _validatorService.ValidateRequired(test.DataStreamUnits, 8437, nameof(test.DataStreamUnits));
            }

            if (ContainsAnyFieldsForUnit(test))
            {
                _validatorService.ValidateRequired(test.Unit, 8421, nameof(test.Unit));
            }
        }

        /// <summary>
        /// True when any numeric field that a unit qualifies has a value; for example, a test with
        /// only UpperThresholdStandardValue set still requires Unit.
        /// </summary>
        private bool ContainsAnyFieldsForUnit(Test test)
        {
            return test.ResultValue.HasValue || test.LowerThresholdStandardValue.HasValue || test.UpperThresholdStandardValue.HasValue;
        }

        private void WriteTestStatus(StringBuilder builder, TestStatus? testStatus)
        {
            if (testStatus.HasValue)
            {
                // Invalid maps to B and every other status to K; a null status writes no 8418 line
                // at all.
                var testStatusValue = testStatus.Value == TestStatus.Invalid ? "B" : "K";
                _contentWriter.WriteContent(builder, 8418, testStatusValue);
            }
        }
    }
}
