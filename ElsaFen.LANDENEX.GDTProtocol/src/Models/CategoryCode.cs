/*
 * Holds one field code, StartCode, with the value 6330.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum CategoryCode
    {
        StartCode = 6330
    }
}
