/*
 * Declares checking, reading, writing and deleting files by path, with optional text encoding.
 */
using System.Text;

namespace ElsaFen.LANDENEX.Domain.Wrappers
{
    public interface IFileWrapper
    {
        bool Exists(string path);
        string Read(string path);
        string Read(string path, Encoding encoding);
        void Write(string path, string content);
        void Write(string path, string content, Encoding encoding);
        void Delete(string path);
    }
}
