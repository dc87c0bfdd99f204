/*
 * Archive-file data for a 6310 file; ArchiveFileWriter writes nothing for it when Attribute is
 * empty.
 */
using System;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310
{
    public class ArchiveFile
    {
        public string Attribute { get; set; }
        public string Format { get; set; }
        public string Information { get; set; }
        public Uri Reference { get; set; }
    }
}
