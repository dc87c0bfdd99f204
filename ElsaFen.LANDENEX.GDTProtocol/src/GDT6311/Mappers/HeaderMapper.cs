/*
 * Parses one header line of a 6311 file into File6311.Header, acting as one link in a chain of
 * mappers. The line's code, parsed as a HeaderFieldCode, selects which header property receives
 * the parsed value. Codes that match no case here pass to the next mapper. An InvalidCode result
 * stops the chain with an InvalidCodeException that carries the whole line.
 */
using ElsaFen.LANDENEX.GDTProtocol.Models;
using ElsaFen.LANDENEX.GDTProtocol.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6311.Mappers
{
    public class HeaderMapper : IMapper<File6311>
    {
        private readonly IMapper<File6311> _nextMapper;
        private readonly IContentParser _contentParser;

        public HeaderMapper(IMapper<File6311> nextMapper, IContentParser contentParser)
        {
            _nextMapper = nextMapper;
            _contentParser = contentParser;
        }

        public void Map(File6311 file6311, string content)
        {
            switch (_contentParser.ParseCode<HeaderFieldCode>(content))
            {
                case HeaderFieldCode.SentenceId:
                    // The file type is parsed as a GDTFile enum value and stored without any check
                    // against an expected type.
                    file6311.Header.GDTFile = _contentParser.ParseContentAsEnum<GDTFile>(content);
                    break;
                case HeaderFieldCode.SentenceLength:
                    // The declared size is stored as parsed and is not compared with the actual
                    // content length here.
                    file6311.Header.FileSize = _contentParser.ParseContentAsInt(content);
                    break;
                case HeaderFieldCode.GDTReceiverId:
                    file6311.Header.GDTReceiverId = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.GDTSenderId:
                    file6311.Header.GDTSenderId = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.SetTypeUsed:
                    file6311.Header.UsedType = _contentParser.ParseContentAsEnum<UsedType>(content);
                    break;
                case HeaderFieldCode.GDTVersion:
                    file6311.Header.GDTVersion = _contentParser.ParseContent(content);
                    break;
                case HeaderFieldCode.InvalidCode:
                    throw new InvalidCodeException(content);
                default:
                    // Unhandled lines are forwarded unchanged, so the next mapper parses the same
                    // content again with its own code enum.
                    _nextMapper.Map(file6311, content);
                    break;
            }
        }
    }
}
