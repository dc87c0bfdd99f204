/*
 * Dialog state for the template list. The list and the delete command come from the caller, so a
 * delete here changes the caller's list. OK sets WindowStatus to Ok and closes. Cancel clears the
 * chosen name and closes, leaving WindowStatus as it was.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// Behind AvailableTemplatesView: pick one template name from the list, or delete one.
    /// </summary>
    public class AvailableTemplatesViewModel : ViewModelBase
    {
        private string _selectedTemplateName;

        public AvailableTemplatesViewModel(ObservableCollection<string> templateNames, RelayCommand deleteTemplateCommand)
        {
            TemplateNames = templateNames;
            DeleteTemplateCommand = deleteTemplateCommand;
            // OK is enabled only once a template name is chosen.
            OkCommand = new RelayCommand(p => { WindowStatus = PopUpStatus.Ok; RaiseClose(this, System.EventArgs.Empty); }, p => !string.IsNullOrEmpty(SelectedTemplateName));
            // Clearing the name on Cancel means a caller that checks only SelectedTemplateName
            // also sees no choice.
            CancelCommand = new RelayCommand(p => { SelectedTemplateName = null; RaiseClose(this, System.EventArgs.Empty); });
        }

        public ObservableCollection<string> TemplateNames { get; private set; }

        public string SelectedTemplateName
        {
            get { return _selectedTemplateName; }
            set { SetProperty(ref _selectedTemplateName, value, () => SelectedTemplateName); }
        }

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// The program monitor's delete command; it removes the name from the shared list.
        /// </summary>
        public RelayCommand DeleteTemplateCommand { get; private set; }
    }
}
