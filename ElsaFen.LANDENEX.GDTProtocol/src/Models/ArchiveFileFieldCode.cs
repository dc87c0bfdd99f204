/*
 * Field codes 6302 to 6305 for archive attribute, format, information and reference.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum ArchiveFileFieldCode
    {
        Attribute = 6302,
        Format = 6303,
        Information = 6304,
        Reference = 6305
    }
}
