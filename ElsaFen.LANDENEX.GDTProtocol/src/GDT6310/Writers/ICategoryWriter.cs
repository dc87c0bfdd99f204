/*
 * Declares appending a sequence of categories to a StringBuilder, optionally validating each
 * field.
 */
using System.Collections.Generic;
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface ICategoryWriter
    {
        void Write(StringBuilder builder, IEnumerable<Category> categories, bool shouldValidateField);
    }
}
