/*
 * Declares appending a sequence of result text lines to a StringBuilder, without a validation
 * flag.
 */
using System.Collections.Generic;
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface IResultTextWriter
    {
        void Write(StringBuilder builder, IEnumerable<string> resultTextWriter);
    }
}
