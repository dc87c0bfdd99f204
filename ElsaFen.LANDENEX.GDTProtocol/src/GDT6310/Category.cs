/*
 * Name and content pair that CategoryWriter writes under two consecutive field codes.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310
{
    public class Category
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
