/*
 * Wraps basic file-system and XML calls as static helpers: loading an XML document through a
 * stream reader, saving one, deleting a file and lazily listing the files in a folder. The methods
 * share no state and can be called in any order. Failures are not handled here, and every
 * exception from the underlying framework call reaches the caller unchanged. A true return
 * therefore only ever means the operation completed.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Container for general purpose methods
    /// </summary>
    public class FileOperationsManager
    {
        /// <summary>
        /// Loads xmldocument given full path and xml file name as parameter
        /// </summary>
        /// <param name="fileName">xml file path and name</param>
        /// <returns>returns loaded xml</returns>
        public static XmlDocument ReadXML(string fileName)
        {
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                // The stream stays open for the whole load, and Load reads the full document
                // before the using block closes the file; a missing file throws
                // FileNotFoundException to the caller.
                using (StreamReader sr = new StreamReader(fileName))
                {
                    XmlReader reader = XmlReader.Create(sr);
                    xmlDocument.Load(reader);
                }
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch
            {
                throw;
            }

            return xmlDocument;
        }

        /// <summary>
        /// Writes xml file. full path should be passed along with file name
        /// </summary>
        /// <param name="fileName">full path of file name in xml format</param>
        /// <param name="xmlDocument">Xmldocument </param>
        /// <returns>returns true if successful else throws exception</returns>
        public static bool WriteXML(string fileName, XmlDocument xmlDocument)
        {
            try
            {
                // Save overwrites any existing file at this path.
                xmlDocument.Save(fileName);
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes filepath passed as parameter
        /// </summary>
        /// <param name="file">full file path of file to be deleted</param>
        /// <returns>true if successful else exception is thrown</returns>
        public static bool Delete(string file)
        {
            try
            {
                // File.Delete raises no error when the file does not exist, so this also returns
                // true in that case.
                File.Delete(file);
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all the files present in the folder passed by the path.
        /// </summary>
        /// <param name="path">Folder Path</param>
        /// <param name="searchPattern">Filter patterns for which file needs to be searched</param>
        /// <param name="searchOption">Search all the sub folder or only the top level folder</param>
        /// <returns>String array of file name</returns>
        public static IEnumerable<string> GetFiles(string path, string searchPattern = "*.*", SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            // Because this method is an iterator, nothing runs until the caller starts
            // enumerating, so a bad path throws at the first iteration rather than at the call.
            var files = Directory.EnumerateFiles(path, searchPattern, searchOption);
            foreach (var file in files)
            {
                yield return file;
            }
        }

    }
}
