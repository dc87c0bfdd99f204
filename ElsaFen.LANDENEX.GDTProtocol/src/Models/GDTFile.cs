namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
	public enum GDTFile
	{
		NewStudyRequest = 6302,
		StudyDataTransfer = 6310,
		ReviewStudyDataRequest = 6311,

		// Names the GDT import uses for the same file types.
		File6302 = NewStudyRequest,
		File6311 = ReviewStudyDataRequest
	}
}
