/*
 * Lets export code show a message and ask the user for a new file name.
 */
namespace ElsaFen.LANDENEX.Export.ViewContract
{
	public interface IExportMessage
	{
		void DisplayMessage(string message);
		string ConfirmAndGetNewFileName(string message, string fileName, string fileExtension);
	}
}
