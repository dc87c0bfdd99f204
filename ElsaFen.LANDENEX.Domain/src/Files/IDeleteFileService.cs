/*
 * Declares deleting a file by path, in a plain and an asynchronous form.
 */
namespace ElsaFen.LANDENEX.Domain.Files
{
    public interface IDeleteFileService
    {
        void DeleteFile(string filePath);
        void DeleteFileAsync(string filePath);
    }
}
