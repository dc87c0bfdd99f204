/*
 * Gender codes 1 and 2; the enum default 0 matches no member.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum Gender
    {
		Male = 1,
		Female = 2
	}
}
