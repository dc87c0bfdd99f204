/*
 * Declares IGDTFile, an interface with no members, in the GDTProtocol namespace.
 */
namespace ElsaFen.LANDENEX.GDTProtocol
{
	public interface IGDTFile
	{
	}
}
