using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// Behind AvailableTemplatesView: pick one template name from the list.
    /// </summary>
    public class AvailableTemplatesViewModel : ViewModelBase
    {
        private string _selectedTemplateName;

        public AvailableTemplatesViewModel(IEnumerable<string> templateNames)
        {
            TemplateNames = new ObservableCollection<string>(templateNames);
            OkCommand = new RelayCommand(p => { WindowStatus = PopUpStatus.Ok; RaiseClose(this, System.EventArgs.Empty); }, p => !string.IsNullOrEmpty(SelectedTemplateName));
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
    }
}
