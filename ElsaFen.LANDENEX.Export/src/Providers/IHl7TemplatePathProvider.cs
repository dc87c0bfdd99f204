/*
 * Supplies the full HL7 template path that XMLFileWriter checks and reads.
 */
namespace ElsaFen.LANDENEX.Export.Providers
{
	public interface IHl7TemplatePathProvider
	{
		string GetFullPath();
	}
}
