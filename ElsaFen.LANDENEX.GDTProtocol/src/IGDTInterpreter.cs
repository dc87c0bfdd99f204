/*
 * Declares reading a file's whole text to detect its file type and character set, and to build
 * 6302 or 6311 models.
 */
using ElsaFen.LANDENEX.GDTProtocol.Models;
using ElsaFen.LANDENEX.GDTProtocol.GDT6302;
using ElsaFen.LANDENEX.GDTProtocol.GDT6311;

namespace ElsaFen.LANDENEX.GDTProtocol
{
	public interface IGDTInterpreter
	{
		GDTFile GetGDTFileType(string fileContent);
		UsedType GetUsedType(string fileContent);
		File6302 Interpret6302File(string fileContent);
		File6311 Interpret6311File(string fileContent);
	}
}
