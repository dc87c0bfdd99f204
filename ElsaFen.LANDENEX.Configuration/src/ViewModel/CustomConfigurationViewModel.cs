/*
 * Runs a configuration dialog in which each tab edits one section of a named configuration.
 * LoadConfiguration fetches the stored configuration by name into seven section containers, and
 * the tab commands wrap those containers in per-tab view models, created on first use and shown
 * through Content. Containers and tab view models are shared fields, so a tab reopened during one
 * dialog session reuses the same view model and keeps its edits. On OK the export tab is
 * validated, every section is serialized into one XML element plus an export settings object,
 * saved through ConfigurationModel, and on success the containers are published to
 * LandenexConfiguration.Instance. A completed OK and a Cancel both clear the fields and raise
 * close, so LoadConfiguration has to run again before the dialog is reused.
 */
#region Namespaces
using System;
using System.Linq;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System.Xml.Linq;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.DataComponents;
using System.Windows;
using ElsaFen.LANDENEX.Localization;
using System.Configuration;
using ElsaFen.LANDENEX.Logger;
#endregion

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// According to the The Model-View-ViewModel (MVVM) pattern, 
    /// this class represents a ViewModel.
    /// </summary>
    public class CustomConfigurationViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Backing field for Instance(); it is created on the first call and returned on every
        /// later one.
        /// </summary>
        private static CustomConfigurationViewModel m_CustomConfigurationViewModel = null;
        /// <summary>
        /// The tab view model currently shown; HelpId picks its result from the runtime type of
        /// this value.
        /// </summary>
        private object _content;
        private string _selectedConfiguration;
        private bool _isReportSelected;
        private bool _isEmailSelected;
        private bool _isExportSelected;
        private bool _isHardwareSelected;
        private bool _isCancelConfiguration;

        /// <summary>
        /// Created afresh by each LoadConfiguration call and used by LoadConfigurationXml and
        /// SaveConfiguration, so both depend on a prior load.
        /// </summary>
        private ConfigurationModel _configurationModel;
        /// <summary>
        /// Tab view models are created on first display and reused until ClearConfiguration sets
        /// them back to null; after that the next tab switch builds new ones from the current
        /// containers.
        /// </summary>
        private HardwareViewModel _hardwareViewModel;
        private DataViewModel _dataViewModel;
        private DisplayViewModel _displayViewModel;
        private DiaryCommentsViewModel _diaryCommentsViewModel;
        private EmailViewModel _emailViewModel;
        private ReportViewModel _reportViewModel;
        private ExportViewModel _exportViewModel;

        #region Commands

        private RelayCommand _configurationOkCommand = null;
        private RelayCommand _configurationCancelCommand = null;

        #endregion

        #region Configuration Containers
        /// <summary>
        /// Section settings filled by LoadConfigurationXml from the stored configuration; the tab
        /// view models are built on them and SaveConfiguration serializes them back.
        /// </summary>
        private HardwareContainer _hardwareContainer;
        private DataContainer _dataContainer;
        private DisplayContainer _displayContainer;
        private DiaryCommentsContainer _diaryCommentsContainer;
        private EmailContainer _emailContainer;
        private ReportContainer _reportContainer;
        private ExportContainer _exportContainer;
        #endregion

        /// <summary>
        /// Replaced by an empty root element on every load.
        /// </summary>
        private XElement _defaultConfigurationXml;

        /// <summary>
        /// Holds the result of the most recent serialization in GetConfigurationElement; each call
        /// overwrites it.
        /// </summary>
        private System.Xml.XPath.IXPathNavigable _theIxPathNavigable;
 
 
        #endregion

        #region Overrides
        #region HelpId Override
        /// <summary>
        /// Overriden to get the help Id for the Configuration Dialog.
        /// </summary>
        public override string HelpId
        {
            get
            {
                // The help topic follows the runtime type of the shown tab; the diary comments,
                // email and report tabs share one id, and a null Content or any other type falls
                // through to the last return.
                if (Content is HardwareViewModel)
                {
                    return "00037";
                }
                else if (Content is DataViewModel)
                {
                    return "00035";
                }
                else if (Content is DisplayViewModel)
                {
                    return "00036";
                }
                else if (Content is DiaryCommentsViewModel)
                {
                    return "00038";
                }
                else if (Content is EmailViewModel)
                {
                    return "00038";
                }
                else if (Content is ReportViewModel)
                {
                    return "00038";
                }
                else if (Content is ExportViewModel)
                {
                    return "00041";
                }
               
                return "00001";
            }
        }
        #endregion 
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Hardware flag.
        /// </summary>
        /// <value>The Hardware flag.</value>
        public bool IsHardwareSelected
        {
            get
            {
                return _isHardwareSelected;
            }
            set
            {
                SetProperty(ref _isHardwareSelected, value, ()=>IsHardwareSelected);
              
            }
        }

        /// <summary>
        /// Gets or sets the Report flag.
        /// </summary>
        /// <value>The Report flag.</value>
        public bool IsReportSelected
        {
            get
            {
                return _isReportSelected;
            }
            set
            {
                SetProperty(ref _isReportSelected, value, () => IsReportSelected);

            }
        }

        /// <summary>
        /// Gets or sets the Email flag.
        /// </summary>
        /// <value>The Email flag.</value>
        public bool IsEmailSelected
        {
            get
            {
                return _isEmailSelected;
            }
            set
            {
                SetProperty(ref _isEmailSelected, value, () => IsEmailSelected);

            }
        }

        /// <summary>
        /// Gets or sets the Export flag.
        /// </summary>
        /// <value>The Export flag.</value>
        public bool IsExportSelected
        {
            get
            {
                return _isExportSelected;
            }
            set
            {
                SetProperty(ref _isExportSelected, value, () => IsExportSelected);

            }
        }

        /// <summary>
        /// Gets or sets the Cancel click flag.
        /// </summary>
        /// <value>The Cancel click flag.</value>
        public bool IsCancelConfiguration
        {
            get
            {
                return _isCancelConfiguration;
            }
            set
            {
                SetProperty(ref _isCancelConfiguration, value, () => IsCancelConfiguration);
              
            }
        }

        /// <summary>
        /// Gets or sets the Configuration Cancel Command.
        /// </summary>
        /// <value>The Configuration Cancel command.</value>
        public RelayCommand ConfigurationCancelCommand
        {
            get
            {
                return _configurationCancelCommand;
            }
            set
            {
                SetProperty(ref _configurationCancelCommand, value, () => ConfigurationCancelCommand);
            }
        }

        /// <summary>
        /// Gets or sets the Configuration Ok Command.
        /// </summary>
        /// <value>The Configuration Ok command.</value>
        public RelayCommand ConfigurationOkCommand
        {
            get
            {
                return _configurationOkCommand;
            }
            set
            {
                SetProperty(ref _configurationOkCommand, value, () => ConfigurationOkCommand);
            }
        }

        /// <summary>
        /// Gets or sets the selected configuration.
        /// </summary>
        /// <value>The selected configuration.</value>
        public string SelectedConfiguration
        {
            get {
                return _selectedConfiguration;
            }
            set
            {
                // This name is what SaveConfiguration saves under and records as selected; an
                // empty value makes it skip the save.
                SetProperty(ref _selectedConfiguration, value, () => SelectedConfiguration);
            }
        }

        /// <summary>
        /// Gets or sets the default configuration Xml.
        /// </summary>
        /// <value>The default configuration Xml.</value>
        public XElement DefaultConfigurationXml
        {
            get { return _defaultConfigurationXml; }
            set { SetProperty(ref _defaultConfigurationXml, value, () => DefaultConfigurationXml); }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public object Content
        {
            get
            {
                return _content;
            }
            set
            {
                SetProperty(ref _content, value, () => Content);
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the configuration tab command.
        /// </summary>
        /// <value>The configuration tab open command.</value>
        public RelayCommand ConfigurationTabCommand
        {
            get; set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomConfigurationViewModel"/> class.
        /// </summary>
        public CustomConfigurationViewModel()
        {
            // Initialises the properties.
            IsHardwareSelected = false;
            IsReportSelected = false;
            IsCancelConfiguration = false;
            // The tab command forwards its parameter, which ExecuteConfigurationTabCommand parses
            // as a ConfigSection, while the OK and Cancel commands ignore theirs.
            ConfigurationTabCommand = new RelayCommand((p) => { ExecuteConfigurationTabCommand(p); });
            _configurationOkCommand = new RelayCommand((p) => { ExecuteConfigurationOkCommand(); }); 
            _configurationCancelCommand = new RelayCommand((p) => { ExecuteConfigurationCancelCommand(); });
        }

        /// <summary>
        /// Overload method, loads the configuration.
        /// </summary>
        /// <param name="m_section">The m_section.</param>
        /// <param name="lastSelectedConfiguration">The last selected configuration.</param>
        public void LoadConfiguration(ConfigSection m_section, string lastSelectedConfiguration)
        {
            // A fresh model per load; when no name is passed, the model supplies the previously
            // used configuration.
            _configurationModel = new ConfigurationModel();
            // Gets the selected configuration.
            if (String.IsNullOrEmpty(lastSelectedConfiguration))
            {
                lastSelectedConfiguration = _configurationModel.GetPreviousConfiguration();
            }
            // Loads the configuraiton.
            LoadConfigurationXml(lastSelectedConfiguration);
                // Only Hardware and Report open a tab here and set their selection flag; for any
                // other section Content keeps its previous value. HardwareViewModel also receives
                // this dialog view model.
                switch (m_section)
                {
                    case ConfigSection.Hardware:
                        if (_hardwareViewModel == null)
                        {
                            _hardwareViewModel = new HardwareViewModel(_hardwareContainer, this);
                        }
                        Content = _hardwareViewModel;
                        IsHardwareSelected = true;
                        break;
                    case ConfigSection.Report:
                        if (_reportViewModel == null)
                        {
                            _reportViewModel = new ReportViewModel(_reportContainer);
                        }
                        Content = _reportViewModel;
                        IsReportSelected = true;
                        break;
                }
            }

        /// <summary>
        /// Overload method, Loads the configuration.
        /// </summary>
        /// <param name="m_section">The m_section.</param>
        /// <param name="lastSelectedConfiguration">The last selected configuration.</param>
        /// <param name="emailContainer">The email container.</param>
        public void LoadConfiguration(ConfigSection m_section, string lastSelectedConfiguration, EmailContainer emailContainer)
        {
            // Same flow as the other overload, except that the passed email container replaces the
            // one read from storage.
            _configurationModel = new ConfigurationModel();
            // Gets the last selected configuration.
            if (String.IsNullOrEmpty(lastSelectedConfiguration))
            {
                lastSelectedConfiguration = _configurationModel.GetPreviousConfiguration();
            }
            // Loads the configuration.
            LoadConfigurationXml(lastSelectedConfiguration);
            // Sets the email container to emailview.
            _emailContainer = emailContainer;

            // The email container is assigned after LoadConfigurationXml, which would otherwise
            // overwrite it with the stored one; an email tab opened later wraps the passed
            // container. As in the other overload, only Hardware and Report are handled.
            switch (m_section)
            {
                case ConfigSection.Hardware:
                    if (_hardwareViewModel == null)
                    {
                        _hardwareViewModel = new HardwareViewModel(_hardwareContainer, this);
                    }
                    Content = _hardwareViewModel;
                    IsHardwareSelected = true;
                    break;
                case ConfigSection.Report:
                    if (_reportViewModel == null)
                    {
                        _reportViewModel = new ReportViewModel(_reportContainer);
                    }
                    Content = _reportViewModel;
                    IsReportSelected = true;
                    break;
            }

        }

        /// <summary>
        /// Loads the configuration XML.
        /// </summary>
        /// <param name="lastSelectedConfiguration">The last selected configuration.</param>
        private void LoadConfigurationXml(string lastSelectedConfiguration)
        {
            // Sets the selected configuration.
            SelectedConfiguration = lastSelectedConfiguration;

            // The root is named after the Landenex section and carries no settings.
            _defaultConfigurationXml = new XElement(ConfigSection.Landenex.ToString());

            // Prepares the configuration container.
            if (lastSelectedConfiguration != null)
            {
                // With a null name the containers keep whatever they held before, which is null
                // after ClearConfiguration. The name is trimmed only for the lookup, while
                // SelectedConfiguration keeps it as given and SaveConfiguration stores under it: "
                // Setup A " is looked up as "Setup A" but saved as " Setup A ".
                ConfigurationContainerBuilder configContainerBuilder =
                                                         new ConfigurationContainerBuilder();
                _configurationModel.GetConfigByName(lastSelectedConfiguration.Trim(),
                                                    configContainerBuilder);
                // Copies all seven containers out of the builder that GetConfigByName filled.
                _hardwareContainer = configContainerBuilder.HardwareContainer;
                _dataContainer = configContainerBuilder.DataContainer;
                _displayContainer = configContainerBuilder.DisplayContainer;
                _diaryCommentsContainer = configContainerBuilder.DiaryCommentsContainer;
                _emailContainer = configContainerBuilder.EmailContainer;
                _reportContainer = configContainerBuilder.ReportContainer;
                _exportContainer = configContainerBuilder.ExportContainer;
            }
        }

        /// <summary>
        /// Cancels the selected configuration.
        /// </summary>
        private void ExecuteConfigurationCancelCommand()
        {
            // The flag is set before clearing and closing, so it already reads true when the close
            // is raised; SaveConfiguration sets it back to false.
            IsCancelConfiguration = true;
            ClearConfiguration();
            RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// Clears the configuration.
        /// </summary>
        private void ClearConfiguration()
        {
            // Nulling the view models as well as the containers makes the next tab switch build
            // fresh view models instead of showing ones bound to discarded containers.
            // LandenexConfiguration.Instance keeps its own references, so clearing here leaves
            // published settings as they are.
            _hardwareContainer = null;
            _dataContainer = null;
            _displayContainer = null;
            _diaryCommentsContainer = null;
            _emailContainer = null;
            _reportContainer = null;
            _exportContainer = null;

            _hardwareViewModel = null;
            _dataViewModel = null;
            _displayViewModel = null;
            _diaryCommentsViewModel = null;
            _emailViewModel = null;
            _reportViewModel = null;
            _exportViewModel = null;
        }
        /// <summary>
        /// Validates and save the configuration to the data base.
        /// </summary>
        private void ExecuteConfigurationOkCommand()
        {

            // A failed validation returns without saving or closing, leaving the dialog open with
            // the edits intact.
            if (!ValidateConfiguration()) return;
            // If SaveConfiguration throws, the close below is skipped.
            SaveConfiguration();
            RaiseClose(null, new EventArgs());
        }


        /// <summary>
        /// Singleton of the CustomConfigurationViewModel class.
        /// </summary>
        /// <returns>Instance of the CustomConfigurationViewModel class.</returns>
        public static CustomConfigurationViewModel Instance()
        {
            // Creates the shared instance on first use; the constructor is public, so instances
            // made with new are separate from this one.
            return m_CustomConfigurationViewModel ??
                   (m_CustomConfigurationViewModel = new CustomConfigurationViewModel());
        }

        /// <summary>
        /// Executes the configuration tab command.
        /// </summary>
        /// <param name="p">The p.</param>
        private void ExecuteConfigurationTabCommand(object p)
        {
            // Switches the configuration models.
            ConfigSection result;
            // Convert.ToString turns a null parameter into an empty string, which fails to parse,
            // so Content stays unchanged. This TryParse overload is case-sensitive, so EMAIL and
            // Email are separate cases, and a numeric string also parses to the matching value.
            if (Enum.TryParse(Convert.ToString(p), out result))
            {
                switch (result)
                {
                    // Each case builds its view model once on the current container and reuses it
                    // on later switches.
                    case ConfigSection.Hardware:
                        if (_hardwareViewModel == null)
                        {
                            _hardwareViewModel = new HardwareViewModel(_hardwareContainer, this);
                        }
                        Content = _hardwareViewModel;
                        break;
                    case ConfigSection.Data:
                        if (_dataViewModel == null)
                        {
                            _dataViewModel = new DataViewModel(_dataContainer);
                        }
                        Content = _dataViewModel;
                        break;
                    case ConfigSection.Display:
                        if (_displayViewModel == null)
                        {
                            _displayViewModel = new DisplayViewModel(_displayContainer);
                        }
                        Content = _displayViewModel;
                        break;
                    case ConfigSection.DiaryComments:
                        if (_diaryCommentsViewModel == null)
                        {
                            _diaryCommentsViewModel = new DiaryCommentsViewModel(_diaryCommentsContainer);
                        }
                        Content = _diaryCommentsViewModel;
                        break;
                    // Both spellings open the same email tab. Only Email and Export set a
                    // selection flag here; the Hardware and Report flags are set by
                    // LoadConfiguration.
                    case ConfigSection.EMAIL:
                    case ConfigSection.Email:
                        if (_emailViewModel == null)
                        {
                            _emailViewModel = new EmailViewModel(_emailContainer);
                        }
                        Content = _emailViewModel;
                        IsEmailSelected = true;
                        break;
                    case ConfigSection.Report:
                        if (_reportViewModel == null)
                        {
                            _reportViewModel = new ReportViewModel(_reportContainer);
                        }
                        Content = _reportViewModel;
                        break;
                    case ConfigSection.Export:
                        if (_exportViewModel == null)
                        {
                            // The export tab also gets the report container, and
                            // ValidateConfiguration validates only through this view model.
                            _exportViewModel = new ExportViewModel(_exportContainer,_reportContainer);
                        }
                        Content = _exportViewModel;
                        IsExportSelected = true;
                        break;
                    // Any parsed section without its own case, such as Landenex, shows the
                    // hardware tab.
                    default:
                        if (_hardwareViewModel == null)
                        {
                            _hardwareViewModel = new HardwareViewModel(_hardwareContainer, this);
                        }
                        Content = _hardwareViewModel;
                        break;
                }
            }

        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        private void SaveConfiguration()
        {
            try
            {
                // The finally block turns the busy cursor off on every path, including rethrown
                // exceptions.
                SetBusyCursor(true);
                // Stays false when SelectedConfiguration is empty; in that case nothing is saved
                // or published, but the fields are still cleared.
                var isConfigSaved = false;
                // The Default buttons of the Email tab and the report details replace their containers; save what the tabs show.
                if (_emailViewModel != null) _emailContainer = _emailViewModel.EmailContainer;
                // The report container is kept, and only its detail part is taken from the report
                // details view model; the null-conditional access covers a report tab that was
                // never opened.
                if (_reportViewModel?.ReportDetailsViewModel != null) _reportContainer.ReportDetailContainer = _reportViewModel.ReportDetailsViewModel.ReportDetailContainer;
                if (!String.IsNullOrEmpty(SelectedConfiguration))
                {
                    // The root carries the configuration name and one child per section, each from
                    // GetConfigurationElement. The hardware child comes from the hardware view
                    // model's container when that tab was opened, otherwise from the loaded
                    // container. The export settings are also copied field by field into a
                    // separate object, read directly from _exportContainer's button and GDT
                    // sub-containers.
                    var newConfigXml =
                    // Holds all the configuration in a container.
                        new LANDENEXConfigurationContainer(
                            // Forms the XML content.
                            new XElement(ConfigSection.Landenex.ToString(),
                                         new XAttribute("name", SelectedConfiguration),
                            //Gets the XElement holding the configuration settings from the configuration models.
                                         GetConfigurationElement((_hardwareViewModel != null
                                                                      ? _hardwareViewModel.HardwareContainer
                                                                      : _hardwareContainer), ConfigSection.Hardware),
                                         GetConfigurationElement(_dataContainer, ConfigSection.Data),
                                         GetConfigurationElement(_displayContainer, ConfigSection.Display),
                                         GetConfigurationElement(_diaryCommentsContainer,
                                                                 ConfigSection.DiaryComments),
                                         GetConfigurationElement(_emailContainer, ConfigSection.Email),
                                         GetConfigurationElement(_reportContainer, ConfigSection.Report),
                                         GetConfigurationElement(_exportContainer, ConfigSection.Export)),
                            new LANDENEXExportConfiguration
                                {
                                    AsciiFilename = _exportContainer.ExportButtonContainer.AsciiFilename,
                                    LANDENEX4Filename = _exportContainer.ExportButtonContainer.LANDENEX4Filename,
                                    ButtonFolderPath = _exportContainer.ExportButtonContainer.FolderPath,
                                    ExportGDTFile = _exportContainer.ExportGDTContainer.ExportFile,
                                    ExportGDTFolderPath = _exportContainer.ExportGDTContainer.ExportFolderPath,
                                    ImportGDTFile = _exportContainer.ExportGDTContainer.ImportFile,
                                    ImportGDTFolderPath = _exportContainer.ExportGDTContainer.ImportFolderPath,
                                    IsExportAsciiEnabled = (bool) _exportContainer.ExportButtonContainer.IsExportAsciiEnabled,
                                    IsExportLANDENEX4Enabled = (bool) _exportContainer.ExportButtonContainer.IsExportLANDENEX4Enabled,
                                    IsExportGDTEnabled =  _exportContainer.ExportGDTContainer.IsExportGDTEnabled,
                                    IsExportPDFEnabled = (bool) _exportContainer.ExportButtonContainer.IsExportPDFEnabled,
                                    IsExportXMLEnabled = (bool) _exportContainer.ExportButtonContainer.IsExportXMLEnabled,
                                    PDFFilename = _exportContainer.ExportButtonContainer.PDFFilename,
                                    XMLFilename = _exportContainer.ExportButtonContainer.XMLFilename
                                    
                                },
                            new ConfigurationContainerBuilder());

                    // SetSeletedConfiguration runs whatever the save returned, so the name is
                    // recorded as selected even when the save reports false.
                    isConfigSaved = _configurationModel.SaveConfiguration(newConfigXml, SelectedConfiguration);
                    _configurationModel.SetSeletedConfiguration(SelectedConfiguration);
                }

                // Reached on every non-throwing path, so any save attempt clears an earlier cancel
                // flag.
                IsCancelConfiguration = false;
                if (isConfigSaved)
                {
                    // Published only after a successful save. NotifySettingsUpdated is called
                    // after all seven are assigned, so whatever it notifies sees the complete set.
                    LandenexConfiguration.Instance.LandenexHardware = _hardwareContainer;
                    LandenexConfiguration.Instance.LandenexData = _dataContainer;
                    LandenexConfiguration.Instance.LandenexDisplay = _displayContainer;
                    LandenexConfiguration.Instance.LandenexDiaryComments = _diaryCommentsContainer;
                    LandenexConfiguration.Instance.LandenexEmail = _emailContainer;
                    LandenexConfiguration.Instance.LandenexReport = _reportContainer;
                    LandenexConfiguration.Instance.LandenexExport = _exportContainer;
                    LandenexConfiguration.Instance.NotifySettingsUpdated();
                }
                // Clearing comes after publishing; the global configuration keeps the containers
                // even though these fields become null.
                ClearConfiguration();
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged and any other exception is wrapped in
                // LANDENEXViewModelException; either way ExecuteConfigurationOkCommand does not
                // reach its close call.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
            finally
            {
                SetBusyCursor(false);
            }
        }

        /// <summary>
        /// Validates the configuration.
        /// </summary>
        /// <returns></returns>
        private bool ValidateConfiguration()
        {
            // Only the export tab is validated, and only when it was opened; otherwise the
            // configuration counts as valid.
            if (_exportViewModel != null)
            {
                return _exportViewModel.ValidateConfiguration();
            }
            return true;
        }
        /// <summary>
        /// Gets the element from the type object and convert it to XML.
        /// </summary>
        /// <typeparam name="T">Type of the class.</typeparam>
        /// <param name="typeobject">The type object.</param>
        /// <param name="m_section">The m_section.</param>
        /// <returns>Returns the XML elements.</returns>
        private XElement GetConfigurationElement<T>(T typeobject, ConfigSection m_section)
        {
           
            // The object is serialized with the section name passed alongside it, for example
            // "Data" for ConfigSection.Data. The navigator's InnerXml is then parsed back into an
            // XElement, which SaveConfiguration nests under the Landenex root.
            _theIxPathNavigable = XMLSerializer.Serialize(typeobject,m_section.ToString());
            return XElement.Parse(_theIxPathNavigable.CreateNavigator().InnerXml) ?? new XElement(m_section.ToString());
        }

    }
}
