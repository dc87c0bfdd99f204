/*
 * Maps header field names to numeric field codes; InvalidCode is 0, so a default-initialised
 * HeaderFieldCode reads as InvalidCode.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum HeaderFieldCode
    {
        InvalidCode = 0,
        SentenceId = 8000,
        SentenceLength = 8100,
        GDTReceiverId = 8315,
        GDTSenderId = 8316,
        SetTypeUsed = 9206,
        GDTVersion = 9218,
        SoftwareResponsible = 102,
        SoftwareName = 103,
        SoftwareVersion = 132
    }
}
