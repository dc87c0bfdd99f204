/*
 * Finds a path that does not yet exist by appending _1, _2 and so on to the file name until the
 * wrapper reports no file there.
 */
using System.IO;
using ElsaFen.LANDENEX.Domain.Wrappers;

namespace ElsaFen.LANDENEX.Domain.Files
{
    public class UniqueFileService
    {
        private readonly IFileWrapper _fileWrapper;

        public static UniqueFileService Create()
        {
            return new UniqueFileService(new FileWrapper());
        }

        public UniqueFileService(IFileWrapper fileWrapper)
        {
            _fileWrapper = fileWrapper;
        }

        public string MakeFileUnique(string path)
        {
            string dirName = Path.GetDirectoryName(path);
            string fileName = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);

            var i = 0;
            while (_fileWrapper.Exists(path))
            {
                i++;
                // Suffixes build on the original name, not on the last try: with report.txt and
                // report_1.txt present, the result is report_2.txt.
                path = Path.Combine(dirName, $"{fileName}_{i}{ext}");
            }
            return path;
        }
    }
}
