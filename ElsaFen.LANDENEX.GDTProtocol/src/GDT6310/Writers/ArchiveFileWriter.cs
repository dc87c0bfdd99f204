/*
 * Writes the archive-file block of a 6310 file as four lines, codes 6302 through 6305, into a
 * shared StringBuilder. The block is optional: when Attribute is empty, nothing is validated or
 * written. Otherwise length checks run only on request and the required checks always run. All
 * checks finish before the first line is appended, so a failing check leaves the builder
 * untouched.
 */
using System.Text;
using ElsaFen.LANDENEX.GDTProtocol.Services;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class ArchiveFileWriter : IArchiveFileWriter
    {
        private readonly IContentWriter _contentWriter;
        private readonly IValidatorService _validatorService;

        public ArchiveFileWriter(IContentWriter contentWriter, IValidatorService validatorService)
        {
            _contentWriter = contentWriter;
            _validatorService = validatorService;
        }

        public void Write(StringBuilder builder, ArchiveFile archiveFile, bool shouldValidateField)
        {
            if (string.IsNullOrEmpty(archiveFile.Attribute))
                return;

            if (shouldValidateField)
                ValidateFieldLength(archiveFile);

            ValidateRequiredField(archiveFile);

            _contentWriter.WriteContent(builder, 6302, archiveFile.Attribute);
            _contentWriter.WriteContent(builder, 6303, archiveFile.Format);
            _contentWriter.WriteContent(builder, 6304, archiveFile.Information);
            // Only the path part of the Reference URI is written, so its scheme, host and query do
            // not appear in the output.
            _contentWriter.WriteContent(builder, 6305, archiveFile.Reference.AbsolutePath.ToString());
        }

        private void ValidateFieldLength(ArchiveFile archiveFile)
        {
            _validatorService.ValidateLength(archiveFile.Attribute, 6302, nameof(archiveFile.Attribute), 60);
            _validatorService.ValidateLength(archiveFile.Format, 6303, nameof(archiveFile.Format), 60);
            _validatorService.ValidateLength(archiveFile.Information, 6304, nameof(archiveFile.Information), 60);
            // The null-conditional passes null instead of dereferencing a missing Reference;
            // ValidateRequiredField reports that case afterwards.
            _validatorService.ValidateLength(archiveFile.Reference?.AbsolutePath.ToString(), 6305, nameof(archiveFile.Reference), 60);
        }

        private void ValidateRequiredField(ArchiveFile archiveFile)
        {
            // Attribute is not checked here because Write already returns early when it is empty.
            _validatorService.ValidateRequired(archiveFile.Format, 6303, nameof(archiveFile.Format));
            _validatorService.ValidateRequired(archiveFile.Information, 6304, nameof(archiveFile.Information));
            _validatorService.ValidateRequired(archiveFile.Reference, 6305, nameof(archiveFile.Reference));
        }
    }
}
