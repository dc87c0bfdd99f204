/*
 * Chooses the export encrypter from the encryption settings. Standard encryption needs no
 * password. Custom encryption uses the configured password, or, if that is empty, asks subscribers
 * of Prompt for one.
 */
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Export.Exporters.Exceptions;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Export.Exporters
{
	public class ExporterFactory
	{
		public delegate string PasswordPrompt();
		private readonly ExportEncryptionContainer _encryptionExportSettings;

		public event PasswordPrompt Prompt;

		public ExporterFactory(ExportEncryptionContainer encryptionExportSettings)
		{
			_encryptionExportSettings = encryptionExportSettings;
		}

		public IStreamEncrypter MakeExporter()
		{
			if (_encryptionExportSettings.IsStandardEncryption)
			{
				return new StandardEncrypter();
			}
			string password = _encryptionExportSettings.Password;
			if (string.IsNullOrEmpty(_encryptionExportSettings.Password))
			{
				// With no subscriber this is null and the method throws; with several subscribers,
				// the last handler's result is used.
				password = Prompt?.Invoke();
				if (string.IsNullOrEmpty(password))
				{
					throw new NullPasswordException();
				}
			}
			return new CustomEncryptionExporter(password);
		}
	}
}
