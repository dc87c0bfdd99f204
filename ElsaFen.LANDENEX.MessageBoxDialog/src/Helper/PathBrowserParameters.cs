namespace ElsaFen.LANDENEX.Import.Helper
{
    /// <summary>
    /// What the file browser asks for: its title, whether several files may be chosen, and the kind of file
    /// (a wildcard such as "*.pfx" and the name shown for it).
    /// </summary>
    public class PathBrowserParameters
    {
        public string Title { get; set; }

        public bool Multiselect { get; set; }

        public string FileExtension { get; set; }

        public string FileType { get; set; }
    }
}
