/*
 * Tries the file with StandardEncrypter and, if opening or decrypting throws anything, passes the
 * same file to the next handler in the chain.
 */
using System.IO;

using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter;

namespace ElsaFen.LANDENEX.Import.Handlers
{
    internal class StandardImporterHandler : PatientStudyImportHandler
    {
        private readonly IStreamDecrypter _streamDecrypter =
            new StandardEncrypter();

        public override PatientData Import(FileInfo file)
        {
            try
            {
                using (Stream dataStream = File.OpenRead(file.FullName))
                {
                    return this._streamDecrypter.DecryptFromStream(dataStream);
                }
            }
            catch
            {
                // The exception is swallowed here; the caller sees the successor's result or
                // exception instead.
                return this.Successor.Import(file);
            }
        }
    }
}
