/*
 * Inserts the 8100 file-size line near the start of text that is already built. Because it
 * measures builder.Length, it must run after all other content has been appended.
 */
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class FileSizeWriter : IFileSizeWriter
    {
        private const int FileSizeFieldCode = 8100;
        private const int IndexAfterSentenceId = 13;
        private const int SizeOfLineSize = 14;

        private readonly IContentWriter _contentWriter;

        public FileSizeWriter(IContentWriter contentWriter)
        {
            _contentWriter = contentWriter;
        }

        public void Write(StringBuilder builder)
        {
            // Adds the 14 characters of the inserted line itself, so 200 built characters give a
            // size of 214.
            var fileSize = builder.Length + SizeOfLineSize;
            _contentWriter.WriteNumericContentAt(builder, FileSizeFieldCode, fileSize, IndexAfterSentenceId);
        }
    }
}
