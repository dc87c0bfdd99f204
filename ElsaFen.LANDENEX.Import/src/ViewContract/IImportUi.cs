/*
 * Contract the import logic uses to ask for file or folder selections by extension and to report a
 * message or the failed files.
 */
#region Using Directives

using ElsaFen.LANDENEX.Import.ViewModel;
using System.Collections.Generic;

#endregion

namespace ElsaFen.LANDENEX.Import.ViewContract
{
    public interface IImportUi
    {
        IEnumerable<string> BrowseFiles(AccuWinProFileExtension accuWinProFileExtension);
        IEnumerable<string> BrowseFolder(AccuWinProFileExtension accuWinProFileExtension);

        void DisplayMessage(string message);
        void DisplayFailedImports(IEnumerable<string> files);
    }
}
