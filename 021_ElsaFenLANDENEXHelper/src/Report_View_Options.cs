namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Report viewer output stream.
    /// </summary>
    public enum ReportOutputType
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Print Preview
        /// </summary>
        PrintPreview,

        /// <summary>
        /// Print Report
        /// </summary>
        PrintReport,
        
        /// <summary>
        /// Print Page.
        /// </summary>
        PrintPage,

        /// <summary>
        /// PDF Report.
        /// </summary>
        PDFReport
    }

    /// <summary>
    /// Report viewer options.
    /// </summary>
    public enum ReportViewOptions
    {
        /// <summary>
        /// SinglePageView
        /// </summary>
        SinglePageView,

        /// <summary>
        /// MulitPage View.
        /// </summary>
        MulitPageView
    }
}
