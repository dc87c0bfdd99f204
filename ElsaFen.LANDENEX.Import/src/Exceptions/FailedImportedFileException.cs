/*
 * Carries a FileInfo together with the exception that caused it, reusing that exception's message.
 */
using System;
using System.IO;

namespace ElsaFen.LANDENEX.Import.Exceptions
{
    internal class FailedImportedFileException : Exception
    {
        public FileInfo File { get; }

        public FailedImportedFileException(FileInfo f, Exception e) : base(e.Message, e)
        {
            File = f;
        }
    }
}
