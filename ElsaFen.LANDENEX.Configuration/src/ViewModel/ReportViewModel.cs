/*
 * Backs the Report tab, which has two sub-views, report format and report details, and shows one
 * of them through Content. The format view model is created with this view model, using an empty
 * format container when none is given. The details view model is created lazily the first time its
 * sub-tab is chosen. ReportTabCommand switches between the two, and LoadReportConfiguration
 * replaces the container from saved XML and rebuilds the views while keeping the visible sub-tab.
 * For XML serialization only the two sub-view models are written, as the ReportFormat and
 * ReportDetails elements.
 */
using System.Resources;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.WhiteLabel;


namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
	/// <summary>
	/// View model for Report tab module in Configuration
	/// </summary>
    public class ReportViewModel : ViewModelBase
    {
		private ReportFormatViewModel m_reportFormatViewModel;
        private ReportDetailViewModel m_reportDetailsViewModel;
        private ReportContainer m_reportContainer;
        /// <summary>
        /// Container for Report tab
        /// </summary>
        [XmlIgnore]
        public ReportContainer ReportContainer
        {
            get { return m_reportContainer ; }
            set { SetProperty(ref m_reportContainer, value, () => ReportContainer); }
            
        }

        bool m_isReportDetail;
		[XmlIgnore]
        public bool IsReportDetail
        {
            get { return m_isReportDetail; }
            set { SetProperty(ref m_isReportDetail, value, () => IsReportDetail); }
        }

		/// <summary>
		/// Only the constructor sets IsReportFormat; the tab command and the load method switch
		/// Content alone.
		/// </summary>
		bool m_isReportFormat;
		[XmlIgnore]
        public bool IsReportFormat
        {
			get { return m_isReportFormat; }
			set { SetProperty(ref m_isReportFormat, value, () => IsReportFormat); }
        }
        
        /// <summary>
        /// Holds either the format or the details view model; the load method compares it by
        /// reference with m_reportDetailsViewModel to tell which one is showing.
        /// </summary>
        private object m_content;
		[XmlIgnore]
        public object Content
        {
            get { return m_content; }
            set { SetProperty(ref m_content, value, () => Content); }
        }
		[XmlElement("ReportFormat")]
		public ReportFormatViewModel ReportFormatViewModel
		{
			get { return m_reportFormatViewModel; }
			// This plain setter raises no change notification and does not update Content, so a
			// view model replaced through it stays off screen until the tab command selects it.
			set { m_reportFormatViewModel = value; }
		}
		[XmlElement("ReportDetails")]
		public ReportDetailViewModel ReportDetailsViewModel
		{
			get { return m_reportDetailsViewModel; }
			set { m_reportDetailsViewModel = value; }
		}

        [XmlIgnore]
        public RelayCommand ReportTabCommand
        {
			get;
			set;
        }

		/// <summary>
		/// Constructor initialising with ReportContainer
		/// </summary>
		/// <param name="reportContainer"></param>
        public ReportViewModel(ReportContainer reportContainer)
        {
            this.ReportContainer = reportContainer;
            //assigning tab command event
            this.ReportTabCommand = new RelayCommand(p => { this.ExecuteReportTabCommand(p); });
            // Without a container the format view still gets an empty one, so Content is not null
            // after construction.
            if (ReportContainer != null)
            {
                m_reportFormatViewModel = new ReportFormatViewModel(ReportContainer.ReportFormatContainer, ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance);
            }
            else
            {
                m_reportFormatViewModel = new ReportFormatViewModel(new ReportFormatContainer(), ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance);
            }
            //intialising default content during load
            Content = m_reportFormatViewModel;
            // The format sub-tab is the one shown first.
            this.IsReportFormat = true;
        }

		/// <summary>
		/// Method for loading saved configuration for Report tab
		/// </summary>
		/// <param name="reportElement"></param> XMl element with values from Report tab
        public void LoadReportConfiguration(System.Xml.Linq.XElement reportElement)
        {
            if (reportElement != null)
            {
				// The whole report section is replaced by the deserialized copy, so every view
				// model built on the old container is rebuilt below.
				ReportContainer = reportElement.ToString().Deserialize<ReportContainer>(ConfigSection.Report.ToString());
				// The visible sub-tab is captured before the views are replaced, because the
				// comparison needs the old instance.
				bool showDetails = m_reportDetailsViewModel != null && Content == m_reportDetailsViewModel;
				m_reportFormatViewModel = new ReportFormatViewModel(ReportContainer.ReportFormatContainer, ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance);
				// A hidden details view is dropped rather than rebuilt; the tab command creates it
				// again from the new container the next time it is chosen.
				m_reportDetailsViewModel = showDetails ? new ReportDetailViewModel(ReportContainer.ReportDetailContainer) : null;
				Content = showDetails ? (object)m_reportDetailsViewModel : m_reportFormatViewModel;
            }
        }

		/// <summary>
		/// Command Event Handler for loading Report Details and Report Format
		/// Based on user selection of Report format and Report details
		/// </summary>
		/// <param name="param"></param> string - ReportFormat, ReportDetails
        private void ExecuteReportTabCommand(object param)
        {
            if (param != null)
            {
				ConfigSection configSection;
				// The parameter's string form has to match a ConfigSection name such as
				// ReportFormat or ReportDetails; when parsing fails, configSection keeps the
				// enum's zero value.
				Enum.TryParse(Convert.ToString(param), out configSection);
				switch (configSection)
                {
                    case ConfigSection.ReportFormat:
				        // Once created, a view model is reused, so switching back and forth keeps
				        // each sub-view's state instead of rebuilding it.
				        if(m_reportFormatViewModel == null)
						    m_reportFormatViewModel = new ReportFormatViewModel(ReportContainer.ReportFormatContainer, ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance);
                        this.Content = m_reportFormatViewModel;
                        break;
                    case ConfigSection.ReportDetails:
                        if (m_reportDetailsViewModel == null)
                            m_reportDetailsViewModel = new ReportDetailViewModel(this.ReportContainer != null ? this.ReportContainer.ReportDetailContainer : new ReportDetailContainer());
                        this.Content = m_reportDetailsViewModel;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
