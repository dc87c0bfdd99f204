/*
 * Handles one link of a chain that maps GDT lines into a File6302. It reads the line's field code
 * as a HeaderFieldCode, stores the matching value in the file's Header, and hands any code it does
 * not name to the next mapper. Typed values go through the content parser, so a malformed sentence
 * identifier, length or set type raises ParseFailedException.
 */
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;
using ElsaFen.LANDENEX.GDTProtocol.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6302.Mappers
{
    public class HeaderMapper : IMapper<File6302>
    {
        private readonly IMapper<File6302> _nextMapper;
        private readonly IContentParser _contentParser;

        public HeaderMapper(IMapper<File6302> nextMapper, IContentParser contentParser)
        {
            _nextMapper = nextMapper;
            _contentParser = contentParser;
        }

        public void Map(File6302 file6302, string content)
        {
            // Numeric codes that parse but match no case fall to default, which is how unknown
            // lines pass down the chain.
            switch (_contentParser.ParseCode<HeaderFieldCode>(content))
            {
                case HeaderFieldCode.SentenceId:
                    file6302.Header.GDTFile = _contentParser.ParseContentAsEnum<GDTFile>(content);
                    break;
                case HeaderFieldCode.SentenceLength:
                    // The sentence length line is stored as FileSize.
                    file6302.Header.FileSize = _contentParser.ParseContentAsInt(content);
                    break;
                case HeaderFieldCode.GDTReceiverId:
                    file6302.Header.GDTReceiverId = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.GDTSenderId:
                    file6302.Header.GDTSenderId = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.SetTypeUsed:
                    file6302.Header.UsedType = _contentParser.ParseContentAsEnum<UsedType>(content);
                    break;
                case HeaderFieldCode.GDTVersion:
                    file6302.Header.GDTVersion = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.SoftwareResponsible:
                    file6302.Header.SoftwareResponsible = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.SoftwareName:
                    file6302.Header.SoftwareName = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.SoftwareVersion:
                    file6302.Header.SoftwareVersion = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.InvalidCode:
                    // A line whose code equals InvalidCode stops mapping entirely instead of being
                    // passed on.
                    throw new InvalidCodeException(content);
                default:
                    _nextMapper.Map(file6302, content);
                    break;
            }
        }
    }
}
