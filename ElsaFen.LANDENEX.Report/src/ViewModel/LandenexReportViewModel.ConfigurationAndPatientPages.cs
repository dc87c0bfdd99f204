/*
 * Builds two sub reports, the monitor configuration page and the patient information page, by
 * loading each RDLC template as an XmlDocument and writing text into its named Textboxes. Both
 * builders take the same path: load the template, update its language tag, localize labels, fill
 * values from the shared ABPStudyDataHelper.Instance data, add a Chinese font when needed, run
 * ReplaceXmlTags, then register the XML with _rptViewer.LocalReport under the sub report name. The
 * patient page also reads _landenexPhysician and report configuration flags. Model exceptions pass
 * through unchanged; any other exception is wrapped in LANDENEXViewModelException.
 */
namespace ElsaFen.LANDENEX.Report.ViewModel
{
    #region Assembly directives

    using Converter;
    using Localization;
    using Microsoft.Reporting.WinForms;
    using Model;
    using Properties;
    using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.ViewModelHelper;
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Xml;

    #endregion

    /// <summary>
    /// Generates landenex report.
    /// </summary>
    /// <remarks>Every public method should throw only LANDENEXViewModelException</remarks>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// To generate the Monitor Configuration sub report
        /// </summary>
        private void SetMonitorSystemConfigurationSubReport()
        {
            // Model exceptions are rethrown as they are. Every other failure, such as an
            // unreadable or malformed template file or a null reference while reading the study
            // data, surfaces as LANDENEXViewModelException, as the class remarks require.
            try
            {
                XmlDocument loadRdlc = new XmlDocument();
                // GetReportFullPath resolves the template file name. XmlDocument.Load throws if
                // the file cannot be read or parsed, and that exception lands in the generic catch
                // below.
                loadRdlc.Load(GetReportFullPath("MonitorConfigurationPage.rdlc"));

                if (loadRdlc != null)
                {
                    // Language tag and label localization run first. All later writes work in
                    // place on this same loadRdlc document.
                    UpdateLanguageTagInRDLC(loadRdlc);

                    //Localize all labels
                    LocalizeMonitorConfigurationPage(loadRdlc);

                    // When there are no monitor settings, none of the value Textboxes below is
                    // written. The time period and dose sequence counts are skipped too, because
                    // they sit inside this block.
                    if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings != null)
                    {
                        // Each call names a Textbox, the property to set and the text. Null string
                        // settings are turned into string.Empty here, while Version, MaxPressure
                        // and MinTimeBetweenReading further down are passed as they are.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtMonitorType", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DeviceModel != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DeviceModel : string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtSerialNumber", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DeviceSerialNumber != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DeviceSerialNumber : string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtFirmwareVersionBP", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.FirmwareVersionBP != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.FirmwareVersionBP : string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtFirmwareVersionCBP", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.FirmwareVersionCBP != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.FirmwareVersionCBP : string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtFirmwareVersionUI", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.FirmwareVersionUI != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.FirmwareVersionUI : string.Empty);
                        // ApplicationVersion comes from this view model, not from the monitor
                        // settings.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtAccuWinProVersion", "Value", this.ApplicationVersion != null ? this.ApplicationVersion : string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtSoftwareVersion", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.Version);
                        // A flag stored as a string counts as on only when it is exactly "1". Any
                        // other value, including null or "0", shows the localized OFF text.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtStartStudy5Min", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.StartStudyInFiveMinutes == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtSphygmoCor", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.SphygmoCor == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtMaxPressure", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.MaxPressure);
                        // IntervalType "0" selects the Fixed interval label. Every other value,
                        // null included, falls through to Standard.
                        this.ModifyRdlc(ref loadRdlc, "Textbox", "txtIntervals", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IntervalType == "0" ? IntervalDto.Fixed.Value : IntervalDto.Standard.Value);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtMinTimeBetReadings", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.MinTimeBetweenReading);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtRetryAttempts", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.RetryAttempts == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        // These two settings are booleans rather than "1"/"0" strings, so they map
                        // straight to ON or OFF.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtManualReadings", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsManualReadingSelected ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtBrachialBPOnly", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsBrachialBloodPressureSelected ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));

                        // Central is selected
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtBrachialBPVSCentralBP", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsCentralBloodPressureSelected ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtAudibleEvents", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.AudibleAlerts == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        // txtEventMarkings and txtDayNightButton get plain ON/OFF here.
                        // SetConfigurationPageForEventAndDayNightButtons, called after this block,
                        // writes txtEventMarkings and txtBrachialBPVSCentralBP again with combined
                        // wording and sets the day/night pair hidden.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtEventMarkings", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.EventMarking == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtDisplayResults", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DisplayResults == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtDayNightButton", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DayNightButton == "1" ? this._localization.GetLocalizedValue("ON", "ON", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)) : this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
                        // The quality control figures are written only when the flag string is
                        // exactly "True". The comparison is case-sensitive, so "true" or "1"
                        // leaves the five QC Textboxes unwritten.
                        if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsQualityControlAdded == "True")
                        {
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtQCReviewPeriodStart", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.QCReviewPeriodStart);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtQCReviewPeriodEnd", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.QCReviewPeriodEnd);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtScheduledReadingsCaptured", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.ReadingCapturePercent);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtReadingsCapturedPerHr", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.ReadingCapturePerHour);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtHrsContainReadings", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.HoursReading);
                        }

                        //For Time Period here
                        if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods != null && ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count > 0)
                        {
                            // The count is written only when there is at least one additional time
                            // period; a null or empty list leaves the Textbox unwritten. For three
                            // periods the text is "3".
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtNoOfTimePeriods", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count.ToString());
                        }

                        //For Dosages here
                        if (ABPStudyDataHelper.Instance.DosageResponseSequences != null && ABPStudyDataHelper.Instance.DosageResponseSequences.Count > 0)
                        {
                            // Dose response sequences come from ABPStudyDataHelper.Instance
                            // directly, not from the patient program. They follow the same rule: a
                            // count is written only when the list has entries.
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtDoseRespSequencesCount", "Value", ABPStudyDataHelper.Instance.DosageResponseSequences.Count.ToString());
                        }
                    }

                    // Runs even when MonitorConfigurationSettings is null. In that case it still
                    // rewrites the two labels and hides the day/night pair, but writes no values.
                    SetConfigurationPageForEventAndDayNightButtons(ref loadRdlc);

                    // Add fonts for chinese.
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref loadRdlc, "SimSun");
                    }

                    // ReplaceXmlTags returns a document that replaces loadRdlc. Its InnerXml, not
                    // that of the earlier document, is what the viewer receives.
                    loadRdlc = ReplaceXmlTags(loadRdlc);
                    using (StringReader reader = new StringReader(loadRdlc.InnerXml))
                    {
                        // The definition is read from the reader while the using block still holds
                        // it open. The name passed here is the sub report name under which the
                        // main report looks up this definition.
                        _rptViewer.LocalReport.LoadSubreportDefinition("MonitorConfigurationPage", reader);
                    }
                    // Only drops the local reference; the viewer has already read the definition
                    // from the string.
                    loadRdlc = null;
                }
            }
            catch (LANDENEXModelException)
            {
                // Exceptions already raised by the model layer keep their type instead of being
                // wrapped a second time.
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// Rewrites the measurement type and event marking Textboxes of an already loaded monitor
        /// configuration page, and relabels rows so that one line describes both buttons. The
        /// document is taken by ref and passed on by ref to every ModifyRdlc call.
        /// </summary>
        private void SetConfigurationPageForEventAndDayNightButtons(ref XmlDocument xmlMonitorConfigurationPage)
        {
            //Label event and DayNight Toggle Buttons
            ModifyRdlc(ref xmlMonitorConfigurationPage, "Textbox", "lblBrachialBPVSCentralBP", "Value", this._localization.GetLocalizedValue("Selected_Measurement_Label", "Selected_Measurement_Label", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
            // The event markings label becomes a button configuration label. The separate
            // day/night label and value are hidden, because the combined text written below covers
            // both buttons.
            ModifyRdlc(ref xmlMonitorConfigurationPage, "Textbox", "lblEventMarkings", "Value", this._localization.GetLocalizedValue("Button_Configuration_Label", "Button_Configuration_Label", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));
            ModifyRdlc(ref xmlMonitorConfigurationPage, "Textbox", "lblDayNightButton", "Hidden", "true");
            ModifyRdlc(ref xmlMonitorConfigurationPage, "Textbox", "txtDayNightButton", "Hidden", "true");

            // Without settings, only the label changes and the hiding above are applied. With
            // settings, a selected central measurement shows the brachial-and-central text, and
            // otherwise the brachial-only text.
            if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings != null)
            {
                //Measurement Type
                ModifyRdlc(ref xmlMonitorConfigurationPage, "Textbox", "txtBrachialBPVSCentralBP", "Value",
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsCentralBloodPressureSelected ? this._localization.GetLocalizedValue("Brachial_and_Central", "Brachial_and_Central", typeof(ElsaFen.LANDENEX.Report.Properties.Resources))
                    : this._localization.GetLocalizedValue("BP_Type_Brachial", "BP_Type_Brachial", typeof(ElsaFen.LANDENEX.Report.Properties.Resources)));

                // Event Markings 
                var bButtonConfigType = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.EventMarking == "1";
                // Each flag counts as set only when its string is exactly "1". The four
                // combinations pick one text: both on gives the event and day/night option, event
                // only gives the event option, day/night only gives the day/night option, and
                // neither gives OFF.
                var bDayNightOn = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DayNightButton == "1";
                string buttonType;

                if (bButtonConfigType && bDayNightOn)
                {
                    buttonType = this._localization.GetLocalizedValue("Event_Markings_Options_Event_And_DayNight", "Event_Markings_Options_Event_And_DayNight", typeof(ElsaFen.LANDENEX.Report.Properties.Resources));
                }
                else if (bButtonConfigType)
                {
                    buttonType = this._localization.GetLocalizedValue("Event_Markings_Options_Event", "Event_Markings_Options_Event", typeof(ElsaFen.LANDENEX.Report.Properties.Resources));
                }
                else if (bDayNightOn)
                {
                    buttonType = this._localization.GetLocalizedValue("Event_Markings_Options_DayNight", "Event_Markings_Options_DayNight", typeof(ElsaFen.LANDENEX.Report.Properties.Resources));
                }
                else
                {
                    buttonType = this._localization.GetLocalizedValue("OFF", "OFF", typeof(ElsaFen.LANDENEX.Report.Properties.Resources));
                }

                // Writes the same Textbox that SetMonitorSystemConfigurationSubReport filled
                // earlier with plain ON/OFF.
                ModifyRdlc(ref xmlMonitorConfigurationPage, "Textbox", "txtEventMarkings", "Value", buttonType);
            }

        }

        /// <summary>
        /// To generate the Patient Information sub report
        /// </summary>
        private void SetPatientInformationSubReport()
        {
            // Same exception handling as the configuration page: model exceptions pass through,
            // and any other exception is wrapped.
            try
            {
                XmlDocument loadRdlc = new XmlDocument();
                // Loading fails the same way as for the configuration template, through an
                // exception that reaches the generic catch.
                loadRdlc.Load(GetReportFullPath("PatientInformationPage.rdlc"));

                if (loadRdlc != null)
                {
                    UpdateLanguageTagInRDLC(loadRdlc);

                    //Localize all labels
                    LocalizePatientInformationPage(loadRdlc);

                    // With no patient program, the five demographic Textboxes are explicitly given
                    // empty text.
                    if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null)
                    {
                        // The address joins the non-empty parts in a fixed order: Address1,
                        // Address2, Address3, City, State, PostalCode, Country. Each part after
                        // Address1 is preceded by ", ". For Address1 "A", City "B", Country "C"
                        // and the rest empty, the result is "A, B, C".
                        string strStreetAddress = string.Empty;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Address1))
                            strStreetAddress = strStreetAddress + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Address1;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Address2))
                            strStreetAddress = strStreetAddress + ", " + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Address2;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Address3))
                            strStreetAddress = strStreetAddress + ", " + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Address3;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.City))
                            strStreetAddress = strStreetAddress + ", " + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.City;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.State))
                            strStreetAddress = strStreetAddress + ", " + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.State;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PostalCode))
                            strStreetAddress = strStreetAddress + ", " + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PostalCode;
                        if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Country))
                            strStreetAddress = strStreetAddress + ", " + ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Country;

                        ModifyRdlc(ref loadRdlc, "Textbox", "txtAddress", "Value", strStreetAddress);
                        // A null or empty phone, race, height or weight is written as
                        // string.Empty. Height and weight are strings and are passed without any
                        // unit or formatting.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtTelephone", "Value", System.String.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Phone1) ? string.Empty : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Phone1);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtRace", "Value", System.String.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Race) ? string.Empty : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Race);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtHeight", "Value", System.String.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Height) ? string.Empty : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Height);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtWeight", "Value", System.String.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Weight) ? string.Empty : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Weight);
                    }
                    else
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtAddress", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtTelephone", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtRace", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtHeight", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtWeight", "Value", string.Empty);
                    }

                    // Each of the four report detail flags from LandenexConfiguration decides
                    // whether physician text is shown. When a flag is off, the Textbox is
                    // explicitly given empty text.
                    if (AppConfig.LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.IsPatientHistory)
                    {
                        // _landenexPhysician and its LandenexPhysicianDetail are read only in the
                        // branches whose flag is on.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtHistory", "Value", this._landenexPhysician.LandenexPhysicianDetail.History);
                    }
                    else
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtHistory", "Value", string.Empty);
                    }

                    if (AppConfig.LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.IsMedications)
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtCurrentMedication", "Value", this._landenexPhysician.LandenexPhysicianDetail.PatientCurrentMedication);
                    }
                    else
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtCurrentMedication", "Value", string.Empty);
                    }

                    if (AppConfig.LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.IsPhysicianInterpretation)
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtPhysInterPretation", "Value", this._landenexPhysician.LandenexPhysicianDetail.PhysicianInterpretation);
                    }
                    else
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtPhysInterPretation", "Value", string.Empty);
                    }

                    if (AppConfig.LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.IsTestReason)
                    {
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtReasonTest", "Value", this._landenexPhysician.LandenexPhysicianDetail.Reason);

                        // Reason is first written as stored, then compared with the English text
                        // using String.Equals, which is ordinal and case-sensitive. Only on an
                        // exact match is it rewritten with localized wording and the clinic rows
                        // made visible. A null Reason throws here and reaches the caller as
                        // LANDENEXViewModelException.
                        if (this._landenexPhysician.LandenexPhysicianDetail.Reason.Equals("Suspected White Coat Hypertension"))
                        {
                            string suspectedWhiteCoatHypertension = this._localization.GetLocalizedValue("ReasonSuspectedWhiteCoat", "Suspected White Coat Hypertension", typeof(ElsaFen.LANDENEX.Report.Properties.Resources));
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtReasonTest", "Value", suspectedWhiteCoatHypertension);

                            // Labels and lines are unhidden before their values are filled. Three
                            // in-clinic lines and two out-of-clinic lines come from
                            // _landenexPhysician.
                            ModifyRdlc(ref loadRdlc, "Textbox", "lblPatientInfoInclinic", "Hidden", "false");
                            ModifyRdlc(ref loadRdlc, "Textbox", "lblPatientInfoOutclinic", "Hidden", "false");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine1", "Hidden", "false");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine2", "Hidden", "false");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine3", "Hidden", "false");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine1", "Hidden", "false");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine2", "Hidden", "false");

                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine1", "Value", this._landenexPhysician.InClinic1);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine2", "Value", this._landenexPhysician.InClinic2);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine3", "Value", this._landenexPhysician.InClinic3);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine1", "Value", this._landenexPhysician.OutClinic1);
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine2", "Value", this._landenexPhysician.OutClinic2);
                        }
                        else
                        {
                            // Any other reason hides both clinic labels and all five lines,
                            // without writing their values.
                            ModifyRdlc(ref loadRdlc, "Textbox", "lblPatientInfoInclinic", "Hidden", "true");
                            ModifyRdlc(ref loadRdlc, "Textbox", "lblPatientInfoOutclinic", "Hidden", "true");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine1", "Hidden", "true");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine2", "Hidden", "true");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine3", "Hidden", "true");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine1", "Hidden", "true");
                            ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine2", "Hidden", "true");
                        }
                    }
                    else
                    {
                        // With the test reason flag off, the reason and the five clinic lines get
                        // empty text. No Hidden property is set in this branch, so the two clinic
                        // labels keep the template's visibility.
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtReasonTest", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine1", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine2", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtInClinLine3", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine1", "Value", string.Empty);
                        ModifyRdlc(ref loadRdlc, "Textbox", "txtOutClinLine2", "Value", string.Empty);
                    }

                    // Add fonts for chinese.
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        // Same Chinese font rule as on the configuration page.
                        AddFontsToRdlc(ref loadRdlc, "SimSun");
                    }

                    // From here the patient page follows the configuration page's final steps: tag
                    // replacement, then registration under the name PatientInformationPage.
                    loadRdlc = ReplaceXmlTags(loadRdlc);
                    using (StringReader reader = new StringReader(loadRdlc.InnerXml))
                    {
                        _rptViewer.LocalReport.LoadSubreportDefinition("PatientInformationPage", reader);
                    }
                    loadRdlc = null;
                }
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions keep their type here as well.
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }
    }
}
