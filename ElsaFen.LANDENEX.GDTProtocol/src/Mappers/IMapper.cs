/*
 * Declares filling an existing model of type T from raw content text.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Mappers
{
	public interface IMapper<T>
	{
		void Map(T file, string content);
	}
}
