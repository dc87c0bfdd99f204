using System.IO;
using System.Reflection;

namespace ElsaFen.LANDENEX.Export.Providers
{
	/// <summary>
	/// Gives the HL7 template that is installed next to this assembly.
	/// </summary>
	public class Hl7AssemblyPathProvider : IHl7TemplatePathProvider
	{
		/// <summary>
		/// The file name of the HL7 template.
		/// </summary>
		public const string TemplateFileName = "HL7Template.xml";

		public string GetFullPath()
		{
			return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), TemplateFileName);
		}
	}
}
