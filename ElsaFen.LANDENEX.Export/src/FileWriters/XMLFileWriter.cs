/*
 * Writes a patient program as an HL7 XML file by filling in a template. The template is read from
 * the provider's path, its tags are replaced with values from the program, and the result is
 * written to the target path.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.Domain.XML;
using ElsaFen.LANDENEX.Export.Providers;

namespace ElsaFen.LANDENEX.Export.FileWriters
{
	public class XMLFileWriter
	{
		private readonly IFileWrapper _fileWrapper;
		private readonly IHl7TemplatePathProvider _hl7TemplatePathProvider;
		private readonly IDirectoryWrapper _directoryWrapper;
		private readonly IPathWrapper _pathWrapper;
		private readonly XMLTagsReplacerService _xmlTagsReplacerService;

		public static XMLFileWriter Create()
		{
			return new XMLFileWriter(new Hl7AssemblyPathProvider(), new FileWrapper(), new DirectoryWrapper(), new PathWrapper(), new XMLTagsReplacerService());
		}

		public XMLFileWriter(IHl7TemplatePathProvider hl7TemplatePathProvider, IFileWrapper fileWrapper, IDirectoryWrapper directoryWrapper, IPathWrapper pathWrapper, XMLTagsReplacerService xmlTagsReplacerService)
		{
			_fileWrapper = fileWrapper;
			_hl7TemplatePathProvider = hl7TemplatePathProvider;
			_directoryWrapper = directoryWrapper;
			_pathWrapper = pathWrapper;
			_xmlTagsReplacerService = xmlTagsReplacerService;
		}

		/// <summary>
		/// Returns true only when the template exists and the output has been written.
		/// </summary>
		public bool Write(string path, LANDENEXPatientProgram patientProgram)
		{
			string hl7TemplatePath = _hl7TemplatePathProvider.GetFullPath();
			// A missing template returns false before any folder is created or any file is
			// written.
			if (!_fileWrapper.Exists(hl7TemplatePath))
			{
				return false;
			}
			_directoryWrapper.CreateDirectory(_pathWrapper.GetDirectoryName(path));
			string hl7Content = _fileWrapper.Read(hl7TemplatePath);
			hl7Content = _xmlTagsReplacerService.ReplaceXmlTags(patientProgram, hl7Content);
			// Only the output path receives the filled-in text; the template file is read but
			// never written.
			_fileWrapper.Write(path, hl7Content);
			return true;
		}
	}
}
