/*
 * Returns the directory part of a path through System.IO behind an interface.
 */
using System.IO;

namespace ElsaFen.LANDENEX.Domain.Wrappers
{
    public class PathWrapper : IPathWrapper
    {
        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
