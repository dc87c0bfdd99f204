/*
 * Passes existence checks, text reads and writes, and deletes straight to System.IO.File behind an
 * interface.
 */
using System.IO;
using System.Text;

namespace ElsaFen.LANDENEX.Domain.Wrappers
{
    public class FileWrapper : IFileWrapper
    {
        public FileWrapper()
        {
            // Registering the code pages provider lets Encoding.GetEncoding return Windows code
            // pages such as 1252 for the encoding overloads.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public string Read(string path)
        {
            return File.ReadAllText(path);
        }

        public void Write(string path, string content)
        {
            File.WriteAllText(path, content);
        }

        public void Delete(string path)
        {
           // File.Delete does not throw for a missing file, so the retry loop counts such a delete
           // as done.
           File.Delete(path);
        }

        public string Read(string path, Encoding encoding)
        {
           return File.ReadAllText(path, encoding);
        }

        public void Write(string path, string content, Encoding encoding)
        {
            File.WriteAllText(path, content, encoding);
        }
    }
}
