/*
 * Declares getting the directory part of a path.
 */
namespace ElsaFen.LANDENEX.Domain.Wrappers
{
    public interface IPathWrapper
    {
        string GetDirectoryName(string path);
    }
}
