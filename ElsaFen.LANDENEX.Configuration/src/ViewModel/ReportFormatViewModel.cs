/*
 * Backs the report-format screen by editing a container's list of report formats and its selected
 * entry. The constructor wires the new, delete and restore-default commands, then reads the
 * default Report configuration XML and marks reports whose names appear there as standard.
 * Standard reports cannot be deleted. New appends a blank report in edit mode, and restore-default
 * replaces the whole list with the default configuration's reports. Two page visibilities are read
 * once from the configuration provider's features.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using System.Xml.Serialization;

using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
	/// <summary>
	/// View model for Report Format screen in Report tab
	/// Contains Report Format container and command events for adding and deleting ReportFormat
	/// </summary>
    public class ReportFormatViewModel : ViewModelBase
    {
       
	    #region Fields
	    private ReportFormatContainer rptFormatContainer;
		/// <summary>
		/// Assigned only by the new-report command, with the GuidName of the report it appends.
		/// </summary>
		private Guid currentGuid;
        private RelayCommand m_newReportCommand;
		private RelayCommand m_deleteReportCommand;
        private RelayCommand m_reportFormatDefaultCommand;
        /// <summary>
        /// These two visibilities are set only by the constructor, and their setters raise no
        /// change notification.
        /// </summary>
        private Visibility _dosageResponsePageVisibility;
        private Visibility _aasiPageVisibility;

	    #endregion

	    #region Properties
        /// <summary>
        /// Gets the current unique Id of the selected report
        /// </summary>
        public Guid CurrentGuid
        {
            get
            {
                return currentGuid;
            }
           
        }
        /// <summary>
        /// Holds the Report Format container values
        /// </summary>
        public ReportFormatContainer RptFormatContainer
		{
			get { return rptFormatContainer; }
			set { SetProperty(ref rptFormatContainer, value, () => RptFormatContainer); }
		}

        [XmlIgnore]
        public RelayCommand DeleteReportCommand
        {
			get { return m_deleteReportCommand; }
			set { SetProperty(ref m_deleteReportCommand, value, () => DeleteReportCommand); }
        }
        [XmlIgnore]
		public RelayCommand NewReportCommand
        {
			get { return m_newReportCommand; }
			set { SetProperty(ref m_newReportCommand, value, () => NewReportCommand); }
        }
        [XmlIgnore]
        public RelayCommand ReportFormatDefaultCommand
        {
            get { return m_reportFormatDefaultCommand; }
            set { SetProperty(ref m_reportFormatDefaultCommand, value, () => ReportFormatDefaultCommand); }
        }

        public Visibility DosageResponsePageVisibility
        {
            get { return _dosageResponsePageVisibility; }
            set { _dosageResponsePageVisibility = value; }
        }

        public Visibility AasiPageVisibility
        {
            get { return _aasiPageVisibility; }
            set { _aasiPageVisibility = value; }
        }

        #endregion

		#region Constructor

        /// <summary>
        ///  Assigns ReportFormatContainer to property and assigns values to RelayCommands 
        /// </summary>
        /// <param name="reportFormatContainer"></param>
        public ReportFormatViewModel(ReportFormatContainer reportFormatContainer, IConfigurationProvider configurationProvider)
        {
            this.RptFormatContainer = reportFormatContainer;
            m_newReportCommand = new RelayCommand(p => this.ExecuteNewReportCommand());
            // The delete button is enabled only when CanExecuteDeleteReportCommand allows it,
            // which keeps standard formats from being removed.
            m_deleteReportCommand = new RelayCommand(p => this.ExecuteDeleteReportCommand(), p => this.CanExecuteDeleteReportCommand());
            m_reportFormatDefaultCommand = new RelayCommand(p => this.ExecuteFormatDefaultCommand());

			//Initialisng Selected Report Format Name based on Container
            this.RptFormatContainer.SelectedReportFormatName = RptFormatContainer.ReportCollection.FirstOrDefault(item => item.Name.Equals(reportFormatContainer.SelectedReportFomatName));

			//Retrieves Standard Report Formats from the default configuration file
            m_DefaultReportFormat = GetDefaultReportFormats();
            // The default XML has just been loaded, so this marks the standard reports without
            // reading the configuration again.
            UpdateStandardReportFormat();

            // Each feature flag in the configuration provider is converted to a WPF Visibility for
            // the matching report page.
            this.DosageResponsePageVisibility = configurationProvider.Features.DoseReponse.Visibility();
            this.AasiPageVisibility = configurationProvider.Features.AASI.Visibility();
        }

		#endregion

		#region Methods
        [XmlIgnore]
        private ConfigurationModel m_ConfigurationModel;
        /// <summary>
        /// This XML is cached from construction and reused by the restore-default command as its
        /// gate.
        /// </summary>
        [XmlIgnore]
        private XElement m_DefaultReportFormat;
	
       
        /// <summary>
        /// Retrieves Standard Report Formats from the default configuration file
        /// </summary>
        /// <returns></returns>
        private XElement GetDefaultReportFormats()
        {
            // The model is created lazily here, and UpdateStandardReportFormat sets it back to
            // null, so each load builds a fresh model.
            if (m_ConfigurationModel == null)
	        {
		        m_ConfigurationModel = new ConfigurationModel();
	        }

			// Only the XML is kept. The container builder filled by this call is discarded.
			return m_ConfigurationModel.GetDefaultConfig(ConfigSection.Report, new ConfigurationContainerBuilder()).ConfigurationXml;
        }

		/// <summary>
		/// Method for assigning isStandardReportFormat
		/// </summary>
        private void UpdateStandardReportFormat()
        {
            // This covers the case where the cached XML is null, for example when the
            // constructor's load returned nothing.
            if (m_DefaultReportFormat == null)
            {
                m_DefaultReportFormat = GetDefaultReportFormats();
            }

            if (m_DefaultReportFormat != null)
            {
                // Every ReportFormat element at any depth of the default XML is a candidate
                // standard format.
                var data = m_DefaultReportFormat.Descendants ("ReportFormat");
                // An empty collection skips the loop, because there is nothing to flag.
                if (RptFormatContainer != null && RptFormatContainer.ReportCollection.Count > 0)
				{
				    foreach (var xmlRptFormat in data)
		            {
						// A ReportFormat element without a Name attribute gives an empty name and
						// is skipped by the whitespace check below.
						var reportFormatName = xmlRptFormat.Attribute("Name") != null
								   ? xmlRptFormat.Attribute("Name").Value
								   : string.Empty;

                        if (!string.IsNullOrWhiteSpace(reportFormatName))
                        {
							// The report's name is trimmed and compared without regard to case, so
							// " summary " matches a default named "Summary". Only the first
							// matching report is flagged.
							var reportFormat = RptFormatContainer.ReportCollection.ToList().FirstOrDefault(C =>
										C.Name.Trim().Equals(reportFormatName, StringComparison.OrdinalIgnoreCase));
                            if (reportFormat != null)
                            {
                                // The flag is only ever set to true here and is never cleared.
                                reportFormat.IsStandardReportFormat = true;
                            }
                        }
                    }
                }
            }

            // The model is released so the next GetDefaultReportFormats call creates a new one.
            m_ConfigurationModel = null;
        }

        /// <summary>
        /// Command Handler for Delete report button
        /// </summary>
        private void ExecuteDeleteReportCommand()
        {
            if (RptFormatContainer.SelectedReportFormatName != null)
            {
                RptFormatContainer.ReportCollection.Remove(RptFormatContainer.SelectedReportFormatName);

                if (RptFormatContainer.ReportCollection.Count > 0)
                {
                    // After a removal the last remaining report is selected. If three reports
                    // become two, index 1 is selected. If none remain, the selection is left as it
                    // is.
                    RptFormatContainer.SelectedReportFormatName = RptFormatContainer.ReportCollection[RptFormatContainer.ReportCollection.Count - 1];
                }
            }
        }

        private bool CanExecuteDeleteReportCommand()
        {
			if (RptFormatContainer.SelectedReportFormatName != null)
			{
				// This returns true only for reports not marked as standard, so standard formats
				// are protected from deletion.
				return RptFormatContainer.SelectedReportFormatName.IsStandardReportFormat.Equals(false);
			}
            return false;
        }

		/// <summary>
		/// Command Handler for New ReportFormatformat button
		/// </summary>
        private void ExecuteNewReportCommand()
        {
			// The name list is rebuilt from the current reports before the new blank entry is
			// added, so it never contains the blank name.
			RptFormatContainer.ReportNameList.Clear();
			foreach (ReportDataCollection reportData in RptFormatContainer.ReportCollection)
			{
				RptFormatContainer.ReportNameList.Add(reportData.Name);
			}

            // A blank name marks a report that was added earlier but never given a title.
            ReportDataCollection temp = RptFormatContainer.ReportCollection.FirstOrDefault(c => c.Name == string.Empty);

			//remove the already created report if the focus is switched between reports with out entering title name of the new report
			if (temp != null)
			{
                // Only the first blank report found is removed before another one is added.
                RptFormatContainer.ReportCollection.RemoveAt(RptFormatContainer.ReportCollection.IndexOf(temp));
			}

            var reports = RptFormatContainer.ReportCollection.Where(c => c.IsEditTextBoxFocus);
            if (reports != null && reports.Count() > 0)
            {
                // Reports still in edit mode that already have a name switch back to display mode.
                // Reports without a name keep their text box.
                foreach (ReportDataCollection r in reports)
                {
                    if (!string.IsNullOrWhiteSpace(r.Name))
                    {
                        r.IsEditTextBoxFocus = false;
                        r.IsTextBlockVisibile = true;
                        r.IsTextBoxVisibile = false;
                    }
                }
            }
		

          
			//Adding a new report with empty Report Pages
			RptFormatContainer.ReportCollection.Add(new ReportDataCollection
			{
				Name = string.Empty, //default value to User
				IsEditTextBoxFocus = true,
				IsTextBoxVisibile = true,
				IsTextBlockVisibile = false,
			    ReportPages = new ReportPages()
			});
            //assingning guid
            currentGuid = RptFormatContainer.ReportCollection[RptFormatContainer.ReportCollection.Count - 1].GuidName;
        }
       
       /// <summary>
       /// Command Handler for Format Default Button
       /// Responsible for loading default report Format configuration xml
       /// </summary>
        private void ExecuteFormatDefaultCommand()
        {
            // The builder is filled by GetDefaultConfig as a side effect, and its report container
            // supplies the default list.
            var configurationContainerBuilder = new ConfigurationContainerBuilder();

            new ConfigurationModel().GetDefaultConfig(ConfigSection.Report, configurationContainerBuilder);

            // The gate is the XML cached at construction, not this call's return value.
            if (m_DefaultReportFormat != null)
            {
                LoadReportFormatConfiguration(configurationContainerBuilder.ReportContainer.ReportFormatContainer);
                // Standard flags are reapplied because the freshly loaded reports come from the
                // default configuration.
                UpdateStandardReportFormat();
            }
        }

       /// <summary>
       /// Method for loading default report format configuration
       /// </summary>
       /// <param name="reportFormatContainer"></param>
        private void LoadReportFormatConfiguration(ReportFormatContainer reportFormatContainer)
        {
            if (reportFormatContainer != null)
            {
                // The current lists are emptied in place instead of being replaced, so anything
                // bound to these collections sees the change.
                RptFormatContainer.ReportCollection.Clear();
                RptFormatContainer.ReportNameList.Clear();

                //Maintaining a list of report names
                foreach (var item in reportFormatContainer.ReportCollection)
                {
                    // The name list and the report collection are filled in the same order, one
                    // entry per default report.
                    RptFormatContainer.ReportNameList.Add(item.Name);
                    RptFormatContainer.ReportCollection.Add(item);
                }

                //Selecting the report format named in the default configuration
                RptFormatContainer.SelectedReportFormatName = RptFormatContainer.ReportCollection.FirstOrDefault(item => item.Name.Equals(reportFormatContainer.SelectedReportFomatName));
                // The selected report is the one named by the default configuration's
                // SelectedReportFomatName, and its title is cleared.
                RptFormatContainer.SelectedReportFormatName.ReportTitle = string.Empty;

            }
        }

		#endregion
    }

}
