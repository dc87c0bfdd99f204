using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ElsaFen.LANDENEX.Import.Helper
{
    public static class PathBrowserHelper
    {
        /// <summary>
        /// Lets the user choose existing files of the given kind.
        /// </summary>
        /// <returns>The chosen files; none when the user cancels.</returns>
        public static IEnumerable<string> BrowseFiles(PathBrowserParameters parameters)
        {
            using (var openFileDialog = new OpenFileDialog
                {
                    Title = parameters.Title,
                    Multiselect = parameters.Multiselect,
                    Filter = string.Format("{0} ({1})|{1}", parameters.FileType, parameters.FileExtension),
                    CheckFileExists = true,
                    RestoreDirectory = true
                })
            {
                return openFileDialog.ShowDialog() == DialogResult.OK
                    ? openFileDialog.FileNames
                    : Enumerable.Empty<string>();
            }
        }
    }
}
