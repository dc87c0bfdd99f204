/*
 * Code-behind for the email popup: once loaded, it registers itself with the EmailViewModel held
 * in DataContext as that view model's IEmail contract, then queues the view model's LoadData. The
 * view model calls back into OpenFile or DisplayTemplates, which open a picker window with the
 * items already attached preselected and return the chosen items. When a picker is cancelled, it
 * rebuilds the earlier selection, so the current attachments are kept. DisplayMessage shows a
 * message box titled Email.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Email.Interface;
using ElsaFen.LANDENEX.Export.View;
using ElsaFen.LANDENEX.Export.ViewModel;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ProgramTemplate.View;
using ElsaFen.LANDENEX.ProgramTemplate.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Email.View
{
    /// <summary>
    /// Interaction logic for EmailUi.xaml
    /// </summary>
    public partial class EmailUI : PopupableUserControl, IEmail
    {
        /// <summary>
        /// Constructor of EmailUI
        /// It will initialize the contaients in the control
        /// </summary>
        public EmailUI()
        {
            InitializeComponent();
            Loaded += EmailUIOnLoaded;
        }

        private void EmailUIOnLoaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be an EmailViewModel when Loaded fires; otherwise the cast
            // yields null and the next line throws.
            var viewModel = DataContext as ViewModel.EmailViewModel;
            viewModel.EmailContract = this;

            // EmailContract is set first because LoadData can open the picker windows through it.
            // Background priority lets the control finish loading before a picker appears.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                viewModel.LoadData();
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// OpenFile - DisplayExportFrom
        /// </summary>
        /// <param name="attachedPatients">Attached file collection </param>
        /// <returns>Selected patient collection</returns>
        public Collection<Patients> OpenFile(Collection<string> attachedPatients)
        {
            // Declared outside the try block so that the finally block can dispose it on every
            // path, including when an exception is thrown.
            ExportFromDatabaseViewModel exportFromDatabaseViewModel = null;
            try
            {
                var displayedPatients = new Collection<Patients>();
                var childWindow = new ChildWindowLauncherFacade();
                var windowTitle = new LocalizationData("EmailChooseStudy",
                    "Email- Choose study(s)", typeof(Properties.Resources));
                exportFromDatabaseViewModel = new ExportFromDatabaseViewModel(false);

                foreach (var patientID in attachedPatients)
                {
                    // Attachments store patient IDs as strings, so they are matched against
                    // Id.ToString(). For example, "42" selects the patient whose Id is 42. IDs
                    // with no match are skipped.
                    var item = exportFromDatabaseViewModel.PatientsCollection.FirstOrDefault(patient => patient.Id.ToString().Equals(patientID));

                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }

                childWindow.LaunchChildWindow(windowTitle.Value.ToString(), exportFromDatabaseViewModel, new ExportFromDatabaseView());

                // WindowStatus is read only after LaunchChildWindow returns. On OK, every patient
                // still ticked is returned, including preselected ones the user left ticked.
                if (exportFromDatabaseViewModel.WindowStatus.Equals(PopUpStatus.OK))
                {
                    foreach (var patient in exportFromDatabaseViewModel.PatientsCollection)
                    {
                        if (patient.IsSelected)
                        {
                            displayedPatients.Add(patient);
                        }
                    }
                }
                else if (attachedPatients.Count > 0)
                {
                    // On cancel, the previously attached patients are looked up again in the same
                    // collection, so the caller gets back its old selection. With nothing
                    // attached, an empty collection is returned.
                    foreach (var patientID in attachedPatients)
                    {
                        var item = exportFromDatabaseViewModel.PatientsCollection.FirstOrDefault(item1 => item1.Id.ToString().Equals(patientID));

                        if (item != null)
                        {
                            displayedPatients.Add(item);
                        }
                    }
                }

                return displayedPatients;

            }
            catch (System.Exception)
            {
                // The rethrow keeps the original stack trace, and the finally block still disposes
                // the view model.
                throw;
            }
            finally
            {
                if (exportFromDatabaseViewModel != null)
                {
                    exportFromDatabaseViewModel.Dispose();
                }
            }
        }


        /// <summary>
        /// This method used to display the messages to the user.
        /// </summary>
        /// <param name="message">Message to displayed.</param>
        public void DisplayMessage(string message)
        {
            WpfMessageBox.Show(message, @"Email");
        }

        /// <summary>
        /// Display Programming template.
        /// </summary>
        /// <param name="programTemplates">Program template collection</param>
        /// <returns>Selected program template collection</returns>
        public Collection<ProgramTemplate.ProgramTemplate> DisplayTemplates(Collection<ProgramTemplate.ProgramTemplate> programTemplates)
        {
            var childWindow = new ChildWindowLauncherFacade();
            var selectedItems = new Collection<ProgramTemplate.ProgramTemplate>();
            // The picker view model is built from the templates passed in. The caller marks each
            // of these as selected.
            var viewModel = new ProgramTemplateViewModel(programTemplates);
            var windowTitle = new LocalizationData("Programming_Template_Header", "Programming template", typeof(Properties.Resources));

            childWindow.LaunchChildWindow(windowTitle.Value.ToString(), viewModel, new ProgramTemplateUi());

            if (viewModel.IsOk)
            {
                foreach (var template in viewModel.ProgramTemplates)
                {
                    if (template.IsSelected)
                    {
                        selectedItems.Add(template);
                    }
                }
            }
            else if (programTemplates.Count > 0)
            {
                foreach (var template in programTemplates)
                {
                    if (template.IsSelected)
                    {
                        selectedItems.Add(template);
                    }
                }
            }

            return selectedItems;
        }
    }
}
