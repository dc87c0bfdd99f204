namespace ElsaFen.LANDENEX.PatientProgram.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // 此类是自动生成的，是通过类似 StronglyTypedResourceBuilder
    // 类这样的工具根据 Resources.resx 文件生成的。
    // 若要添加或移除成员，请编辑 .resx 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElsaFen.LANDENEX.PatientProgram.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ABP_DeletePatientData {
            get {
                return ResourceManager.GetString("ABP_DeletePatientData", resourceCulture);
            }
        }
        
        internal static string ABPM_Programming_Failed {
            get {
                return ResourceManager.GetString("ABPM_Programming_Failed", resourceCulture);
            }
        }
        
        internal static string Landenex_File_Import {
            get {
                return ResourceManager.GetString("Landenex_File_Import", resourceCulture);
            }
        }
        
        internal static string Discard_Study {
            get {
                return ResourceManager.GetString("Discard_Study", resourceCulture);
            }
        }
        
        internal static string DownloadMonitorConfiguration {
            get {
                return ResourceManager.GetString("DownloadMonitorConfiguration", resourceCulture);
            }
        }
        
        internal static string END_TIME {
            get {
                return ResourceManager.GetString("END_TIME", resourceCulture);
            }
        }
        
        internal static string Failed_To_Initialize_Monitor {
            get {
                return ResourceManager.GetString("Failed_To_Initialize_Monitor", resourceCulture);
            }
        }
        
        internal static string Failed_To_Open_Port {
            get {
                return ResourceManager.GetString("Failed_To_Open_Port", resourceCulture);
            }
        }
        
        internal static string Failed_To_Save_Patient {
            get {
                return ResourceManager.GetString("Failed_To_Save_Patient", resourceCulture);
            }
        }
        
        internal static string Failed_To_Save_Patient_Program {
            get {
                return ResourceManager.GetString("Failed_To_Save_Patient_Program", resourceCulture);
            }
        }
        
        internal static string FailedToInitialize {
            get {
                return ResourceManager.GetString("FailedToInitialize", resourceCulture);
            }
        }
        
        internal static string FailedToRetrieveDataFromMonitor {
            get {
                return ResourceManager.GetString("FailedToRetrieveDataFromMonitor", resourceCulture);
            }
        }
        
        internal static string FailedToSavePatient {
            get {
                return ResourceManager.GetString("FailedToSavePatient", resourceCulture);
            }
        }
        
        internal static string FailedToSavePatientProgram {
            get {
                return ResourceManager.GetString("FailedToSavePatientProgram", resourceCulture);
            }
        }
        
        internal static string FailedToWakeUpDevice {
            get {
                return ResourceManager.GetString("FailedToWakeUpDevice", resourceCulture);
            }
        }
        
        internal static string FailToOpenPort {
            get {
                return ResourceManager.GetString("FailToOpenPort", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GreenCheck {
            get {
                object obj = ResourceManager.GetObject("GreenCheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Group_Window_Title {
            get {
                return ResourceManager.GetString("Group_Window_Title", resourceCulture);
            }
        }
        
        internal static string Initialize_Dll {
            get {
                return ResourceManager.GetString("Initialize_Dll", resourceCulture);
            }
        }
        
        internal static string InitializeMonitor {
            get {
                return ResourceManager.GetString("InitializeMonitor", resourceCulture);
            }
        }
        
        internal static string InvalidConfiguration {
            get {
                return ResourceManager.GetString("InvalidConfiguration", resourceCulture);
            }
        }
        
        internal static string IS_THIS_NEW_PATIENT {
            get {
                return ResourceManager.GetString("IS_THIS_NEW_PATIENT", resourceCulture);
            }
        }
        
        internal static string IS_THIS_RIGHT_PATIENT {
            get {
                return ResourceManager.GetString("IS_THIS_RIGHT_PATIENT", resourceCulture);
            }
        }
        
        internal static string MinimumNumberOfHoursContainingValidReadings {
            get {
                return ResourceManager.GetString("MinimumNumberOfHoursContainingValidReadings", resourceCulture);
            }
        }
        
        internal static string MinimumNumberOfValidReadingsRequiredPerHour {
            get {
                return ResourceManager.GetString("MinimumNumberOfValidReadingsRequiredPerHour", resourceCulture);
            }
        }
        
        internal static string MinimumOverallPercentageOfValidReadings {
            get {
                return ResourceManager.GetString("MinimumOverallPercentageOfValidReadings", resourceCulture);
            }
        }
        
        internal static string NewPatient_Title {
            get {
                return ResourceManager.GetString("NewPatient_Title", resourceCulture);
            }
        }
        
        internal static string No_Readings_In_Device {
            get {
                return ResourceManager.GetString("No_Readings_In_Device", resourceCulture);
            }
        }
        
        internal static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        internal static string NoReadingsInDevice {
            get {
                return ResourceManager.GetString("NoReadingsInDevice", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string OpenPortForMonitor {
            get {
                return ResourceManager.GetString("OpenPortForMonitor", resourceCulture);
            }
        }
        
        internal static string Patient_In_Use_Message {
            get {
                return ResourceManager.GetString("Patient_In_Use_Message", resourceCulture);
            }
        }
        
        internal static string Prepare_Connection {
            get {
                return ResourceManager.GetString("Prepare_Connection", resourceCulture);
            }
        }
        
        internal static string QC_Checksum_Did_Not_Match {
            get {
                return ResourceManager.GetString("QC_Checksum_Did_Not_Match", resourceCulture);
            }
        }
        
        internal static string QC_Requirements_Met {
            get {
                return ResourceManager.GetString("QC_Requirements_Met", resourceCulture);
            }
        }
        
        internal static string QC_Requirements_Not_Met {
            get {
                return ResourceManager.GetString("QC_Requirements_Not_Met", resourceCulture);
            }
        }
        
        internal static string QC_REVIEW_PERIOD {
            get {
                return ResourceManager.GetString("QC_REVIEW_PERIOD", resourceCulture);
            }
        }
        
        internal static string QualityControlResultsHeader {
            get {
                return ResourceManager.GetString("QualityControlResultsHeader", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap RedX {
            get {
                object obj = ResourceManager.GetObject("RedX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RESULTS {
            get {
                return ResourceManager.GetString("RESULTS", resourceCulture);
            }
        }
        
        internal static string RetrieveData {
            get {
                return ResourceManager.GetString("RetrieveData", resourceCulture);
            }
        }
        
        internal static string RetrieveDataFromMonitor {
            get {
                return ResourceManager.GetString("RetrieveDataFromMonitor", resourceCulture);
            }
        }
        
        internal static string RetrieveStudy {
            get {
                return ResourceManager.GetString("RetrieveStudy", resourceCulture);
            }
        }
        
        internal static string RIGHT_PATIENT {
            get {
                return ResourceManager.GetString("RIGHT_PATIENT", resourceCulture);
            }
        }
        
        internal static string SavePatientProgram {
            get {
                return ResourceManager.GetString("SavePatientProgram", resourceCulture);
            }
        }
        
        internal static string Saving_Patient_Study {
            get {
                return ResourceManager.GetString("Saving_Patient_Study", resourceCulture);
            }
        }
        
        internal static string Select_Order {
            get {
                return ResourceManager.GetString("Select_Order", resourceCulture);
            }
        }
        
        internal static string START_TIME {
            get {
                return ResourceManager.GetString("START_TIME", resourceCulture);
            }
        }
        
        internal static string Study_Discarded {
            get {
                return ResourceManager.GetString("Study_Discarded", resourceCulture);
            }
        }
        
        internal static string Study_not_downloaded {
            get {
                return ResourceManager.GetString("Study_not_downloaded", resourceCulture);
            }
        }
        
        internal static string Study_Retrieval {
            get {
                return ResourceManager.GetString("Study_Retrieval", resourceCulture);
            }
        }
        
        internal static string User_Cancel {
            get {
                return ResourceManager.GetString("User_Cancel", resourceCulture);
            }
        }
        
        internal static string WakeUpMonitor {
            get {
                return ResourceManager.GetString("WakeUpMonitor", resourceCulture);
            }
        }
        
        internal static string WP_Abort {
            get {
                return ResourceManager.GetString("WP_Abort", resourceCulture);
            }
        }
        
        internal static string WP_DEVICE_DRIVER_NOT_FOUND {
            get {
                return ResourceManager.GetString("WP_DEVICE_DRIVER_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string WP_DOWNLOAD_COMPLETE {
            get {
                return ResourceManager.GetString("WP_DOWNLOAD_COMPLETE", resourceCulture);
            }
        }
        
        internal static string WP_DOWNLOAD_DATAFLASH {
            get {
                return ResourceManager.GetString("WP_DOWNLOAD_DATAFLASH", resourceCulture);
            }
        }
        
        internal static string WP_UPLOAD_PARAM {
            get {
                return ResourceManager.GetString("WP_UPLOAD_PARAM", resourceCulture);
            }
        }
        
        internal static string WP_USB_CONNECT {
            get {
                return ResourceManager.GetString("WP_USB_CONNECT", resourceCulture);
            }
        }
        
        internal static string WP_USB_DISCONNECT {
            get {
                return ResourceManager.GetString("WP_USB_DISCONNECT", resourceCulture);
            }
        }
        
        internal static string WP_WAKING_UP {
            get {
                return ResourceManager.GetString("WP_WAKING_UP", resourceCulture);
            }
        }
    }
}
