/*
 * Parsed form of a 6311 file; header and patient objects exist from construction for the mappers
 * to fill.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.GDT6311
{
    public class File6311 : IGDTFile
    {
        public Header Header { get; } = new Header();
        public Patient Patient { get; } = new Patient();
    }
}
