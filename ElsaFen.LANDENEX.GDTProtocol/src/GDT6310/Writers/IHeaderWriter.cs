/*
 * Declares appending a Header's fields to a StringBuilder, with optional validation.
 */
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface IHeaderWriter
    {
        void Write(StringBuilder builder, Header header, bool shouldValidateField);
    }
}
