/*
 * Header fields of a 6310 file. HeaderWriter writes all of them except FileSize; FileSizeWriter
 * computes the size from the finished text instead. Only GDTVersion is required when writing.
 */
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310
{
    public class Header
    {
        public GDTFile GDTFile { get; set; }
        public int FileSize { get; set; }
        public string GDTReceiverId { get; set; }
        public string GDTSenderId { get; set; }
        public UsedType? UsedType { get; set; }
        public string GDTVersion { get; set; }
        public string SoftwareResponsible { get; set; }
        public string SoftwareName { get; set; }
        public string SoftwareVersion { get; set; }
    }
}
