/*
 * Writes result texts, splitting each one into parts of at most 60 characters that go under code
 * 6228. Null and empty texts are skipped. When a text needs more than one part, a 6226 line
 * holding the part count comes before its parts.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class ResultTextWriter : IResultTextWriter
    {
        private readonly IContentWriter _contentWriter;

        public ResultTextWriter(IContentWriter contentWriter)
        {
            _contentWriter = contentWriter;
        }

        public void Write(StringBuilder builder, IEnumerable<string> resultTexts)
        {
            var nonNullResultTexts = resultTexts.Where(resultText => !string.IsNullOrEmpty(resultText));
            foreach (var resultText in nonNullResultTexts)
            {
                SplitAndWriteResultText(builder, resultText);
            }
        }

        private void SplitAndWriteResultText(StringBuilder builder, string resultText)
        {
            const int maxResultTextLength = 60;

            // The parts are materialized so they can be counted before they are written.
            var resultTextSplit = SplitInParts(resultText, maxResultTextLength).ToArray();
            AddResultTextNumberOfFollowingLines(builder, resultTextSplit.Length);

            _contentWriter.WriteContent(builder, 6228, resultTextSplit);
        }

        private static IEnumerable<string> SplitInParts(string value, int partLength)
        {
            // Steps by partLength and shortens the last part, so a 130-character text yields parts
            // of 60, 60 and 10, preceded by a 6226 line holding 3.
            for (var i = 0; i < value.Length; i += partLength)
                yield return value.Substring(i, System.Math.Min(partLength, value.Length - i));
        }

        private void AddResultTextNumberOfFollowingLines(StringBuilder builder, int resultTextSplitLength)
        {
            if (resultTextSplitLength > 1)
                _contentWriter.WriteContent(builder, 6226, (float?)resultTextSplitLength);
        }
    }
}
