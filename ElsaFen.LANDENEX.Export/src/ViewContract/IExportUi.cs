/*
 * Adds to export messaging the choice of program templates from a given collection and browsing
 * for a file.
 */
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.ProgramTemplate;

namespace ElsaFen.LANDENEX.Export.ViewContract
{
	public interface IExportUi : IExportMessage
	{
		Collection<ProgramTemplate.ProgramTemplate> DisplayTemplates(Collection<ProgramTemplate.ProgramTemplate> programTemplates);

		string BrowseFiles();
	}
}
