/*
 * Last link of the mapper chain; it drops any line no earlier mapper claimed, so unknown codes are
 * ignored silently.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Mappers
{
    public class UnknownGDTCodeMapper<T> : IMapper<T>
    {
        public void Map(T file, string content)
        {
        }
    }
}
