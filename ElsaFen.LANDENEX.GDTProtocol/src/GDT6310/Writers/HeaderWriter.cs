/*
 * Writes the header section of a 6310 file in a fixed code order: file type, receiver and sender
 * ids, set type, GDT version, then the software details. Length checks run only on request, while
 * the GDTVersion requirement is always checked. Both kinds of check run before anything is
 * appended. FileSize is not written here.
 */
using System.Text;
using ElsaFen.LANDENEX.GDTProtocol.Models;
using ElsaFen.LANDENEX.GDTProtocol.Services;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class HeaderWriter : IHeaderWriter
    {
        private readonly IContentWriter _contentWriter;
        private readonly IValidatorService _validatorService;

        public HeaderWriter(IContentWriter contentWriter, IValidatorService validatorService)
        {
            _contentWriter = contentWriter;
            _validatorService = validatorService;
        }

        public void Write(StringBuilder builder, Header header, bool shouldValidateField)
        {
            if (shouldValidateField)
                ValidateFieldLength(header);

            ValidateRequiredField(header);

            _contentWriter.WriteEnumContent<GDTFile>(builder, 8000, header.GDTFile);
            _contentWriter.WriteContent(builder, 8315, header.GDTReceiverId);
            _contentWriter.WriteContent(builder, 8316, header.GDTSenderId);
            _contentWriter.WriteEnumContent(builder, 9206, header.UsedType);
            _contentWriter.WriteContent(builder, 9218, header.GDTVersion);

            // The software fields use the low codes 102, 103 and 132 but still follow the GDT
            // fields in the output.
            _contentWriter.WriteContent(builder, 102, header.SoftwareResponsible);
            _contentWriter.WriteContent(builder, 103, header.SoftwareName);
            _contentWriter.WriteContent(builder, 132, header.SoftwareVersion);
        }

        private void ValidateFieldLength(Header header)
        {
            // The ids are limited to 8 characters and the version to 5; the three software fields
            // allow 60.
            _validatorService.ValidateLength(header.GDTReceiverId, 8315, nameof(header.GDTReceiverId), 8);
            _validatorService.ValidateLength(header.GDTSenderId, 8316, nameof(header.GDTSenderId), 8);
            _validatorService.ValidateLength(header.GDTVersion, 9218, nameof(header.GDTVersion), 5);

            _validatorService.ValidateLength(header.SoftwareResponsible, 102, nameof(header.SoftwareResponsible), 60);
            _validatorService.ValidateLength(header.SoftwareName, 103, nameof(header.SoftwareName), 60);
            _validatorService.ValidateLength(header.SoftwareVersion, 132, nameof(header.SoftwareVersion), 60);
        }

        private void ValidateRequiredField(Header header)
        {
            // GDTVersion is the only required header field, and this check runs even when length
            // validation is off.
            _validatorService.ValidateRequired(header.GDTVersion, 9218, nameof(header.GDTVersion));
        }
    }
}
