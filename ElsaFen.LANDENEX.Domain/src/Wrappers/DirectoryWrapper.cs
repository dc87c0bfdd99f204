/*
 * Creates a directory, along with any missing parents, through System.IO behind an interface.
 */
using System.IO;

namespace ElsaFen.LANDENEX.Domain.Wrappers
{
    public class DirectoryWrapper : IDirectoryWrapper
    {
        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
