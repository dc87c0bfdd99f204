/*
 * Declares appending a Patient's fields to a StringBuilder, with optional validation.
 */
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface IPatientWriter
    {
        void Write(StringBuilder builder, Patient patient, bool shouldValidateField);
    }
}
