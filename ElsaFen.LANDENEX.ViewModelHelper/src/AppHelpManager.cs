/*
 * Lazily creates one shared instance whose constructor loads the help map entries from
 * AppHelpModel, and opens help by passing a URL string to Process.Start. Callers reach it only
 * through Instance, because the constructor is private.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;

namespace ElsaFen.LANDENEX.ViewModelHelper
{
    public sealed class AppHelpManager
    {
        static AppHelpManager m_AppHelpManager;

        private AppHelpManager()
        {
            var fullAssemblyPath = Assembly.GetExecutingAssembly().Location;
            string helpFilesLocation = System.IO.Path.GetDirectoryName(fullAssemblyPath); // This variable maybe is not in used anymore since the help is a URL.

            PopulateHelpMaps();
        }

        public static AppHelpManager Instance
        {
            // The first read constructs the instance, and later reads return that same object.
            get { return m_AppHelpManager ?? (m_AppHelpManager = new AppHelpManager()); }
        }

        private List<HelpMap> PopulateHelpMaps()
        {
            var help = new AppHelpModel();
            var helpFiles = help.GetHelpMap();
            // ToList copies the model's entries in their existing order; no sorting happens here.
            var sortedEnumerable = helpFiles.ToList();

            return sortedEnumerable;
        }

        #region Public Methods
       
        /// <summary>
        /// Opens the given help URL.
        /// </summary>
        /// <param name="helpUrl"></param>
        public void ShowHelp(string helpUrl)
        {
            Process.Start(helpUrl);
        }
        
        #endregion
    }
}
