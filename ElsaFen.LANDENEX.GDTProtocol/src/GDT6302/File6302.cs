/*
 * Parsed form of a 6302 file; both sections exist from construction, so mappers assign into them
 * without null checks.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.GDT6302
{
    public class File6302 : IGDTFile
    {
        public Header Header { get; } = new Header();
        public Patient Patient { get; } = new Patient();
    }
}
