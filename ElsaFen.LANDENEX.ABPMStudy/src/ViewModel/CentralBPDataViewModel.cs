/*
 * Turns one central waveform reading into display strings and builds a printable or savable report
 * from them. Assigning LANDENEXCentralWaveformBPData runs UpdateData, which fills the text
 * properties with unit-suffixed values, NC or "--", then raises LandenexCentralSelectionChanged.
 * Print and Save both call GenerateCBPPageReport, which loads CBPPage.rdlc as XML, writes
 * localized labels, the current text properties and two chart images into it, substitutes patient
 * tags and hands it to a ReportViewer. Saving writes a rendered PDF to a chosen file; printing
 * finishes in the RenderingComplete handler via the printReport flag, which also re-enables both
 * buttons.
 */
using Microsoft.Reporting.WinForms;
using Steema.TeeChart.WPF;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ABPMStudy.View;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.XML;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// Text fields used on the PWA clinical report
    /// </summary>
    public class CentralBPDataViewModel : ViewModelBase, IDisposable
    {
        #region Constants

        /// <summary>
        /// A reading whose text form equals this value is shown as NC instead of a number, and a
        /// reading of 0 is shown as BLANK. The check compares strings, so the ushort 9999 matches
        /// because its ToString gives exactly these four digits.
        /// </summary>
        private const string INVALID9999 = "9999";
        private const string NC = "NC";
        private const string BLANK = "--";
        /// <summary>
        /// The units carry a leading space and PERCENTAGE does not, so a systolic of 120 becomes
        /// "120 mmHg", a heart rate of 72 becomes "72 bpm" and an index of 25 becomes "25%".
        /// </summary>
        private const string UNIT = " mmHg";
        private const string PERCENTAGE = "%";
        private const string UNITBPM = " bpm";

        #endregion

        #region Private Members

        /// <summary>
        /// Source of every label, message and gender text on the report; each call passes a
        /// resource key, a default text and the Resources type.
        /// </summary>
        private readonly LocalizationData localizationData = new LocalizationData();
        
        private bool printButtonEnabled;

        private bool saveButtonEnabled;

        /// <summary>
        /// Set only on the Print path of GenerateCBPPageReport and read by
        /// ReportViewerRenderingComplete, which clears it before opening the print dialog so one
        /// print request opens the dialog once.
        /// </summary>
        private bool printReport = false;

        /// <summary>
        /// These display strings for the current reading are written by UpdateData,
        /// UpdateBrachialData or SetBlankValueDisplay, and SetTextboxValues copies them into the
        /// report unchanged.
        /// </summary>
        private string centralBPDataDateTime;

        private string centralBPDataReadingNumber;

        private string cSysValue;

        private string sysValue;

        private string heartRateValue;

        private string diaValue;

        private string cDiaValue;

        private string aIxValue;

        private string aIx75Value;

        private string apValue;

        private string cppValue;

        private string cmapValue;

        /// <summary>
        /// A new viewer is created for each report generation; the previous one is disposed at the
        /// start of the next run, and the last one is disposed in Dispose.
        /// </summary>
        private ReportViewer reportViewer;

        /// <summary>
        /// Backing field for the selected reading; it is written directly, while only the derived
        /// text properties go through SetProperty.
        /// </summary>
        private CentralWaveformBPData landenexCentralWaveformBPData;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the LANDENEXCentralWaveformBPData setter after the text properties have been
        /// refreshed, carrying the same data object that was assigned.
        /// </summary>
        public event EventHandler<LandenexCentralWaveformEventArgs> LandenexCentralSelectionChanged;

        #endregion

        #region Public Methods

        public override string HelpId
        {
            get { return "00029"; }
        }

        /// <summary>
        /// LANDENEX Aortic Waveform Data
        /// </summary>
        public CentralWaveformBPData LANDENEXCentralWaveformBPData
        {
            get
            {
                return landenexCentralWaveformBPData;
            }

            set
            {
                landenexCentralWaveformBPData = value;

                // For null, the field is cleared but the text properties keep showing the previous
                // reading and no event is raised.
                if (landenexCentralWaveformBPData != null)
                {
                    // UpdateData runs before the event so that handlers reading the text
                    // properties already see the new reading's values.
                    UpdateData();
                    OnLandenexCentralSelectionChanged(new LandenexCentralWaveformEventArgs { CentralWaveformData = this.landenexCentralWaveformBPData });
                }
            }
        }

        /// <summary>
        /// Print Button Enabled
        /// </summary>
        public bool PrintButtonEnabled
        {
            get
            {
                return printButtonEnabled;
            }

            set
            {
                // Cleared together with SaveButtonEnabled when GenerateCBPPageReport starts, and
                // set back to true by ReportViewerRenderingComplete or after a
                // LocalProcessingException.
                SetProperty(ref printButtonEnabled, value, () => this.PrintButtonEnabled);
            }
        }

        /// <summary>
        /// Save Button Enabled
        /// </summary>
        public bool SaveButtonEnabled
        {
            get
            {
                return saveButtonEnabled;
            }

            set
            {
                SetProperty(ref saveButtonEnabled, value, () => this.SaveButtonEnabled);
            }
        }

        /// <summary>
        /// Reading time and date
        /// </summary>
        public string CentralBPDataDateTime
        {
            get
            {
                return centralBPDataDateTime;
            }

            set
            {
                // Holds the reading time as "hh:mm", two spaces, then the short date; it stays
                // null until a non-null reading is assigned, because the constructor runs
                // SetBlankValueDisplay with no data.
                SetProperty(ref centralBPDataDateTime, value, () => this.CentralBPDataDateTime);
            }
        }

        /// <summary>
        /// Reading number
        /// </summary>
        public string CentralBPDataReadingNumber
        {
            get
            {
                return centralBPDataReadingNumber;
            }

            set
            {
                // Holds "--" for an Index of 0, otherwise the index as text; SetTextboxValues
                // prefixes it with "#" on the report.
                SetProperty(ref centralBPDataReadingNumber, value, () => this.CentralBPDataReadingNumber);
            }
        }

        /// <summary>
        /// cSys
        /// </summary>
        public string cSYSValue
        {
            get
            {
                return cSysValue;
            }

            set
            {
                // The central values are filled only when the reading has CentralErrorCode 0 and
                // is not tagged; otherwise they are reset to BLANK.
                SetProperty(ref cSysValue, value, () => this.cSYSValue);
            }
        }

        /// <summary>
        /// SYS
        /// </summary>
        public string SYSValue
        {
            get
            {
                return sysValue;
            }

            set
            {
                // Measured value, filled by UpdateBrachialData for any untagged reading, including
                // one with a nonzero CentralErrorCode.
                SetProperty(ref sysValue, value, () => this.SYSValue);
            }
        }

        /// <summary>
        /// Heart Rate
        /// </summary>
        public string HeartRateValue
        {
            get
            {
                return heartRateValue;
            }

            set
            {
                SetProperty(ref heartRateValue, value, () => this.HeartRateValue);                
            }
        }

        /// <summary>
        /// DIA
        /// </summary>
        public string DIAValue
        {
            get
            {
                return diaValue;
            }

            set
            {
                SetProperty(ref diaValue, value, () => this.DIAValue);
            }
        }

        /// <summary>
        /// cDIA
        /// </summary>
        public string cDIAValue
        {
            get
            {
                return cDiaValue;
            }

            set
            {
                SetProperty(ref cDiaValue, value, () => this.cDIAValue);
            }
        }

        /// <summary>
        /// cAIX
        /// </summary>
        public string AIxValue
        {
            get
            {
                return aIxValue;
            }

            set
            {
                SetProperty(ref aIxValue, value, () => this.AIxValue);
            }
        }

        /// <summary>
        /// cAIX@75
        /// </summary>
        public string AIx75Value
        {
            get
            {
                return aIx75Value;
            }

            set
            {
                SetProperty(ref aIx75Value, value, () => this.AIx75Value);
            }
        }

        /// <summary>
        /// AP
        /// </summary>
        public string APValue
        {
            get
            {
                return apValue;
            }

            set
            {
                SetProperty(ref apValue, value, () => this.APValue);
            }
        }

        /// <summary>
        /// PP
        /// </summary>
        public string cPPValue
        {
            get
            {
                return cppValue;
            }

            set
            {
                SetProperty(ref cppValue, value, () => this.cPPValue);
            }
        }

        /// <summary>
        /// cMAP
        /// </summary>
        public string cMAPValue
        {
            get
            {
                return cmapValue;
            }

            set
            {
                SetProperty(ref cmapValue, value, () => this.cMAPValue);
            }
        }

        /// <summary>
        /// Must be set before Save or Print is executed, because GenerateCharts asks it to fill
        /// both chart objects.
        /// </summary>
        public ICBPView CBPView { get; set; }

        /// <summary>
        /// Print button command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Save button command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CentralBPDataViewModel()
        {
            //Display blank values at startup
            SetBlankValueDisplay();

            // Both lambdas ignore the command parameter, and no can-execute predicate is passed
            // here; enabling is tracked separately by the two button flags.
            PrintCommand = new RelayCommand(p => ExecutePrintCommand());
            SaveCommand = new RelayCommand(p => ExecuteSaveCommand());

            // Buttons start enabled; GenerateCBPPageReport disables them while a report is being
            // built.
            SaveButtonEnabled = true;
            PrintButtonEnabled = true;
        }        

        /// <summary>
        /// Execute Save command.
        /// </summary>
        private void ExecuteSaveCommand()
        {
            // Builds the report and writes it as a PDF to a file chosen in a save dialog.
            GenerateCBPPageReport(ReportOutputType.File);
        }

        /// <summary>
        /// Execute Print command.
        /// </summary>
        private void ExecutePrintCommand()
        {
            // Builds the report and marks it for printing once the viewer finishes rendering.
            GenerateCBPPageReport(ReportOutputType.Print);
        }

        /// <summary>
        /// Update data on this page
        /// </summary>
        private void UpdateData()
        {
            // An Index of 0 shows as BLANK and any other index as its digits, e.g. 3 gives "3".
            CentralBPDataReadingNumber = LANDENEXCentralWaveformBPData.Index == 0 ? BLANK : LANDENEXCentralWaveformBPData.Index.ToString(); 


            // If central error code is set to 0 and the waveform is not tagged, 
            // then display waveform summary data values. Otherwise, display "--"
            if (LANDENEXCentralWaveformBPData.CentralErrorCode == 0 && LANDENEXCentralWaveformBPData.IsTagged == false)
            {
                // Measured values are filled first, then each central value is mapped the same
                // way: 0 gives BLANK, 9999 gives NC, and anything else gets its unit, e.g. a
                // CentralSystolic of 118 becomes "118 mmHg".
                UpdateBrachialData();

                ushort cs = LANDENEXCentralWaveformBPData.CentralSystolic;
                cSYSValue = cs == 0 ? BLANK : (cs.ToString() == INVALID9999 ? NC : cs.ToString() + UNIT);
                ushort cd = LANDENEXCentralWaveformBPData.CentralDaistolic;
                cDIAValue = cd == 0 ? BLANK : (cd.ToString() == INVALID9999 ? NC : cd.ToString() + UNIT); 
                // Both augmentation indexes take the percent suffix, e.g. 27 becomes "27%", while
                // AP, cPP and cMAP take the mmHg suffix.
                AIxValue = LANDENEXCentralWaveformBPData.CentralAugmentationIndex == 0 ? BLANK : (LANDENEXCentralWaveformBPData.CentralAugmentationIndex.ToString() == INVALID9999 ? NC : LANDENEXCentralWaveformBPData.CentralAugmentationIndex.ToString() + PERCENTAGE);
                AIx75Value = LANDENEXCentralWaveformBPData.CentralAugmentationIndex75 == 0 ? BLANK : (LANDENEXCentralWaveformBPData.CentralAugmentationIndex75.ToString() == INVALID9999 ? NC : LANDENEXCentralWaveformBPData.CentralAugmentationIndex75.ToString() + PERCENTAGE);
                APValue = LANDENEXCentralWaveformBPData.CentralAugmentationPressure == 0 ? BLANK : (LANDENEXCentralWaveformBPData.CentralAugmentationPressure.ToString() == INVALID9999 ? NC : LANDENEXCentralWaveformBPData.CentralAugmentationPressure.ToString() + UNIT);
                cPPValue = LANDENEXCentralWaveformBPData.CentralPulsePressure == 0 ? BLANK : (LANDENEXCentralWaveformBPData.CentralPulsePressure.ToString() == INVALID9999 ? NC : LANDENEXCentralWaveformBPData.CentralPulsePressure.ToString() + UNIT);
                ushort map = LANDENEXCentralWaveformBPData.CentralMeanAttrialPressure;
                cMAPValue = map == 0 ? BLANK : (map.ToString() == INVALID9999 ? NC : map.ToString() + UNIT);
                
            }
            else
            {
                //Display blank values for invalid error and tagged case
                SetBlankValueDisplay();

                //Update brachial data even though Central sys, dia and heartrate are not valid.
                if (LANDENEXCentralWaveformBPData != null && LANDENEXCentralWaveformBPData.IsTagged == false)
                {
                    // A reading with a nonzero CentralErrorCode but no tag still shows its
                    // measured SYS, DIA, heart rate and time; a tagged reading keeps only the
                    // blanks and the time set by SetBlankValueDisplay.
                    UpdateBrachialData();
                }
            }
        }

        /// <summary>
        /// Update Brachial Data
        /// </summary>
        private void UpdateBrachialData()
        {
            //Measured Sys
            ushort sys = LANDENEXCentralWaveformBPData.Systolic;
            // A Systolic of 0 shows BLANK, 9999 shows NC and 132 shows "132 mmHg"; Diastolic
            // follows the same rule. HeartRate below has no NC case: only 0 maps to BLANK, and any
            // other value gets the bpm suffix.
            SYSValue = sys == 0 ? BLANK : (sys.ToString() == INVALID9999 ? NC : sys.ToString() + UNIT);
            //Measured Dia
            ushort dia = LANDENEXCentralWaveformBPData.Diastolic;
            DIAValue = dia == 0 ? BLANK : (dia.ToString() == INVALID9999 ? NC : dia.ToString() + UNIT);
            //Measured HR
            HeartRateValue = (LANDENEXCentralWaveformBPData.HeartRate == 0) ? BLANK : LANDENEXCentralWaveformBPData.HeartRate.ToString() + UNITBPM;
            //Time and Date
            string sDate = String.Empty;
            // Seconds are dropped by the "hh:mm" format, so Hour 9, Min 5 and Sec 30 give "09:05".
            TimeSpan ts = new TimeSpan(LANDENEXCentralWaveformBPData.Hour, LANDENEXCentralWaveformBPData.Min, LANDENEXCentralWaveformBPData.Sec);
            string sTime = ts.ToString(@"hh\:mm");

            // The date part is built only when Year, Month and Day are all nonzero; otherwise
            // sDate stays empty and the text is the time followed by two spaces, e.g. "09:05  ".
            // The year goes through HelperFunctions.GetYear before the DateTime is built, and
            // ToShortDateString follows the current culture.
            if ((LANDENEXCentralWaveformBPData.Year != 0) && (LANDENEXCentralWaveformBPData.Month != 0) && (LANDENEXCentralWaveformBPData.Day != 0))
            {
                DateTime dt = new DateTime(HelperFunctions.GetYear(LANDENEXCentralWaveformBPData.Year), LANDENEXCentralWaveformBPData.Month, LANDENEXCentralWaveformBPData.Day);
                sDate = dt.ToShortDateString();
            }

            // Time comes first, with two spaces before the date; SetBlankValueDisplay builds the
            // same text so the two paths look identical.
            CentralBPDataDateTime = string.Format("{0}  {1}", sTime, sDate);
            
        }

        /// <summary>
        /// Aortic selection changed event fires when the Aortic
        /// waveform selection changes occur from either the UI or 
        /// via peak switching
        /// </summary>
        /// <param name="e"></param>
        public void OnLandenexCentralSelectionChanged(LandenexCentralWaveformEventArgs e)
        {
            // With no subscribers the call does nothing; it is public, so other code can also
            // raise the event with its own arguments.
            if (LandenexCentralSelectionChanged != null)
            {
                LandenexCentralSelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Resets all ten metric strings to BLANK but keeps the reading time and date when data is
        /// present, so a tagged or error reading still shows when it was taken. It is called from
        /// the constructor, where the data is null and CentralBPDataDateTime stays unset, and from
        /// UpdateData.
        /// </summary>
        private void SetBlankValueDisplay()
        {
            SYSValue = BLANK;
            cSYSValue = BLANK;
            DIAValue = BLANK;
            cDIAValue = BLANK;
            AIxValue = BLANK;
            AIx75Value = BLANK;
            APValue = BLANK;
            cPPValue = BLANK;
            cMAPValue = BLANK;
            HeartRateValue = BLANK;
            if(LANDENEXCentralWaveformBPData != null)
            {
                string sDate = String.Empty;
                // Same time and date text as UpdateBrachialData: "hh:mm", two spaces, and the
                // short date only when Year, Month and Day are all nonzero.
                TimeSpan ts = new TimeSpan(LANDENEXCentralWaveformBPData.Hour, LANDENEXCentralWaveformBPData.Min, LANDENEXCentralWaveformBPData.Sec);
                string sTime = ts.ToString(@"hh\:mm");

                if ((LANDENEXCentralWaveformBPData.Year != 0) && (LANDENEXCentralWaveformBPData.Month != 0) && (LANDENEXCentralWaveformBPData.Day != 0))
                {
                    DateTime dt = new DateTime(HelperFunctions.GetYear(LANDENEXCentralWaveformBPData.Year), LANDENEXCentralWaveformBPData.Month, LANDENEXCentralWaveformBPData.Day);
                    sDate = dt.ToShortDateString();
                }

                CentralBPDataDateTime = string.Format("{0}  {1}", sTime, sDate);
            }
        }


        #endregion

        #region Report Generation and PDF Save

        /// <summary>
        /// Localizes the Text on RDLC Report
        /// </summary>
        private void LocalizeCBPReport(XmlDocument xmlCBPPage)
        {

            // Each label is located by its Textbox name in the template, and its Value text is
            // replaced; the second argument to GetLocalizedValue is the default text passed for
            // that key.
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPReportTitle", "Value", localizationData.GetLocalizedValue("CBP_Report", "Pulse Wave Analysis Clinical Report", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientName", "Value", localizationData.GetLocalizedValue("Patient_Name", "Patient Name :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientID", "Value", localizationData.GetLocalizedValue("Patient_ID", "Patient ID :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientDOB", "Value", localizationData.GetLocalizedValue("Date_of_Birth", "Date of Birth :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientAge", "Value", localizationData.GetLocalizedValue("Age", "Age :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPReadling", "Value", localizationData.GetLocalizedValue("Reading", "Reading", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPSYS", "Value", localizationData.GetLocalizedValue("Brachial_SYS", "Brachial SYS", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPDIA", "Value", localizationData.GetLocalizedValue("Brachial_DIA", "Brachial DIA", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPHR", "Value", localizationData.GetLocalizedValue("HR", "HR", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcSYS", "Value", localizationData.GetLocalizedValue("cSYS", "cSYS", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcDIA", "Value", localizationData.GetLocalizedValue("c_DIA", "cDIA", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcAIX", "Value", localizationData.GetLocalizedValue("c_AIX", "cAIx", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcAIX75", "Value", localizationData.GetLocalizedValue("c_AIX_75", "cAIx@75", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcAP", "Value", localizationData.GetLocalizedValue("c_AP", "cAP", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcPP", "Value", localizationData.GetLocalizedValue("c_PP", "cPP", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcMAP", "Value", localizationData.GetLocalizedValue("c_MAP", "cMAP", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPhysician", "Value", localizationData.GetLocalizedValue("Physician", "Physician:", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblSign", "Value", localizationData.GetLocalizedValue("Signature", "Signature", typeof(Resources)));
            // The page footer reuses the CBP_Report key, so it always shows the same text as the
            // report title.
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPReportPageFooterTitle", "Value", localizationData.GetLocalizedValue("CBP_Report", "Pulse Wave Analysis Clinical Report", typeof(Resources)));
            string year = Assembly.GetExecutingAssembly().GetLinkerTime().Year.ToString();
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPReportCopyright", "Value", 
                    String.Format(localizationData.GetLocalizedValue("Copyright", "Copyright 1998 - {0} ElsaFen Medical, Inc.", typeof(Resources)), year));
            
        }

        /// <summary>
        /// Generate Central Measured Pulse Wave Analysis Report
        /// </summary>
        /// <param name="outPutType">Print or File</param>
        private void GenerateCBPPageReport(ReportOutputType outPutType)
        {
            // Disposes the viewer from the previous run before creating a fresh one, so each run
            // works with a viewer that carries only this run's RenderingComplete subscription.
            reportViewer?.Dispose();
            reportViewer = new ReportViewer();
            try
            {
                // The busy cursor and the disabled buttons mark a run in progress. The cursor is
                // restored in finally; the buttons are restored by ReportViewerRenderingComplete
                // or by the LocalProcessingException handler.
                SetBusyCursor(true);
                SaveButtonEnabled = false;
                PrintButtonEnabled = false;

                XmlDocument xmlPageBreak = new XmlDocument();
                // The template is read from the Reports folder under the application base
                // directory and edited only in memory; the file on disk is not changed.
                xmlPageBreak.Load(GetReportFullPath("CBPPage.rdlc"));

                //Localizes the content used in the RDLC Report
                LocalizeCBPReport(xmlPageBreak);

                //Configure Report Viewer forms to display report and save as a file
                reportViewer.Reset();
                reportViewer.ShowExportButton = true;
                reportViewer.ProcessingMode = ProcessingMode.Local;
                // External images must be enabled for the file-based logo parameters set by
                // SetImage to load.
                reportViewer.LocalReport.EnableExternalImages = true;
                // This handler opens the print dialog on print runs and re-enables both buttons.
                reportViewer.RenderingComplete += new RenderingCompleteEventHandler(ReportViewerRenderingComplete);
                
                //Update report fields
                SetTextboxValues(ref xmlPageBreak);

                //generate and add the chart image
                GenerateCharts(ref xmlPageBreak);

                //Replace XML Tags
                xmlPageBreak = ReplaceXmlTags(xmlPageBreak);

                //Display report
                using (var reader = new StringReader(xmlPageBreak.InnerXml))
                {
                    // The viewer receives the fully edited XML as a string, so labels, values,
                    // charts and tag replacement must all be done before this point. The logo
                    // parameters follow because SetParameters applies to the definition loaded
                    // here.
                    reportViewer.LocalReport.LoadReportDefinition(reader);
                }
                    

                //Load the ElsaFen and Device Logos
                SetImage("ReportLogoPath", new FileInfo("./Images/report.logo.jpg"));
                // The paths are relative, so they resolve against the current working directory; a
                // missing file is skipped and its parameter is left unset.
                SetImage("DeviceLogoPath", new FileInfo("./Images/device.logo.jpg"));

                // Switches the viewer to print layout and refreshes it, which renders the report
                // and leads to the RenderingComplete handler.
                reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                reportViewer.LocalReport.Refresh();
                reportViewer.RefreshReport();

                //Save pdf document
                if (outPutType == ReportOutputType.File)
                {
                    // The PDF is rendered before the dialog opens, so cancelling the dialog
                    // discards the bytes without writing anything.
                    Byte[] mybytes = reportViewer.LocalReport.Render("PDF");

                    using (SaveFileDialog sfd = new SaveFileDialog())
                    {
                        sfd.Filter = "*PDF files (*.pdf)|*.pdf";
                        sfd.FilterIndex = 2;
                        // RestoreDirectory resets the current directory after the dialog closes,
                        // which keeps the relative ./Images logo paths of later runs resolving as
                        // before.
                        sfd.RestoreDirectory = true;

                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            FileInfo fileInfo = new FileInfo(sfd.FileName);
                            // Only an existing file is probed; if another process holds it open, a
                            // message is shown and nothing is written.
                            if (fileInfo.Exists && IsFileLocked(fileInfo))
                            {
                                WpfMessageBox.Show(localizationData.GetLocalizedValue("CentralFileReportOpen", "Cannot save the file. Please check if file is open.", typeof(Resources)));
                            }
                            else
                            {
                                // FileMode.Create overwrites an existing unlocked file and
                                // truncates it to the length of the new PDF.
                                using (FileStream fs = new FileStream(sfd.FileName, FileMode.Create))
                                {
                                    fs.Write(mybytes, 0, mybytes.Length);
                                    fs.Close();
                                }
                            }
                        }
                    }
                }
                else if (outPutType == ReportOutputType.Print)
                {
                    // Printing is deferred: the flag tells ReportViewerRenderingComplete to open
                    // the print dialog once the refreshed report has rendered.
                    printReport = true;
                }
            }
            catch (LocalProcessingException ex)
            {
                // Report processing errors are the one case handled here: the user sees a message,
                // both buttons are re-enabled, and the exception is logged under the logged-in
                // user name, or "AppDefault" when no user is logged in.
                WpfMessageBox.Show(localizationData.GetLocalizedValue("CBP_Report_Error", "An error occurred during CBP report processing. Please try again", typeof(Resources)));
                SaveButtonEnabled = true;
                PrintButtonEnabled = true;
                //Log the error
                string userName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.WriteException(userName, ex);
            }
            catch (LANDENEXModelException)
            {
                throw;  //Do not overwrite prism model exception type with ViewModelException
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);  //rethrow exception as ViewModelException
            }
            finally
            {
                // Runs on every path, including the rethrows, so the busy cursor is cleared on
                // success and on failure.
                SetBusyCursor(false);
            }
        }

        /// <summary>
        /// Replaces xml tags with the patient program data
        /// </summary>
        /// <param name="xmlDocument">original xml</param>
        /// <returns>XML Document</returns>
        private XmlDocument ReplaceXmlTags(XmlDocument xmlDocument)
        {
            // The service replaces patient program tags in the XML text, and the result is parsed
            // into a new document. The textbox values and chart images written earlier survive
            // because they are part of InnerXml.
            var service = new XMLTagsReplacerService();

            string replacedContent = service.ReplaceXmlTags(ABPStudyDataHelper.Instance.LANDENEXPatientProgram, xmlDocument.InnerXml);
            XmlDocument result = new XmlDocument();
            // LoadXml throws if the replaced text is not well-formed XML; GenerateCBPPageReport
            // wraps that as a view-model exception.
            result.LoadXml(replacedContent);
            return result;
        }

        private void SetImage(string parameterName, FileInfo file)
        {
            if (file.Exists)
            {
                reportViewer.LocalReport.SetParameters(new ReportParameter(parameterName, "file://" + file.FullName));
            }
        }

        /// <summary>
        /// Runs for each rendering of the current viewer. On a print run with no rendering
        /// exception, it clears printReport first and then opens the print dialog; in either case
        /// both buttons are re-enabled afterwards.
        /// </summary>
        private void ReportViewerRenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            try
            {
                if (printReport && e.Exception == null)
                {
                    printReport = false;
                    reportViewer.PrintDialog();
                }

                SaveButtonEnabled = true;
                PrintButtonEnabled = true;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);  //rethrow exception as ViewModelException
            }
        }

        /// <summary>
        /// Check if a file is locked.
        /// </summary>
        /// <returns>true if the file is locked, false otherwise.</returns>
        private bool IsFileLocked(FileInfo file)
        {
            try
            {
                // Opening for read and write with FileShare.None fails with IOException while any
                // other handle is open, and the stream is closed at once on success. Other
                // failures, such as missing access rights, are not caught here and reach the
                // caller.
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// Set textbox values
        /// </summary>
        /// <param name="xmlCBPPage">cbp part for viewer</param>
        private void SetTextboxValues(ref XmlDocument xmlCBPPage)
        {
            // Patient fields come from the shared ABPStudyDataHelper instance; with no patient
            // program, all six patient textboxes are set to empty text.
            var patientProgramData = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;

            if (patientProgramData != null)
            {
                // The name order is last, first, middle, separated by single spaces, e.g. "Last
                // First Middle"; an empty middle name leaves a trailing space.
                string patientName = string.Format("{0} {1} {2}", patientProgramData.PatientLastName, patientProgramData.PatientFirstName, patientProgramData.PatientMiddleName);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientName", "Value", patientName);

                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientID", "Value", patientProgramData.ExternalPatientID);

                // Study Date formatting is culture neutral as the value stored in DB is always in EN-US culture.
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtStudyDate", "Value", HelperFunctions.StringToDate(patientProgramData.StudyStartDateDate).ToShortDateString());

                if (!string.IsNullOrEmpty(patientProgramData.BirthDate))
                {
                    DateTime birthDate;
                    // The birth date is parsed with the current thread culture. A parse failure or
                    // DateTime.MinValue leaves the DOB empty, as does a null or empty string.
                    if (DateTime.TryParse(patientProgramData.BirthDate, Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out birthDate) && birthDate != DateTime.MinValue)
                    {
                        ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", birthDate.ToShortDateString());
                    }
                    else
                    {
                        ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", string.Empty);
                    }
                }
                else
                {
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", string.Empty);
                }

                // An Age of 0 or below prints the localized N/A text instead of a number.
                if (patientProgramData.Age > 0)
                {
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientAge", "Value", patientProgramData.Age.ToString());
                }
                else
                {
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientAge", "Value", localizationData.GetLocalizedValue("Not_Applicable", "N/A", typeof(Resources)));
                }

                string gender = string.Empty;
                // Gender is lower-cased and compared with three values; any other value prints as
                // empty text.
                if (patientProgramData.Gender.ToLower().Equals("prefernottosay"))
                {
                    gender = localizationData.GetLocalizedValue("Prefer_Not_To_Say", "Prefer not to say", typeof(Resources));
                }
                else if (patientProgramData.Gender.ToLower().Equals("male"))
                {
                    gender = localizationData.GetLocalizedValue("Male", "Male", typeof(Resources));
                }
                else if (patientProgramData.Gender.ToLower().Equals("female"))
                {
                    gender = localizationData.GetLocalizedValue("Female", "Female", typeof(Resources));
                }

                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientGender", "Value", gender);
            }
            else
            {
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientName", "Value", string.Empty);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientID", "Value", string.Empty);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtStudyDate", "Value", string.Empty);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", string.Empty);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientAge", "Value", string.Empty);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientGender", "Value", string.Empty);
            }

            // Measurement values are the display strings already on this view model, so the report
            // shows exactly what UpdateData last produced, including "--" and NC.
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPSYS", "Value", SYSValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPDIA", "Value", DIAValue);
            // The reading line is "#", the reading number, a space and the time and date text,
            // e.g. "#3 09:05  " followed by the date.
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPReadling", "Value", "#" + CentralBPDataReadingNumber + " " + CentralBPDataDateTime);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPHR", "Value", HeartRateValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcSYS", "Value", cSYSValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcDIA", "Value", cDIAValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcAIX", "Value", AIxValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcAIX75", "Value", AIx75Value);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcAP", "Value", APValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcPP", "Value", cPPValue);
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcMAP", "Value", cMAPValue);
        }

        /// <summary>
        /// Generate charts
        /// </summary>
        /// <param name="xmlPageBreak">Reference of page break</param>
        private void GenerateCharts(ref XmlDocument xmlPageBreak)
        {
            #region Average BP Waveform
            // Each chart is a fresh TChart set to 2D with no legend or zoom. It is filled by
            // CBPView, exported at a fixed size and written into the template as base64 image
            // data.
            TChart objAverageChart = new TChart();
            
            //Removing Bars
            objAverageChart.Aspect.View3D = false;
            objAverageChart.Legend.Visible = false;
            objAverageChart.Zoom.Allow = false;
            // CBPView adds the waveform series to this chart; the header is set afterwards, so it
            // replaces any header text the view applied.
            CBPView.GetAverageWaveformImage(objAverageChart);
            objAverageChart.Header.Text = localizationData.GetLocalizedValue("AverageCentralWaveformHeader", "Average Central Waveform", typeof(Resources));

            string base64String = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                // The average chart is exported at 500 by 380 pixels, twice the height of the
                // brachial chart's 190.
                objAverageChart.Export.Image.Bitmap.Width = 500;
                objAverageChart.Export.Image.Bitmap.Height = 380;
                objAverageChart.Export.Image.Bitmap.Save(ms);
                // MemoryToBase64 rewinds the stream itself, because saving the bitmap leaves the
                // position at the end.
                base64String = MemoryToBase64(ms);
            }
            // Series and axis labels are cleared only after the image has been captured, so the
            // exported bytes are unaffected.
            objAverageChart.Series.RemoveAllSeries();
            objAverageChart.Series.Clear();
            objAverageChart.Axes.Bottom.Labels.Items.Clear();
            // Replace chart images
            XmlNodeList nodeList = xmlPageBreak.GetElementsByTagName("ImageData");
            // Every ImageData element is scanned, and only those whose parent's Name attribute is
            // Dummy_AvgCentral receive the new image; each parent must carry a Name attribute for
            // this lookup. Nothing is written if the export produced no data.
            if (nodeList != null && nodeList.Count > 0 && !string.IsNullOrEmpty(base64String))
            {
                foreach (XmlNode node in nodeList)
                {
                    if (node.ParentNode != null && node.ParentNode.Attributes["Name"].Value == "Dummy_AvgCentral")
                    {
                        node.InnerXml = base64String;
                    }
                }
            }
            #endregion

            #region Measured Brachial Waveform
            TChart objMeasureChart = new TChart();

            //Removing Bars
            objMeasureChart.Aspect.View3D = false;
            objMeasureChart.Legend.Visible = false;
            objMeasureChart.Zoom.Allow = false;
            CBPView.GetMeasureBrachialImage(objMeasureChart);
            objMeasureChart.Header.Text = localizationData.GetLocalizedValue("MeasuredBrachialWaveformHeader", "Measured Brachial Waveform", typeof(Resources));
            using (MemoryStream ms = new MemoryStream())
            {
                objMeasureChart.Export.Image.Bitmap.Width = 500;
                objMeasureChart.Export.Image.Bitmap.Height = 190;
                objMeasureChart.Export.Image.Bitmap.Save(ms);
                // base64String is reused and now holds the brachial image, which the same scan
                // writes into elements under Dummy_MeasureBrachial.
                base64String = MemoryToBase64(ms);
            }
            objMeasureChart.Series.RemoveAllSeries();
            objMeasureChart.Series.Clear();
            objMeasureChart.Axes.Bottom.Labels.Items.Clear();
            // The node list is fetched again by tag name, and the images written by the first
            // region are left alone because their parents carry a different name.
            nodeList = xmlPageBreak.GetElementsByTagName("ImageData");
            if (nodeList != null && nodeList.Count > 0 && !string.IsNullOrEmpty(base64String))
            {
                foreach (XmlNode node in nodeList)
                {
                    if (node.ParentNode != null && node.ParentNode.Attributes["Name"].Value == "Dummy_MeasureBrachial")
                    {
                        node.InnerXml = base64String;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Converts the given memory stream to base64 string
        /// </summary>
        /// <param name="imageStream">Image in memory</param>
        /// <returns>Base64 String</returns>
        private string MemoryToBase64(MemoryStream imageStream)
        {
            try
            {
                // The stream is rewound to 0 before reading, because Bitmap.Save left the position
                // at the end; a single Read then copies all of it. For example, a 40,000-byte
                // image gives 53,336 base64 characters.
                byte[] memoryByteArray = new byte[imageStream.Length];
                imageStream.Seek(0, SeekOrigin.Begin);
                imageStream.Read(memoryByteArray, 0, (int)imageStream.Length);
                return Convert.ToBase64String(memoryByteArray);
            }
            catch (LANDENEXModelException)
            {
                throw;  //Do not overwrite prism model exception type with ViewModelException
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);  //rethrow exception as ViewModelException
            }
        }

        /// <summary>
        /// Gets the report full path with file name
        /// </summary>
        /// <param name="reportName">File name</param>
        /// <returns>Full file path</returns>
        private string GetReportFullPath(string reportName)
        {
            // The path is built from the application base directory, giving the base directory,
            // then Reports, then the file name; unlike the logo paths, it does not depend on the
            // current working directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", reportName);
        }

        /// <summary>
        /// Modifies the rdlc file for the given text
        /// </summary>
        /// <param name="rdlcXmlDocument">RDLC XML Document</param>
        /// <param name="xmlNodeType">Type of xml node</param>
        /// <param name="xmlNodeProperty">Xml node contains properties</param>
        /// <param name="ActualTagName">Rdlc actual tag name</param>
        /// <param name="Value">new value to the tag</param>
        private void ModifyRdlc(ref XmlDocument rdlcXmlDocument, string xmlNodeType, string xmlNodeProperty, string ActualTagName, string Value)
        {
            try
            {
                // Edits the document in place, and the reference passed by ref is never
                // reassigned. Only elements in the report-definition namespace registered below
                // are matched, so with the Textbox type the XPath returns every Textbox in the
                // report.
                var nsmgr = new XmlNamespaceManager(rdlcXmlDocument.NameTable);
                nsmgr.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
                nsmgr.AddNamespace("reportDefinition", "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition");

                // An element with attributes matches when its first attribute's value equals
                // xmlNodeProperty, e.g. a Textbox whose first attribute is its name
                // "lblPatientName".
                var nodeList = rdlcXmlDocument.SelectNodes("//reportDefinition:" + xmlNodeType, nsmgr);
                if (nodeList != null)
                {
                    foreach (XmlNode xmlNode in nodeList)
                    {
                        if (xmlNode.Attributes.Count > 0)
                        {
                            // Children are searched in order: a child named ActualTagName, then
                            // the first child of a Visibility or PageBreak element, then, for
                            // Value, a walk down through Paragraphs.
                            if (xmlNode.Attributes[0].Value == xmlNodeProperty)   // searching for node with appropriate value
                            {
                                int count = xmlNode.ChildNodes.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    // For nodes having child nodes
                                    if (xmlNode.ChildNodes[i].Name == ActualTagName)
                                    {
                                        xmlNode.ChildNodes[i].InnerText = Value;
                                        break;
                                    }
                                    // For Hidden property of Checkbox(rectangle) in RDLC
                                    else if (xmlNode.ChildNodes[i].Name == "Visibility" && xmlNode.ChildNodes[i].FirstChild.Name == ActualTagName)
                                    {
                                        xmlNode.ChildNodes[i].FirstChild.InnerText = Value;
                                        break;
                                    }
                                    // For Hidden property of Chart in RDLC
                                    else if (xmlNode.ChildNodes[i].Name == "PageBreak" && xmlNode.ChildNodes[i].FirstChild.Name == ActualTagName)
                                    {
                                        xmlNode.ChildNodes[i].FirstChild.InnerText = Value;
                                        break;
                                    }
                                    // For nodes having child nodes and Paragraph tag having value as child nodes
                                    else if (xmlNode.ChildNodes[i].Name == "Paragraphs" && ActualTagName == "Value")
                                    {
                                        // For Value, the walk follows the Paragraphs, Paragraph,
                                        // TextRuns, TextRun, Value nesting. Each level first looks
                                        // for a child named ActualTagName and otherwise descends
                                        // into children that have their own children.
                                        int cnt = xmlNode.ChildNodes[i].ChildNodes.Count;
                                        for (int j = 0; j < cnt; j++)
                                        {
                                            if (xmlNode.ChildNodes[i].ChildNodes[j].Name == ActualTagName)
                                            {
                                                xmlNode.ChildNodes[i].ChildNodes[j].InnerText = Value;
                                                break;
                                            }
                                            else if (xmlNode.ChildNodes[i].ChildNodes[j].HasChildNodes)
                                            {
                                                int ccnt = xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes.Count;
                                                for (int k = 0; k < ccnt; k++)
                                                {
                                                    if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == ActualTagName)
                                                    {
                                                        xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText = Value;
                                                        break;
                                                    }
                                                    else if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].HasChildNodes)
                                                    {
                                                        int cccnt = xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes.Count;
                                                        for (int l = 0; l < cccnt; l++)
                                                        {
                                                            // At this level, if the first child is a TextRun,
                                                            // that TextRun's first child receives the value
                                                            // whatever its name, and the scan of this level
                                                            // stops.
                                                            if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[0].Name == "TextRun")
                                                            {
                                                                xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[0].ChildNodes[0].InnerText = Value;
                                                                break;
                                                            }
                                                            else if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].HasChildNodes)
                                                            {
                                                                int ccccnt = xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes.Count;
                                                                for (int m = 0; m < ccccnt; m++)
                                                                {
                                                                    if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes[m].Name == ActualTagName)
                                                                    {
                                                                        xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes[m].InnerText = Value;
                                                                        break;
                                                                    }
                                                                    else if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes[m].HasChildNodes)
                                                                    {
                                                                        int endCount = xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes[m].ChildNodes.Count;
                                                                        int innercount = 0;
                                                                        while (innercount < endCount)
                                                                        {
                                                                            if (xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes[m].ChildNodes[innercount].Name == ActualTagName)
                                                                            {
                                                                                xmlNode.ChildNodes[i].ChildNodes[j].ChildNodes[k].ChildNodes[l].ChildNodes[m].ChildNodes[innercount].InnerText = Value;
                                                                                break;
                                                                            }
                                                                            innercount++;
                                                                        }
                                                                    }
                                                                } //Close for 
                                                            }
                                                        }// ccccnt
                                                    }
                                                }// ccount
                                            }
                                        }
                                    }
                                } 
                                // After the first matching element is handled, the outer loop
                                // stops, so only one element per name is changed even if the name
                                // repeats.
                                break;
                            }
                        }
                        else if (xmlNode.Name == ActualTagName)
                        {
                            // Elements without attributes are changed only if their own name
                            // equals ActualTagName, and the loop then continues past them.
                            xmlNode.InnerText = Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a label or value that cannot be written
                // keeps its template text and report generation continues.
                string userName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.WriteException(userName, ex);
            }
        }

        public void Dispose()
        {
            // Releases the last report viewer if one was created; a generation run after this call
            // creates a new one.
            reportViewer?.Dispose();
        }

        #endregion

        /// <summary>
        /// Report output target
        /// </summary>
        public enum ReportOutputType
        {
            /// <summary>
            /// Print waits for rendering and then opens the print dialog; File renders a PDF and
            /// writes it to a chosen path.
            /// </summary>
            Print = 0,
            File = 1,
        }
    }
}
