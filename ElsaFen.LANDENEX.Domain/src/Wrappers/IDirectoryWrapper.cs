/*
 * Declares creating a directory at a given path.
 */
namespace ElsaFen.LANDENEX.Domain.Wrappers
{
    public interface IDirectoryWrapper
    {
        void CreateDirectory(string path);
    }
}
