/*
 * Test status codes; Invalid is an alias equal to AlreadyReported, 0.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
	public enum TestStatus
	{
		AlreadyReported = 0,
		CorrectedValueOrMissing = 1,
		Invalid = AlreadyReported
	}
}
