/*
 * Writes patient data to a file as the stream produced by the injected encrypter, creating the
 * folder first. The stream factory lets the constructor swap in a different destination stream,
 * while Create uses a FileStream.
 */
using System.IO;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.Encrypter;

namespace ElsaFen.LANDENEX.Export.FileWriters
{
	public class LANDENEX4FileWriter
	{
		private readonly IStreamEncrypter _streamEncrypter;
		private readonly IStreamFactory _streamFactory;
		private readonly IDirectoryWrapper _directoryWrapper;
		private readonly IPathWrapper _pathWrapper;

		public static LANDENEX4FileWriter Create(IStreamEncrypter streamEncrypter)
		{
			return new LANDENEX4FileWriter(streamEncrypter, new StreamFactory(), new DirectoryWrapper(), new PathWrapper());
		}

		public LANDENEX4FileWriter(IStreamEncrypter streamEncrypter, IStreamFactory streamFactory, IDirectoryWrapper directoryWrapper, IPathWrapper pathWrapper)
		{
			_streamEncrypter = streamEncrypter;
			_streamFactory = streamFactory;
			_directoryWrapper = directoryWrapper;
			_pathWrapper = pathWrapper;
		}

		public void Write(string path, PatientData patientData)
		{
			_directoryWrapper.CreateDirectory(_pathWrapper.GetDirectoryName(path));

			// The file is opened with FileMode.Create before encryption starts, so an existing
			// file is truncated even if encryption then throws. CopyTo reads from the current
			// position, so the encrypter must return its stream positioned at the start.
			using (Stream fileStream = _streamFactory.CreateStream(path))
				using (Stream encrypt = _streamEncrypter.EncryptToStream(patientData))
					encrypt.CopyTo(fileStream);
		}

		public class StreamFactory : IStreamFactory
		{
			public Stream CreateStream(string path)
			{
				return new FileStream(path, FileMode.Create);
			}
		}

		public interface IStreamFactory
		{
			Stream CreateStream(string path);
		}
	}
}
