/*
 * Extracts the set type from a single GDT line. Only a line whose code is SetTypeUsed is parsed,
 * every other line returns Unknown, and an unparsable set-type value throws ParseFailedException.
 */
using ElsaFen.LANDENEX.GDTProtocol.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.Mappers
{
    public class UsedTypeMapper
    {
        private readonly IContentParser contentParser;

        public UsedTypeMapper(IContentParser contentParser)
        {
            this.contentParser = contentParser;
        }

        public UsedType Map(string content)
        {
            if (contentParser.ParseCode<HeaderFieldCode>(content) == HeaderFieldCode.SetTypeUsed)
            {
                return contentParser.ParseContentAsEnum<UsedType>(content);
            }

            return UsedType.Unknown;
        }
    }
}
