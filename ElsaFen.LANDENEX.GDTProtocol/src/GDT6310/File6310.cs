/*
 * Root of a 6310 file. Every section and list is created at construction and has no setter, so
 * callers fill them in place rather than replace them.
 */
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310
{
    public class File6310
    {
        public Header Header { get; } = new Header();
        public Patient Patient { get; } = new Patient();
        public ArchiveFile ArchiveFile { get; } = new ArchiveFile();
        public List<Test> Tests { get; } = new List<Test>();
        public List<Category> Categories { get; } = new List<Category>();
    }
}
