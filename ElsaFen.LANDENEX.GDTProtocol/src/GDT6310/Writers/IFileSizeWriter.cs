/*
 * Declares one write into a StringBuilder that takes no other input.
 */
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface IFileSizeWriter
    {
        void Write(StringBuilder builder);
    }
}
