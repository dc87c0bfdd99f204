/*
 * Builds a patient's ambulatory blood pressure report in a WinForms ReportViewer from an RDLC
 * template held as an XmlDocument. GenerateReport chooses the template: the single-page file, or
 * through LoadXMLDocument a version with or without page breaks depending on how many pages the
 * named report format enables. It then passes the document through ModifyRdlc calls for title
 * styling, localized labels and patient fields, runs the tag replacer, and loads the result into
 * the viewer's LocalReport. Report parameters gather in the Parameters dictionary through
 * PushParameter and are applied together by SetParametersToReport, which empties it afterwards. In
 * render-form mode the viewer is hosted on a hidden form so it renders and the run is logged, and
 * each run that completes records an audit entry.
 */
using Microsoft.Reporting.WinForms;
using ReportViewer = Microsoft.Reporting.WinForms.ReportViewer;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Configuration.View;
using ElsaFen.LANDENEX.Configuration.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.XML;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Report.Model;
using ElsaFen.LANDENEX.Report.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WhiteLabel;
using ElsaFen.LANDENEX.WindowLauncher;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
	public partial class LandenexReportViewModel : ViewModelBase, IDisposable
	{
		/// <summary>
		/// Set by GenerateReport to record which template the latest run loaded: true for the
		/// single-page file, false for the one chosen by LoadXMLDocument.
		/// </summary>
		private bool _isSinglePageReport;
		/// <summary>
		/// The viewer the current report is built into. Each GenerateReport call replaces it,
		/// either with a new viewer or with the caller's viewer after Reset. SelectedPage uses it
		/// to jump to bookmarks.
		/// </summary>
		private ReportViewer _rptViewer;
		private ReportViewer _cbprptViewer;
		private LandenexStatistics _statistics;
		private LandenexPhysicianReport _landenexPhysician;
		private LandenexEditedBp _landenexEditedBp;
		/// <summary>
		/// The working RDLC template. ReplaceXmlTags returns a new document, so this field is
		/// reassigned after each tag replacement and is not edited in place.
		/// </summary>
		private System.Xml.XmlDocument _xmlDocument;
		private string _selectedPage;
		/// <summary>
		/// The hidden host form created in render-form mode. Dispose releases it.
		/// </summary>
		private Form _form;
		/// <summary>
		/// Set by LoadXMLDocument. It is true when more than one page is enabled and pagination is
		/// not suppressed.
		/// </summary>
		private bool _multiplePagesSelected;
		/// <summary>
		/// True only while the five-argument GenerateReport overload runs. Its finally block resets
		/// it, so later calls use the paginated template again.
		/// </summary>
		private bool _avoidPagination;
        private readonly ABPDataTabOverviewGraphViewModel _mainABPDataTabOverviewGraphViewModel;
        private readonly HourlyAverageViewModel _hourlyAverageViewModel;
        private readonly IConfigurationProvider _configurationProvider;
        private readonly string _reportFormatName;
        private readonly XMLTagsReplacerService _xmlTagsReplacerService;
		/// <summary>
		/// Set only in render-form mode. It is false for a single-page render made while the ABP
		/// data tab shows its overview, and true otherwise.
		/// </summary>
		private bool m_IsPaged;
		private bool m_PrintCBPReport;
		private LocalizationData _localization = new LocalizationData();

		/// <summary>
		/// After Dispose, _localization and ReportPages are null. A later GenerateReport would
		/// throw in LocalizeReport, and the failure would be wrapped as a
		/// LANDENEXViewModelException.
		/// </summary>
		public void Dispose()
		{
			_localization = null;
			_rptViewer = null;
			_statistics = null;
			_landenexPhysician = null;
			_landenexEditedBp = null;
            if (_xmlDocument != null) _xmlDocument.RemoveAll();
            if (_form != null) _form.Dispose();
			if (ConfigureCommand != null) ConfigureCommand.Dispose();
			if (DoneCommand != null) DoneCommand.Dispose();
			ReportPages.Clear();
			ReportPages = null;
		}

        public ObservableCollection<string> ReportPages { get; set; } = new ObservableCollection<string>();

		/// <summary>
		/// Stores the page name and, when a viewer exists, jumps to the bookmark with that name
		/// minus its spaces. For example, "Hourly Average" jumps to "HourlyAverage". A null value
		/// is only stored.
		/// </summary>
		public string SelectedPage
		{
			get { return _selectedPage; }
			set
			{
				SetProperty(ref _selectedPage, value, () => SelectedPage);
				if (_rptViewer != null && value != null)
				{
					string value1 = value.Replace(" ", "").Trim();
					_rptViewer.JumpToBookmark(value1);
				}
			}
		}
		public ReportOutputType ReportOption { get; set; }
		/// <summary>
		/// Maps the output type to a help topic id. Csv and Pdf share the same id, and any other
		/// value gives an empty string.
		/// </summary>
		public override string HelpId
		{
			get
			{
				string id = string.Empty;
				switch (ReportOption)
				{
					case ReportOutputType.Report:
						id = "00032";
						break;
					case ReportOutputType.Csv:
						id = "00033";
						break;
					case ReportOutputType.Pdf:
						id = "00033";
						break;
					case ReportOutputType.Edited:
						id = "00034";
						break;
				}
				return id;
			}
		}
		private string CopyrightInfo
		{
			get
			{
                var buildYear = AssemblyExtensions.GetLinkerTime(Assembly.GetExecutingAssembly(), null).Year.ToString();
				return string.Format(_localization.GetLocalizedValue("Copyright", "Copyright 1998 - {0} ElsaFen Medical, Inc.", typeof (Resources)), buildYear);
			}
		}
		
		/// <summary>
		/// Each read of these command properties creates a new RelayCommand instance.
		/// </summary>
		public RelayCommand ConfigureCommand
		{
			get { return new RelayCommand(c => ExecuteConfigureCommand()); }
		}
		public RelayCommand DoneCommand
		{
			get { return new RelayCommand(c => ExcuteDoneCommand()); }
		}
		public ICommand CancelCommand
		{
			get { return new RelayCommand(command => ExecuteCancelCommand()); }
		}
        /// <summary>
        /// Maps each parameter name to a single value. Pushing the same name again overwrites the
        /// earlier value.
        /// </summary>
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public LandenexReportViewModel(ABPDataTabOverviewGraphViewModel abpDataTabOverviewGraphViewModel,
            HourlyAverageViewModel hourlyAverageViewModel, IConfigurationProvider configurationProvider, string reportFormatName)
		{
			ReportOption = default(ReportOutputType);
			_statistics = new LandenexStatistics();
			_landenexPhysician = new LandenexPhysicianReport();
			_landenexEditedBp = new LandenexEditedBp();
			_mainABPDataTabOverviewGraphViewModel = abpDataTabOverviewGraphViewModel;
            _hourlyAverageViewModel = hourlyAverageViewModel;
            _configurationProvider = configurationProvider;
            _reportFormatName = reportFormatName;
            _xmlTagsReplacerService = new XMLTagsReplacerService();
		}

		private void ExcuteDoneCommand()
		{
			RaiseClose(this, new EventArgs());
		}

		/// <summary>
		/// Opens the report configuration dialog under the current configuration's name. After the
		/// launch returns and the dialog was not cancelled, it regenerates into the current viewer
		/// with default options: multi-page, no render form and no ReportGenerated log. Model
		/// exceptions pass through unchanged, and any other exception is wrapped.
		/// </summary>
		private void ExecuteConfigureCommand()
		{
			try
			{
				ChildWindowLauncherFacade launcher = new ChildWindowLauncherFacade();
				var configurationViewModel = new CustomConfigurationViewModel();
				configurationViewModel.LoadConfiguration(ConfigSection.Report, string.Empty);
				var childWindowTitleTemplate = new LocalizationData("Configuration_Name_0", "Configuration Name {0}", typeof(Resources)).Value;
				var childWindowTitle = string.Format(childWindowTitleTemplate.ToString(), LandenexConfiguration.Instance.ConfigurationName);
				launcher.LaunchChildWindow(childWindowTitle, configurationViewModel, new CustomConfigurationView());
				if (!configurationViewModel.IsCancelConfiguration)
				{
					GenerateReport(_rptViewer);
				}
				launcher.UnSubscribeEvents(configurationViewModel);
			}
			catch (DataComponents.LANDENEXModelException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new LANDENEXViewModelException(ex);
			}
		}

		/// <summary>
		/// Prints without showing the report: silentPrintMode renders it on a hidden form and opens the print dialog;
		/// isAvoidPagination lays the selected pages out without page breaks between them.
		/// </summary>
		public void GenerateReport(ReportViewer rpt, bool isSinglePage, bool silentPrintMode, bool isAvoidPagination = false, bool isLog = true)
		{
			_avoidPagination = isAvoidPagination;
			try
			{
				GenerateReport(rpt, isSinglePage, silentPrintMode, isLog);
			}
			finally
			{
				_avoidPagination = false;
			}
		}

		/// <summary>
		/// This is the main build sequence. The viewer is prepared, the template loaded and edited,
		/// the definition loaded once, pages or subreports built, and the definition loaded again.
		/// Parameters are then applied and, in render-form mode, rendering happens on a hidden
		/// form.
		/// </summary>
		public void GenerateReport(ReportViewer rpt = null, bool isSinglePage = false, bool isRenderForm = false, bool isLog = false)
		{
			try
			{
				// With no viewer given, a new one is created. A supplied viewer is Reset first so
				// it drops the previous report definition before reuse.
				if (rpt == null)
				{
					_rptViewer = new ReportViewer();
				}
				else
				{
					rpt.Reset();
					_rptViewer = rpt;
				}

				// The handlers are removed before being added, so repeated runs on the same viewer
				// attach each handler only once.
				_rptViewer.RenderingComplete -= RptViewer_RenderingComplete;
				_rptViewer.RenderingComplete += RptViewer_RenderingComplete;
				_rptViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
				_rptViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;
				_rptViewer.ShowExportButton = true;
				_rptViewer.ProcessingMode = ProcessingMode.Local;
				_rptViewer.LocalReport.EnableExternalImages = true;
				_xmlDocument = new XmlDocument();
				if (isSinglePage)
				{
					_xmlDocument.Load(GetReportFullPath("LANDENEXReport.rdlc"));
					_isSinglePageReport = true;
				}
				else
				{
					LoadXMLDocument(ref _xmlDocument);
					_isSinglePageReport = false;
				}
                
                UpdateLanguageTagInRDLC(_xmlDocument);

                // The format is looked up by name. If no format matches, the next line
                // dereferences null, and the catch below wraps the resulting exception.
                ReportDataCollection currentReportFormat = LandenexConfiguration.Instance.LandenexReport.ReportFormatContainer.ReportCollection
                    .FirstOrDefault(c => c.Name == _reportFormatName);

                string pageTitle = currentReportFormat.ReportTitle ?? string.Empty;
                ModifyRdlc(ref _xmlDocument, "Textbox", "txtReportTitle", "Value", pageTitle);

                if(!string.IsNullOrEmpty(currentReportFormat.SelectedReportTitleFontWeight))
                {
                    ModifyRdlc(ref _xmlDocument, "Textbox", "txtReportTitle", "FontWeight", currentReportFormat.SelectedReportTitleFontWeight);
                }
                else
                {
                    // Default Fontweight to "Normal" here
                    ModifyRdlc(ref _xmlDocument, "Textbox", "txtReportTitle", "FontWeight", "Normal");
                }                    
				
                // A size of zero or less falls back to 10 points. For example, 0 gives "10" and 12
                // gives "12".
                double fontSize = Convert.ToDouble(currentReportFormat.SelectedReportTitleFontSize);
                if (fontSize > 0)
                {
                    ModifyRdlc(ref _xmlDocument, "Textbox", "txtReportTitle", "FontSize", fontSize.ToString());
                }
                else
                {
                    // Default value is 10pt
                    ModifyRdlc(ref _xmlDocument, "Textbox", "txtReportTitle", "FontSize", "10");
                }
                
				// Static labels are localized before the patient fields are filled in.
				LocalizeReport();
				if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null)
				{
                    // The header shows the name as last, first, middle. An empty middle name
                    // leaves a trailing space.
                    var patientName = string.Format("{0} {1} {2}", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName);
                    ModifyRdlc(ref _xmlDocument, "Textbox", "txtPatientName", "Value", patientName);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtPatientStudyReference", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyReference);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtPatientID", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtTestDate", "Value", HelperFunctions.StringToDate(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyStartDateDate).ToShortDateString());

					string dateOfBirth = string.Empty;
					if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.BirthDate))
					{
						DateTime birthDate;
						// The birth date is parsed with the current culture. An unparsable value
						// or DateTime.MinValue leaves the field empty.
						bool isValid = DateTime.TryParse(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.BirthDate, System.Threading.Thread.CurrentThread.CurrentCulture, System.Globalization.DateTimeStyles.None, out birthDate);
						if (isValid && birthDate!=DateTime.MinValue)
							dateOfBirth = birthDate.ToShortDateString();
					}
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtDateOfBirth", "Value", dateOfBirth);

					// A blank gender is treated as PreferNotToSay. Any other text must match an
					// enum name exactly, because Enum.Parse is case-sensitive here, or it throws
					// and the catch wraps the error.
					GenderEnum gender = (GenderEnum)Enum.Parse(typeof(GenderEnum), (string.IsNullOrWhiteSpace(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender)) ? GenderEnum.PreferNotToSay.ToString() : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtGender", "Value", gender.Description());
				}
				else
				{
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtPatientName", "Value", string.Empty);
					ModifyRdlc(ref _xmlDocument, "textbox", "txtPatientStudyReference", "Value", string.Empty);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtPatientID", "Value", string.Empty);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtTestDate", "Value", string.Empty);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtDateOfBirth", "Value", string.Empty);
					ModifyRdlc(ref _xmlDocument, "Textbox", "txtGender", "Value", string.Empty);
				}


				if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh")
				{
					AddFontsToRdlc(ref _xmlDocument, "SimSun");
				}
				_xmlDocument = ReplaceXmlTags(_xmlDocument);

				// The first load gives the viewer a definition to work with. The parameter is only
				// queued in Parameters here and is set on the report later.
				using (var reader = new StringReader(_xmlDocument.InnerXml))
				{
					_rptViewer.LocalReport.LoadReportDefinition(reader);
					var param = new ReportParameter("HasCentralBloodPressureData", ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings.ToString());
					PushParameter(param);
				}

				if (isSinglePage)
				{
					GeneratePageReport();
				}
				else
				{
					GenerateSubReport();
				}
				// DoTranslations overwrites the gender text written earlier. LoadReportDefinition
				// reads a string snapshot, so the document is reloaded below to make the viewer
				// see every change made after the first load.
				DoTranslations();
				if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh")
				{
					AddFontsToRdlc(ref _xmlDocument, "SimSun");
				}
				_xmlDocument = ReplaceXmlTags(_xmlDocument);
				using (var reader = new StringReader(_xmlDocument.InnerXml))
				{
					_rptViewer.LocalReport.LoadReportDefinition(reader);
				}
				if (!string.IsNullOrEmpty(LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.LogoPath) && File.Exists(LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.LogoPath))
				{
					string customerLogoPath = string.Format("{0}{1}", "file:////", LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.LogoPath);
					var param = new ReportParameter("CustomerLogoPath", customerLogoPath);
					PushParameter(param);
				}
				// This relative path resolves against the process's current working directory.
				FileInfo logofile = new FileInfo("./Images/report.logo.jpg");
				if (logofile.Exists)
				{
					PushParameter(new ReportParameter("ReportLogoPath", "file://" + logofile.FullName));
				}
				// Parameters are applied only after the final LoadReportDefinition, then cleared
				// for the next run.
				SetParametersToReport();
				_rptViewer.ShowPromptAreaButton = true;
				_rptViewer.ShowZoomControl = true;
				_rptViewer.ShowFindControls = true;
				_rptViewer.LocalReport.Refresh();
				_rptViewer.SetDisplayMode(DisplayMode.PrintLayout);
				_rptViewer.Dock = DockStyle.Fill;
				if (isRenderForm)
				{
					m_IsPaged = true;
					if (isSinglePage && ABPMainDisplayViewModel.CurrentTab == LANDENEXMainTabName.ABPData && ABPMainDisplayViewModel.SelectedABPDataTabName == ABPDataTabName.ABPDataOverview)
					{
						m_IsPaged = false;
					}

					// The borderless form has zero size, stays out of the taskbar and is shown
					// only briefly. Showing it gives the viewer a live parent before the refresh,
					// and the form is closed once the refresh calls return.
					this._form = new Form
					{
						ShowInTaskbar = false,
						Location = new Point(1, 1),
						Width = 0,
						Height = 0,
						FormBorderStyle = FormBorderStyle.None,
						AllowTransparency = true
					};
					this._form.Controls.Add(_rptViewer);
					this._form.Visible = false;
					this._form.Hide();
					this._form.Show();
					this._form.Hide();
					_rptViewer.LocalReport.Refresh();
					_rptViewer.RefreshReport();
					isRenderForm = false;
					this._form.Close();
					// When isLog is true the ReportGenerated event is logged, otherwise
					// SavedReportGenerated.
					if (isLog)
						LogEvent(ElsaFen.LANDENEX.Helper.LANDENEXEvent.ReportGenerated);
					else
						LogEvent(ElsaFen.LANDENEX.Helper.LANDENEXEvent.SavedReportGenerated);
				}
				// The audit entry is written whether or not the render form was used.
				AddAudit();
			}
			catch (DataComponents.LANDENEXModelException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new LANDENEXViewModelException(ex);
			}
		}

		/// <summary>
		/// The document is serialized, tags are replaced in the text, and the text is parsed back.
		/// The replaced text must be well-formed XML, or LoadXml throws.
		/// </summary>
		private XmlDocument ReplaceXmlTags(XmlDocument xmlDocument)
		{
			var xmlContent = _xmlTagsReplacerService.ReplaceXmlTags(ABPStudyDataHelper.Instance.LANDENEXPatientProgram, xmlDocument.InnerXml);
			var newXmlDocument = new XmlDocument();
			newXmlDocument.LoadXml(xmlContent);
			return newXmlDocument;
		}
		/// <summary>
		/// Only the first value of the parameter is kept.
		/// </summary>
		private void PushParameter(ReportParameter param)
		{
			Parameters[param.Name] = param.Values[0];
		}
		/// <summary>
		/// Parameters are set one at a time, then the dictionary is cleared so the next generation
		/// starts with no queued values.
		/// </summary>
		private void SetParametersToReport()
		{
			foreach (var param in Parameters)
			{
				_rptViewer.LocalReport.SetParameters(new ReportParameter(param.Key, param.Value));
			}
			Parameters.Clear();
		}

		/// <summary>
		/// The audit body names the report template. Here the patient name is in first, middle,
		/// last order, unlike the report header.
		/// </summary>
		private void AddAudit()
		{
			var body = new XElement("AuditBody");
			body.Add(new XElement("ReportTemplate", new XAttribute("Name", _reportFormatName)));

			var patientName = string.Format("{0} {1} {2}", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName,
				ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName);

			LogAudit(ActionType.View, AuditableEvent.AuditedReport, body, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID,
				patientName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyNumber);
		}

		/// <summary>
		/// Each label takes its localized text, with the English text as the fallback. The main
		/// title and the footer title share one resource key.
		/// </summary>
		private void LocalizeReport()
		{
			ModifyRdlc(ref _xmlDocument, "Textbox", "txtTitle", "Value", _localization.GetLocalizedValue("Main_Report_Title", "Ambulatory Blood Pressure Report", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblReportFooterTitle", "Value", _localization.GetLocalizedValue("Main_Report_Title", "Ambulatory Blood Pressure Report", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblReportFooterTitle1", "Value", _localization.GetLocalizedValue("Device_Name", "Oscar 2", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblReportFooterCopyright", "Value", CopyrightInfo);

			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientInformation", "Value", _localization.GetLocalizedValue("Patient_Info", "Patient Information", typeof(Resources)));

			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientName", "Value", _localization.GetLocalizedValue("Patient_Name", "Patient Name :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientStudyReference", "Value", _localization.GetLocalizedValue("Patient_StudyReference", "Study Reference :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientDOB", "Value", _localization.GetLocalizedValue("Date_of_Birth", "Date of Birth :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientAddress", "Value", _localization.GetLocalizedValue("Address", "Address :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientTelephone", "Value", _localization.GetLocalizedValue("Telephone", "Telephone :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientID", "Value", _localization.GetLocalizedValue("Patient_ID", "Patient ID :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientGender", "Value", _localization.GetLocalizedValue("Gender", "Gender :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientRACE", "Value", _localization.GetLocalizedValue("Race", "Race :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientHeight", "Value", _localization.GetLocalizedValue("Height", "Height :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblPatientWeight", "Value", _localization.GetLocalizedValue("Weight", "Weight :", typeof(Resources)));
			ModifyRdlc(ref _xmlDocument, "Textbox", "lblTestDate", "Value", _localization.GetLocalizedValue("Test_Date", "Test Date:", typeof(Resources)));
		}

		/// <summary>
		/// Gender is compared in lower case. No patient, a blank gender or "prefernottosay" clears
		/// the field, and "male" or "female" take localized text. Any other value keeps the text
		/// written in GenerateReport.
		/// </summary>
		private void DoTranslations()
		{
			if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram == null || string.IsNullOrWhiteSpace(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender) || ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToLower().Equals("prefernottosay"))
			{
				ModifyRdlc(ref _xmlDocument, "Textbox", "txtGender", "Value", "");
				return;
			}
			if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToLower().Equals("male"))
			{
				ModifyRdlc(ref _xmlDocument, "Textbox", "txtGender", "Value", _localization.GetLocalizedValue("Male", "Male", typeof(Resources)));
				return;
			}
			if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToLower().Equals("female"))
			{
				ModifyRdlc(ref _xmlDocument, "Textbox", "txtGender", "Value", _localization.GetLocalizedValue("Female", "Female", typeof(Resources)));
			}
		}

        /// <summary>
        /// Load the template by checking the selected report format components.
        /// </summary>
        /// <param name="xmlDocument">The XmlDocument for the template</param>
		private void LoadXMLDocument(ref System.Xml.XmlDocument xmlDocument)
		{
			// Counts how many of the thirteen page flags the named format enables.
			string currentReport = _reportFormatName;
            // Get the report format related report components
            ReportDataCollection reportFormat = LandenexConfiguration.Instance.LandenexReport.ReportFormatContainer.ReportCollection
                .FirstOrDefault(c => c.Name == currentReport);

            int count = 0;
            
            if (reportFormat.ReportPages.IsAASIPage)
                count++;
			if (reportFormat.ReportPages.IsBpLoadPage)
				count++;
			if (reportFormat.ReportPages.IsDosageResponsePage)
				count++;
			if(reportFormat.ReportPages.IsEditedDataPage)
				count++;
			if (reportFormat.ReportPages.IsHistogramPage)
				count++;
			if(reportFormat.ReportPages.IsHourlyAvgPage)
				count++;
			if (reportFormat.ReportPages.IsMonitorConfigurationPage)
				count++;
			if(reportFormat.ReportPages.IsOmittedDataPage)
				count++;
			if (reportFormat.ReportPages.IsPatientInfoPage)
				count++;
			if (reportFormat.ReportPages.IsStatisticsPage)
				count++;
			if (reportFormat.ReportPages.IsStudyComparisionPage)
				count++;
			if (reportFormat.ReportPages.IsSummaryPage)
				count++;
			if (reportFormat.ReportPages.IsTimeSliceStatisticsPage)
				count++;

			// For example, Summary and Statistics enabled gives a count of 2 and the page-break
			// template, unless _avoidPagination is set. A single enabled page uses the plain
			// template.
			_multiplePagesSelected = count > 1 && !_avoidPagination;

            xmlDocument.Load(_multiplePagesSelected ? GetReportFullPath("LANDENEXReportWithPageBreak.rdlc") : GetReportFullPath("LANDENEXReport.rdlc"));
		}
	}
}
