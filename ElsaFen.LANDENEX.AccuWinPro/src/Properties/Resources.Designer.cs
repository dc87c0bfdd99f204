namespace ElsaFen.LANDENEX.AccuWinPro.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElsaFen.LANDENEX.AccuWinPro.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AccuWin_Pro_v4 {
            get {
                return ResourceManager.GetString("AccuWin_Pro_v4", resourceCulture);
            }
        }

        public static string DatabaseConnectionNotConfigured {
            get {
                return ResourceManager.GetString("DatabaseConnectionNotConfigured", resourceCulture);
            }
        }

        public static string DatabaseSchemaInvalid {
            get {
                return ResourceManager.GetString("DatabaseSchemaInvalid", resourceCulture);
            }
        }

        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        public static string ReconciliationCancelled {
            get {
                return ResourceManager.GetString("ReconciliationCancelled", resourceCulture);
            }
        }

        public static string ADMIN_TOOLS_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("ADMIN_TOOLS_WINDOW_TITLE", resourceCulture);
            }
        }

        public static string About_AccuwinPro {
            get {
                return ResourceManager.GetString("About_AccuwinPro", resourceCulture);
            }
        }

        public static string About_Box_AccuWin_Pro_Copyright {
            get {
                return ResourceManager.GetString("About_Box_AccuWin_Pro_Copyright", resourceCulture);
            }
        }

        public static string CHANGE_PASSWORD_ATTEMPTS_EXCEEDED {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD_ATTEMPTS_EXCEEDED", resourceCulture);
            }
        }

        public static string Configuration_Window_Title {
            get {
                return ResourceManager.GetString("Configuration_Window_Title", resourceCulture);
            }
        }

        public static string Confirm_Study_Close_Header {
            get {
                return ResourceManager.GetString("Confirm_Study_Close_Header", resourceCulture);
            }
        }

        public static string Confirm_Study_Close_Message {
            get {
                return ResourceManager.GetString("Confirm_Study_Close_Message", resourceCulture);
            }
        }

        public static string DO_NOT_DISTRIBUTE {
            get {
                return ResourceManager.GetString("DO_NOT_DISTRIBUTE", resourceCulture);
            }
        }

        public static string DatePickerPlaceholder {
            get {
                return ResourceManager.GetString("DatePickerPlaceholder", resourceCulture);
            }
        }

        public static string DayNight_Switch_Detected {
            get {
                return ResourceManager.GetString("DayNight_Switch_Detected", resourceCulture);
            }
        }

        public static string Diagnostics_Window_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Window_Title", resourceCulture);
            }
        }

        public static string Email_Tab_Caption {
            get {
                return ResourceManager.GetString("Email_Tab_Caption", resourceCulture);
            }
        }

        public static string Export_Program_Template_Header {
            get {
                return ResourceManager.GetString("Export_Program_Template_Header", resourceCulture);
            }
        }

        public static string Export_Tab_Caption {
            get {
                return ResourceManager.GetString("Export_Tab_Caption", resourceCulture);
            }
        }

        public static string FailedToExportFile {
            get {
                return ResourceManager.GetString("FailedToExportFile", resourceCulture);
            }
        }

        public static string Group_Management {
            get {
                return ResourceManager.GetString("Group_Management", resourceCulture);
            }
        }

        public static string Group_Window_Title {
            get {
                return ResourceManager.GetString("Group_Window_Title", resourceCulture);
            }
        }

        public static string HL7_Template_Not_Found {
            get {
                return ResourceManager.GetString("HL7_Template_Not_Found", resourceCulture);
            }
        }

        public static string Import_Patient_Files_Header {
            get {
                return ResourceManager.GetString("Import_Patient_Files_Header", resourceCulture);
            }
        }

        public static string Import_Patient_Study_Header {
            get {
                return ResourceManager.GetString("Import_Patient_Study_Header", resourceCulture);
            }
        }

        public static string Import_Program_Template_Header {
            get {
                return ResourceManager.GetString("Import_Program_Template_Header", resourceCulture);
            }
        }

        public static string Invalid_File_Supplied {
            get {
                return ResourceManager.GetString("Invalid_File_Supplied", resourceCulture);
            }
        }

        public static string LanguageSelection_Window_Title {
            get {
                return ResourceManager.GetString("LanguageSelection_Window_Title", resourceCulture);
            }
        }

        public static string MissingConfigurationPdfExport {
            get {
                return ResourceManager.GetString("MissingConfigurationPdfExport", resourceCulture);
            }
        }

        public static string Mnu_AuditTrail {
            get {
                return ResourceManager.GetString("Mnu_AuditTrail", resourceCulture);
            }
        }

        public static string Monitor_Configuration {
            get {
                return ResourceManager.GetString("Monitor_Configuration", resourceCulture);
            }
        }

        public static string NoExportConfigured {
            get {
                return ResourceManager.GetString("NoExportConfigured", resourceCulture);
            }
        }

        public static string NoExportConfiguredTitle {
            get {
                return ResourceManager.GetString("NoExportConfiguredTitle", resourceCulture);
            }
        }

        public static string No_Study_Found {
            get {
                return ResourceManager.GetString("No_Study_Found", resourceCulture);
            }
        }

        public static string Password_must_be_changed {
            get {
                return ResourceManager.GetString("Password_must_be_changed", resourceCulture);
            }
        }

        public static string Patient_In_Use_Message {
            get {
                return ResourceManager.GetString("Patient_In_Use_Message", resourceCulture);
            }
        }

        public static string Patient_Management {
            get {
                return ResourceManager.GetString("Patient_Management", resourceCulture);
            }
        }

        public static string Preference_Window_Title {
            get {
                return ResourceManager.GetString("Preference_Window_Title", resourceCulture);
            }
        }

        public static string ProgramMonitor_Window_Title {
            get {
                return ResourceManager.GetString("ProgramMonitor_Window_Title", resourceCulture);
            }
        }

        public static string QC_Checksum_Did_Not_Match {
            get {
                return ResourceManager.GetString("QC_Checksum_Did_Not_Match", resourceCulture);
            }
        }

        public static string QualityControlResultsHeader {
            get {
                return ResourceManager.GetString("QualityControlResultsHeader", resourceCulture);
            }
        }

        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }

        public static string RetrieveData {
            get {
                return ResourceManager.GetString("RetrieveData", resourceCulture);
            }
        }

        public static string UpgradeClient {
            get {
                return ResourceManager.GetString("UpgradeClient", resourceCulture);
            }
        }

        public static string UpgradeDatabase {
            get {
                return ResourceManager.GetString("UpgradeDatabase", resourceCulture);
            }
        }
            public static string Mnu_CertificateTools {
            get {
                return ResourceManager.GetString("Mnu_CertificateTools", resourceCulture);
            }
        }

        public static string Mnu_ChangePassword {
            get {
                return ResourceManager.GetString("Mnu_ChangePassword", resourceCulture);
            }
        }

        public static string Mnu_ChangeUser {
            get {
                return ResourceManager.GetString("Mnu_ChangeUser", resourceCulture);
            }
        }

        public static string Mnu_CloseStudy {
            get {
                return ResourceManager.GetString("Mnu_CloseStudy", resourceCulture);
            }
        }

        public static string Mnu_DeviceConnected {
            get {
                return ResourceManager.GetString("Mnu_DeviceConnected", resourceCulture);
            }
        }

        public static string Mnu_EmailFile {
            get {
                return ResourceManager.GetString("Mnu_EmailFile", resourceCulture);
            }
        }

        public static string Mnu_EmailFromDatabase {
            get {
                return ResourceManager.GetString("Mnu_EmailFromDatabase", resourceCulture);
            }
        }

        public static string Mnu_EmailProgramTemplate {
            get {
                return ResourceManager.GetString("Mnu_EmailProgramTemplate", resourceCulture);
            }
        }

        public static string Mnu_Exit {
            get {
                return ResourceManager.GetString("Mnu_Exit", resourceCulture);
            }
        }

        public static string Mnu_Export {
            get {
                return ResourceManager.GetString("Mnu_Export", resourceCulture);
            }
        }

        public static string Mnu_ExportCertificate {
            get {
                return ResourceManager.GetString("Mnu_ExportCertificate", resourceCulture);
            }
        }

        public static string Mnu_ExportFile {
            get {
                return ResourceManager.GetString("Mnu_ExportFile", resourceCulture);
            }
        }

        public static string Mnu_ExportFromDatabase {
            get {
                return ResourceManager.GetString("Mnu_ExportFromDatabase", resourceCulture);
            }
        }

        public static string Mnu_File {
            get {
                return ResourceManager.GetString("Mnu_File", resourceCulture);
            }
        }

        public static string Mnu_Help {
            get {
                return ResourceManager.GetString("Mnu_Help", resourceCulture);
            }
        }

        public static string Mnu_Import {
            get {
                return ResourceManager.GetString("Mnu_Import", resourceCulture);
            }
        }

        public static string Mnu_ImportCertificate {
            get {
                return ResourceManager.GetString("Mnu_ImportCertificate", resourceCulture);
            }
        }

        public static string Mnu_ImportGDT {
            get {
                return ResourceManager.GetString("Mnu_ImportGDT", resourceCulture);
            }
        }

        public static string Mnu_Monitor {
            get {
                return ResourceManager.GetString("Mnu_Monitor", resourceCulture);
            }
        }

        public static string Mnu_OpenStudy {
            get {
                return ResourceManager.GetString("Mnu_OpenStudy", resourceCulture);
            }
        }

        public static string Mnu_Pdf {
            get {
                return ResourceManager.GetString("Mnu_Pdf", resourceCulture);
            }
        }

        public static string Mnu_Print {
            get {
                return ResourceManager.GetString("Mnu_Print", resourceCulture);
            }
        }

        public static string Mnu_PrintPage {
            get {
                return ResourceManager.GetString("Mnu_PrintPage", resourceCulture);
            }
        }

        public static string Mnu_PrintPreview {
            get {
                return ResourceManager.GetString("Mnu_PrintPreview", resourceCulture);
            }
        }

        public static string Mnu_RotateCertificate {
            get {
                return ResourceManager.GetString("Mnu_RotateCertificate", resourceCulture);
            }
        }

        public static string Mnu_Sandbox {
            get {
                return ResourceManager.GetString("Mnu_Sandbox", resourceCulture);
            }
        }

        public static string Mnu_Tools {
            get {
                return ResourceManager.GetString("Mnu_Tools", resourceCulture);
            }
        }

        public static string Mnu_Website {
            get {
                return ResourceManager.GetString("Mnu_Website", resourceCulture);
            }
        }

        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }








    }
}
