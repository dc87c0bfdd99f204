/*
 * Declares appending an ArchiveFile's fields to a StringBuilder, with optional validation.
 */
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface IArchiveFileWriter
    {
        void Write(StringBuilder builder, ArchiveFile archiveFile, bool shouldValidateField);
    }
}
