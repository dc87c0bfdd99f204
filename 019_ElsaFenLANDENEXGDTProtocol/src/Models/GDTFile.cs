namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
	public enum GDTFile
	{
		NewStudyRequest = 6302,
		StudyDataTransfer = 6310,
		ReviewStudyDataRequest = 6311
	}
}
