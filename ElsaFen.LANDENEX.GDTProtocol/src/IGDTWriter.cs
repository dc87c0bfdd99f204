/*
 * Declares turning a File6310 model into file text, optionally validating fields.
 */
using ElsaFen.LANDENEX.GDTProtocol.GDT6310;

namespace ElsaFen.LANDENEX.GDTProtocol
{
    public interface IGDTWriter
    {
        string WriteFile(File6310 file6310, bool shouldValidateField);
    }
}
