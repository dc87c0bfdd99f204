namespace ElsaFen.LANDENEX.Export.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using DataComponents;
    using Export.FileWriters;
    using Helper;
    using Localization;
    using Model;
    using Properties;
    using ViewContract;
    using ViewModelHelper;
    using ProgramTemplate = ElsaFen.LANDENEX.ProgramTemplate.ProgramTemplate;

    /// <summary>
    /// Represents a view model for the ExportProgramTemplate view: the user chooses
    /// program templates of the database and a folder, and each template is written there as a .ptf file.
    /// </summary>
    public class ExportProgramTemplateViewModel : ViewModelBase
    {
        /// <summary>
        /// The chosen templates.
        /// </summary>
        private ObservableCollection<ProgramTemplate> selectedTemplates;

        /// <summary>
        /// Initializes a new instance of the ExportProgramTemplateViewModel class.
        /// </summary>
        public ExportProgramTemplateViewModel()
        {
            this.WindowStatus = PopUpStatus.Cancel;
            this.SelectedTemplates = new ObservableCollection<ProgramTemplate>();
            this.EditCommand = new RelayCommand(p => this.ExecuteEditCommand());
            this.OkCommand = new RelayCommand(p => this.ExecuteOkCommand(), p => this.SelectedTemplates.Count > 0);
            this.CancelCommand = new RelayCommand(p => this.RaiseClose(null, new EventArgs()));
        }

        /// <summary>
        /// Gets or sets the view contract.
        /// </summary>
        public IExportUi ExportContract { get; set; }

        /// <summary>
        /// Gets or sets the command that opens the template chooser.
        /// </summary>
        public RelayCommand EditCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that exports the chosen templates.
        /// </summary>
        public RelayCommand OkCommand { get; set; }

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets the chosen templates.
        /// </summary>
        public ObservableCollection<ProgramTemplate> SelectedTemplates
        {
            get
            {
                return this.selectedTemplates;
            }

            set
            {
                this.SetProperty(ref this.selectedTemplates, value, () => this.SelectedTemplates);
            }
        }

        /// <summary>
        /// Opens the template chooser (the templates of the database) with the chosen ones ticked;
        /// the window closes when nothing was chosen before and nothing is chosen now.
        /// </summary>
        private void ExecuteEditCommand()
        {
            try
            {
                Collection<ProgramTemplate> chosen = this.ExportContract.DisplayTemplates(new Collection<ProgramTemplate>(this.SelectedTemplates.ToList()));
                if (chosen != null && chosen.Count > 0)
                {
                    this.SelectedTemplates = new ObservableCollection<ProgramTemplate>(chosen);
                }
                else if (this.SelectedTemplates.Count == 0)
                {
                    this.RaiseClose(null, new EventArgs());
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Asks for the folder and writes the chosen templates there.
        /// </summary>
        private void ExecuteOkCommand()
        {
            try
            {
                string location = this.ExportContract.BrowseFiles();
                if (string.IsNullOrEmpty(location))
                {
                    return;
                }

                this.SetBusyCursor(true);
                var emailModel = new EmailModel();
                var writer = ProgramTemplateFileWriter.Create();
                var exportedFiles = new List<string>();
                foreach (ProgramTemplate template in this.SelectedTemplates)
                {
                    string path = Path.Combine(location, template.ProgramName + ProgramTemplateFileWriter.FileExtension);
                    if (File.Exists(path))
                    {
                        string message = string.Format(
                            LocalizationManager.Instance().Translate("Export_File_Exists", "A file with name {0} already exists in the selected file location. Would you like to overwrite?", typeof(Resources)).ToString(),
                            "'" + Path.GetFileName(path) + "'");
                        string fileName = this.ExportContract.ConfirmAndGetNewFileName(message, path, ProgramTemplateFileWriter.FileExtension);
                        if (string.IsNullOrWhiteSpace(fileName))
                        {
                            continue;
                        }

                        path = Path.Combine(location, fileName);
                    }

                    writer.Write(path, emailModel.GetProgramConfigurationTemplate(template.ProgramName));
                    exportedFiles.Add(Path.GetFileName(path));
                }

                if (exportedFiles.Count > 0)
                {
                    var displayMessage = new StringBuilder();
                    displayMessage.Append(new LocalizationData().GetLocalizedValue("Export_Complete", "Data file(s) are successfully exported", typeof(Resources)));
                    displayMessage.Append("\n");
                    displayMessage.Append(string.Join("\n", exportedFiles));
                    this.ExportContract.DisplayMessage(displayMessage.ToString());
                }

                this.WindowStatus = PopUpStatus.Ok;
                this.RaiseClose(null, new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
            finally
            {
                this.SetBusyCursor(false);
            }
        }
    }
}
