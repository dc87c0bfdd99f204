/*
 * Insurance status codes 1, 3 and 5; the default 0 matches no member.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum InsuranceStatus
    {
        Member = 1,
        FamilyMemberOfInsured = 3,
        Retired = 5
    }
}
