/*
 * Raised when a new Always Encrypted database was created but its encryption certificate was not
 * saved to a file by the user.
 */
using System;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public class LANDENEXCertificateNotExportedException : Exception
    {
    }
}
