using System.Windows;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// View model for the Data tab (parameter options and patient files).
    /// </summary>
    public class DataViewModel : ViewModelBase
    {
        private DataContainer _dataContainer;

        public DataContainer DataContainer
        {
            get { return _dataContainer; }
            set { SetProperty(ref _dataContainer, value, () => DataContainer); }
        }

        /// <summary>
        /// The AASI option is offered only where the white label enables the feature.
        /// </summary>
        public Visibility AasiVisibility => WhiteLabel.Configuration.Instance.Features.AASI.Visibility();

        public DataViewModel(DataContainer dataContainer)
        {
            DataContainer = dataContainer;
        }
    }
}
