/*
 * Produces the .ptf form of a program template. WriteToStream encrypts the template, computes a
 * checksum over its serialized bytes, wraps both in ProgramTemplateData and returns that
 * serialized and rewound. Write copies the same stream into a file.
 */
using System.IO;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;

namespace ElsaFen.LANDENEX.Export.FileWriters
{
	/// <summary>
	/// Writes a program template as a .ptf file: the template encrypted with the export encrypter,
	/// with a checksum over it, serialized as ProgramTemplateData (the form the import reads back).
	/// </summary>
	public class ProgramTemplateFileWriter
	{
		public const string FileExtension = ".ptf";

		private readonly IObjectEncrypter _objectEncrypter;
		private readonly IDirectoryWrapper _directoryWrapper;
		private readonly IPathWrapper _pathWrapper;

		public static ProgramTemplateFileWriter Create()
		{
			return new ProgramTemplateFileWriter(new ObjectEncrypter(EncrypterFactory.GetExportEncrypter()), new DirectoryWrapper(), new PathWrapper());
		}

		public ProgramTemplateFileWriter(IObjectEncrypter objectEncrypter, IDirectoryWrapper directoryWrapper, IPathWrapper pathWrapper)
		{
			_objectEncrypter = objectEncrypter;
			_directoryWrapper = directoryWrapper;
			_pathWrapper = pathWrapper;
		}

		public Stream WriteToStream(ProgramConfigurationTemplate template)
		{
			// Encrypt runs before the checksum, so the checksum covers the template as it stands
			// after this call, which is the object stored in ProgramTemplateData.
			_objectEncrypter.Encrypt(template);
			var templateData = new ProgramTemplateData { ProgramConfigurationTemplate = template };
			using (var memoryStream = new MemoryStream(CheckSumGenerator.ObjectToByteArray(template)))
			{
				templateData.Checksum = CheckSumGenerator.CalculateChecksum(memoryStream);
			}

			Stream stream = templateData.SerializeToStream();
			// Rewound so readers such as Write or a mail attachment start at the first byte.
			stream.Position = 0;
			return stream;
		}

		public void Write(string path, ProgramConfigurationTemplate template)
		{
			// The target folder is created first; FileMode.Create overwrites any existing file at
			// path.
			_directoryWrapper.CreateDirectory(_pathWrapper.GetDirectoryName(path));
			using (Stream fileStream = new FileStream(path, FileMode.Create))
				using (Stream content = WriteToStream(template))
					content.CopyTo(fileStream);
		}
	}
}
