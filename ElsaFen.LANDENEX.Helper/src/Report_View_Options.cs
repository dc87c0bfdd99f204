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
        PDFReport,

        /// <summary>
        /// Report sent by e-mail.
        /// </summary>
        Email,

        /// <summary>
        /// Full report.
        /// </summary>
        Report,

        /// <summary>
        /// Report as comma-separated values.
        /// </summary>
        Csv,

        /// <summary>
        /// Edited-readings report.
        /// </summary>
        Edited,

        // Other names callers use for the same outputs.
        View = PrintPreview,
        Print = PrintReport,
        PrintDirect = PrintReport,
        AdhocPrintSoftcopy = PrintPage,
        SoftCopyPdf = PDFReport,
        ExportPdf = PDFReport,
        Pdf = PDFReport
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
