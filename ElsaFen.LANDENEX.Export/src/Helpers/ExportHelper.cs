/*
 * Builds a patient's export file name with the .landenex4 extension, adding the external patient
 * id after a hyphen when one is given.
 */
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization.Properties;
using Controls = System.Windows.Controls;

namespace ElsaFen.LANDENEX.Export.Helpers
{
    public static class ExportHelper
    {
        public const string Landenex4FileExtension = ".landenex4";

            public static string FormatFileName(string patientName,string externalPatientId )
        {
            string fileName;

            // A null, empty or whitespace-only id falls back to the name alone: "Doe" gives
            // "Doe.landenex4", while id "42" gives "Doe-42.landenex4".
            if (string.IsNullOrWhiteSpace(externalPatientId))
            {
                fileName = string.Format("{0}{1}", patientName, Landenex4FileExtension);
            }
            else
            {
                fileName = string.Format("{0}-{1}{2}", patientName, externalPatientId, Landenex4FileExtension);
            }

            return fileName;
        }

    }
}
