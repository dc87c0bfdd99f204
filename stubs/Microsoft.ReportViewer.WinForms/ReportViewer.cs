// Stand-in for Microsoft.ReportViewer.WinForms (the RDLC report renderer; not served by any registry).
// It keeps what it is given (report definitions, parameters, data sets) and renders nothing: Render("PDF") returns a
// plain one-page-per-50-lines PDF listing only the parameters and data sets it was given; PrintDialog prints nothing.
// As the real viewer, it refuses a parameter its report definition does not declare and, when rendering, a subreport's
// data sources that do not match the DataSets its definition declares.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local, Remote }

    public enum DisplayMode { Normal, PrintLayout }

    public enum ZoomMode { Percent, PageWidth, FullPage }

    public class Warning
    {
        public string Message { get; set; }
    }

    public class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message) : base(message) { }

        public LocalProcessingException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new List<string> { value };
        }

        public string Name { get; set; }

        public IList<string> Values { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        public SubreportProcessingEventArgs(string reportPath)
        {
            ReportPath = reportPath;
            DataSources = new Collection<ReportDataSource>();
        }

        public string ReportPath { get; private set; }

        public Collection<ReportDataSource> DataSources { get; private set; }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class RenderingCompleteEventArgs : EventArgs
    {
        public RenderingCompleteEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class LocalReport
    {
        private readonly Dictionary<string, ReportParameter> _parameters = new Dictionary<string, ReportParameter>();
        private readonly Dictionary<string, string> _subreports = new Dictionary<string, string>();
        private string _definition;

        public event SubreportProcessingEventHandler SubreportProcessing;

        public bool EnableExternalImages { get; set; }

        public void LoadReportDefinition(TextReader reader)
        {
            _definition = reader.ReadToEnd();
        }

        public void LoadSubreportDefinition(string reportName, TextReader reader)
        {
            _subreports[reportName] = reader.ReadToEnd();
        }

        public void SetParameters(ReportParameter parameter)
        {
            if (_definition == null)
            {
                throw new LocalProcessingException("The report definition has not been specified.");
            }
            if (!DeclaredNames(_definition, "ReportParameter").Contains(parameter.Name))
            {
                throw new LocalProcessingException("An error occurred during local report processing.",
                    new ArgumentException("An attempt was made to set a report parameter '" + parameter.Name + "' that is not defined in this report."));
            }
            _parameters[parameter.Name] = parameter;
        }

        /// <summary>The Name attributes of the definition's elements of the given local name (ReportParameter, DataSet).</summary>
        private static HashSet<string> DeclaredNames(string definition, string elementName)
        {
            return new HashSet<string>(XDocument.Parse(definition).Descendants().Where(e => e.Name.LocalName == elementName)
                .Select(e => (string)e.Attribute("Name")));
        }

        /// <summary>
        /// Empty in this stub, whereas the real LocalReport.Refresh has the report processed anew.
        /// </summary>
        public void Refresh()
        {
        }

        public byte[] Render(string format)
        {
            string mimeType, encoding, extension;
            string[] streams;
            Warning[] warnings;
            return Render(format, null, out mimeType, out encoding, out extension, out streams, out warnings);
        }

        /// <summary>
        /// deviceInfo is ignored here, and streams and warnings always come back empty, whereas the
        /// real Render lays pages out by the device information and reports its rendering warnings.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // Any format but PDF throws here, whereas the real LocalReport also renders other
            // formats such as Excel, Word and Image.
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("This stand-in renders PDF only.");
            }
            if (_definition == null)
            {
                throw new LocalProcessingException("The report definition has not been specified.");
            }
            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            warnings = new Warning[0];
            return PlainPdf.Write(Describe());
        }

        internal bool HasDefinition
        {
            get { return _definition != null; }
        }

        private List<string> Describe()
        {
            var lines = new List<string> { "Report (not rendered)" };
            lines.AddRange(_parameters.Values.Select(p => "Parameter " + p.Name + " = " + string.Join(", ", p.Values)));
            foreach (KeyValuePair<string, string> subreport in _subreports)
            {
                string name = subreport.Key;
                var args = new SubreportProcessingEventArgs(name);
                // SubreportProcessing is raised only while rendering, once for each loaded
                // subreport definition, whether or not the main report uses it; the real report
                // raises it for each subreport instance it meets while processing.
                SubreportProcessing?.Invoke(this, args);
                HashSet<string> declared = DeclaredNames(subreport.Value, "DataSet");
                foreach (string dataSet in declared.Where(d => args.DataSources.All(s => s.Name != d)))
                {
                    throw new LocalProcessingException("An error occurred during local report processing.",
                        new InvalidOperationException("A data source instance has not been supplied for the data source '" + dataSet + "'."));
                }
                foreach (ReportDataSource source in args.DataSources.Where(s => !declared.Contains(s.Name)))
                {
                    throw new LocalProcessingException("An error occurred during local report processing.",
                        new InvalidOperationException("The data source '" + source.Name + "' is not a DataSet of the subreport '" + name + "'."));
                }
                lines.Add("Subreport " + name);
                lines.AddRange(args.DataSources.Select(d => "  Data set " + d.Name + ": " + CountRows(d.Value) + " rows"));
            }
            return lines;
        }

        private static int CountRows(object value)
        {
            var source = value as IListSource;
            if (source != null)
            {
                return source.GetList().Count;
            }
            var items = value as IEnumerable;
            return items == null ? (value == null ? 0 : 1) : items.Cast<object>().Count();
        }
    }

    public class ReportViewer : Control
    {
        private int _currentPage;

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            ZoomMode = ZoomMode.Percent;
            ZoomPercent = 100;
        }

        public event RenderingCompleteEventHandler RenderingComplete;

        public LocalReport LocalReport { get; private set; }

        public ProcessingMode ProcessingMode { get; set; }

        public bool ShowExportButton { get; set; }

        public bool ShowPromptAreaButton { get; set; }

        public bool ShowZoomControl { get; set; }

        public bool ShowFindControls { get; set; }

        public ZoomMode ZoomMode { get; set; }

        public int ZoomPercent { get; set; }

        public DisplayMode DisplayMode { get; private set; }

        /// <summary>
        /// Kept but never read, since the stub shows no toolbar or prompts; the real viewer takes
        /// its texts from it.
        /// </summary>
        public IReportViewerMessages Messages { get; set; }

        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = Math.Max(0, Math.Min(value, GetTotalPages())); }
        }

        public void Reset()
        {
            LocalReport = new LocalReport();
            _currentPage = 0;
        }

        /// <summary>
        /// Only stored here, whereas the real viewer switches its display to the print-layout
        /// preview.
        /// </summary>
        public void SetDisplayMode(DisplayMode mode)
        {
            DisplayMode = mode;
        }

        /// <summary>Nothing is drawn: only the page counter is set and RenderingComplete raised.</summary>
        public void RefreshReport()
        {
            _currentPage = GetTotalPages();
            // RenderingComplete is raised before RefreshReport returns, whereas the real viewer
            // processes the report in the background and raises it later.
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs(LocalReport.HasDefinition ? null : new LocalProcessingException("The report definition has not been specified.")));
        }

        /// <summary>The stand-in has no renderer: it shows no dialog, prints nothing and answers Cancel.</summary>
        public DialogResult PrintDialog()
        {
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Empty in this stub, whereas the real viewer moves its display to the given bookmark.
        /// </summary>
        public void JumpToBookmark(string bookmarkId)
        {
        }

        /// <summary>One page once a definition is loaded (the stand-in lays nothing out).</summary>
        public int GetTotalPages()
        {
            return LocalReport.HasDefinition ? 1 : 0;
        }
    }

    /// <summary>Writes lines of plain text as a minimal PDF 1.4 file (Helvetica, 50 lines a page).</summary>
    internal static class PlainPdf
    {
        public static byte[] Write(IList<string> lines)
        {
            var pages = new List<IList<string>>();
            for (int i = 0; i < lines.Count; i += 50)
            {
                pages.Add(lines.Skip(i).Take(50).ToList());
            }
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 10 Tf 50 800 Td 14 TL\n");
                foreach (string line in pages[i])
                {
                    content.Append('(').Append(Escape(line)).Append(") '\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    result.Append('\\');
                }
                // Characters outside printable ASCII become '?', so text in other scripts does not
                // appear as given, unlike the real renderer's output.
                result.Append(c < 32 || c > 126 ? '?' : c);
            }
            return result.ToString();
        }
    }
}
