/*
 * Reads an XML file into an XmlDocument, and writes, deletes and lists files by path.
 */
using System.Xml;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.Helper
{
    public interface IFileOperations
    {
        XmlDocument ReadXML(string fileName);

        bool WriteXML(string fileName);

        bool Delete(string file);

        Collection<string> GetFiles(string path);
    }
}
