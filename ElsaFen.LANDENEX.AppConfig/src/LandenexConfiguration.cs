/*
 * Holds the application's settings in one shared instance, grouped into hardware, data, display,
 * diary comment, email, report and export containers. The private constructor gives each container
 * a default, then LoadConfiguration replaces them with the containers a
 * ConfigurationContainerBuilder holds after ConfigurationModel.GetCurrentConfiguration has run,
 * and keeps the returned XML and its name attribute. Callers that change settings call
 * NotifySettingsUpdated so subscribers to SettingsUpdated can react.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.AppConfig
{
    public class LandenexConfiguration : ViewModelBase
    {
        public event EventHandler SettingsUpdated;

        private static LandenexConfiguration m_LandenexConfiguration;

        /// <summary>
        /// Defaults are set first, but LoadConfiguration then overwrites every container, so a
        /// container the builder leaves null ends up null here.
        /// </summary>
        private LandenexConfiguration()
        {
            LandenexHardware = new HardwareContainer();
            LandenexData = new DataContainer();
            LandenexDisplay = new DisplayContainer();
            LandenexDiaryComments = new DiaryCommentsContainer();
            LandenexEmail = new EmailContainer();
            LandenexReport = new ReportContainer();
            LandenexExport = new ExportContainer();
            LoadConfiguration();
        }

        public XElement ConfigurationXml { get; set; }

        public string ConfigurationName { get; set; }

        private HardwareContainer m_LandenexHardware;

        public HardwareContainer LandenexHardware
        {
            get { return m_LandenexHardware; }
            set { SetProperty(ref m_LandenexHardware, value, () => LandenexHardware); }
        }

        private DataContainer m_LandenexData;

        public DataContainer LandenexData
        {
            get { return m_LandenexData; }
            set { SetProperty(ref m_LandenexData, value, () => LandenexData); }
        }

        private DiaryCommentsContainer m_LandenexDiaryComments;

        public DiaryCommentsContainer LandenexDiaryComments
        {
            get { return m_LandenexDiaryComments; }
            set { SetProperty(ref m_LandenexDiaryComments, value, () => LandenexDiaryComments); }
        }

        private DisplayContainer m_LandenexDisplay;

        public DisplayContainer LandenexDisplay
        {
            get { return m_LandenexDisplay; }
            set { SetProperty(ref m_LandenexDisplay, value, () => LandenexDisplay); }
        }

        private EmailContainer m_LandenexEmail;

        public EmailContainer LandenexEmail
        {
            get { return m_LandenexEmail; }
            set { SetProperty(ref m_LandenexEmail, value, () => LandenexEmail); }
        }

        private ExportContainer m_LandenexExport;

        public ExportContainer LandenexExport
        {
            get { return m_LandenexExport; }
            set { SetProperty(ref m_LandenexExport, value, () => LandenexExport); }
        }

        private ReportContainer m_LandenexReport;

        public ReportContainer LandenexReport
        {
            get { return m_LandenexReport; }
            set { SetProperty(ref m_LandenexReport, value, () => LandenexReport); }
        }

        /// <summary>
        /// Creation runs under _syncLock, so concurrent first reads build and load the
        /// configuration only once; later reads take the lock too and return the same object.
        /// </summary>
        public static LandenexConfiguration Instance
        {
            get
            {
                lock (_syncLock)
                {
                    if (m_LandenexConfiguration == null)
                    {
                        lock (_syncLock)
                            m_LandenexConfiguration = new LandenexConfiguration();
                    }
                    return m_LandenexConfiguration;
                }
            }
        }

        /// <summary>
        /// Skips the call when no handler is attached.
        /// </summary>
        public void NotifySettingsUpdated()
        {
            if (SettingsUpdated != null)
            {
                OnSettingsUpdated(new EventArgs());
            }
        }

        private void LoadConfiguration()
        {
            var cfg = new ConfigurationModel();

            var cfgBuilder = new ConfigurationContainerBuilder();
            // The builder's containers are read right after this call, so it must run before the
            // assignments below.
            ConfigurationXml = cfg.GetCurrentConfiguration(cfgBuilder).ConfigurationXml;

            LandenexHardware = cfgBuilder.HardwareContainer;
            LandenexData = cfgBuilder.DataContainer;
            LandenexDisplay = cfgBuilder.DisplayContainer;
            LandenexDiaryComments = cfgBuilder.DiaryCommentsContainer;
            LandenexEmail = cfgBuilder.EmailContainer;
            LandenexReport = cfgBuilder.ReportContainer;

            // Swaps the stored report format name for the matching item in ReportCollection; if no
            // item's Name equals it, FirstOrDefault sets the selection to null. This needs the
            // report container and its ReportFormatContainer to be non-null.
            LandenexReport.ReportFormatContainer.SelectedReportFormatName =
                LandenexReport.ReportFormatContainer.ReportCollection.FirstOrDefault(
                    item => item.Name.Equals(LandenexReport.ReportFormatContainer.SelectedReportFomatName));

            LandenexExport = cfgBuilder.ExportContainer;

            // A name="Lab" attribute gives "Lab"; with no XML or no name attribute the name is an
            // empty string.
            ConfigurationName = ConfigurationXml != null && ConfigurationXml.Attribute("name") != null
                ? ConfigurationXml.Attribute("name").Value
                : string.Empty;

            // Turns each literal backslash-n pair in the stored message into a real line break, so
            // the text Hi\nBye becomes two lines; blank or whitespace messages are left as they
            // are.
            if (LandenexEmail != null)
            {
                if (LandenexEmail != null && !String.IsNullOrWhiteSpace(LandenexEmail.Message))
                    LandenexEmail.Message = LandenexEmail.Message.Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// The null-conditional invoke does nothing when no handler is attached, so this is also
        /// safe to call directly.
        /// </summary>
        public void OnSettingsUpdated(EventArgs e)
        {
            SettingsUpdated?.Invoke(this, e);
        }

        private static readonly object _syncLock = new object();
    }
}
