using System;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Services;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.PatientInformation.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
	/// <summary>
	///     This is the ViewModel for deleting patient data
	/// </summary>
	public class DeletePatientDataViewModel : ViewModelBase
	{
		#region Properties, Indexers

		public override string HelpId => studyDetailViewModel.HelpId;

		public bool IsCanceled { get; set; }

		public RelayCommand TabCommand { get; set; }

		public RelayCommand CancelCommand { get; set; }

		public RelayCommand DeleteCommand { get; set; }

		#endregion

		#region Fields

		private readonly PatientGroupsService patientGroupsService;
		private readonly Patients selectedPatient;
		private readonly long currentStudyId;
		private readonly StudyDetailViewModel studyDetailViewModel;
		private readonly OrderDetailViewModel orderDetailViewModel;
		private ViewModelBase content;

		#endregion
        /// <summary>
        ///     This is the constructor for deleting patient data
        /// </summary>
        public DeletePatientDataViewModel(PatientGroupsService patientGroupsService, Patients selectedPatient, long currentStudyId)
		{
			this.patientGroupsService = patientGroupsService;
			this.selectedPatient = selectedPatient;
			this.currentStudyId = currentStudyId;

			DeleteCommand = new RelayCommand(parameter => ExecuteDeleteCommand(), parameter => CanExecuteDeleteCommand());
			TabCommand = new RelayCommand(parameter => ExecuteTabCommand((PatientDataDeleteTab) parameter));
			CancelCommand = new RelayCommand(parameter => ExecuteCancelCommand());

			studyDetailViewModel = new StudyDetailViewModel(this.selectedPatient, this.patientGroupsService, Helper.StudyStatus.DeleteStudy, this.currentStudyId);
			orderDetailViewModel = new OrderDetailViewModel(this.patientGroupsService, this.selectedPatient);

			ExecuteTabCommand(PatientDataDeleteTab.Studies);
		}

        /// <summary>
        ///     Gets or sets the content of the window
        /// </summary>
        public ViewModelBase Content
		{
			get { return content; }
			set { SetProperty(ref content, value, () => Content); }
		}

        /// <summary>
        ///     This function is used to execute tab command
        /// </summary>
        private void ExecuteTabCommand(PatientDataDeleteTab deleteTab)
		{
			ViewModelBase viewModelBase;
			switch (deleteTab)
			{
				case PatientDataDeleteTab.Studies:
					viewModelBase = studyDetailViewModel;
					break;
				case PatientDataDeleteTab.Orders:
					viewModelBase = orderDetailViewModel;
					break;
				default:
					viewModelBase = null;
					break;
			}
			Content = viewModelBase;
		}

        /// <summary>
        ///     This function is used to execute the cancel command
        /// </summary>
        private void ExecuteCancelCommand()
		{
			IsCanceled = true;
			RaiseClose(null, EventArgs.Empty);
		}

        /// <summary>
        ///     This function is used to do validation on the can execute the delete command
        /// </summary>
        private bool CanExecuteDeleteCommand()
		{
			return studyDetailViewModel.LandenexStudyDetailCollection.Any(s => s.IsStudySelected) || orderDetailViewModel.Orders.Any(o => o.IsSelected);
		}

        /// <summary>
        ///     This function is used to execute the delete command
        /// </summary>
        private void ExecuteDeleteCommand()
		{
			var result = WpfMessageBox.Show(new LocalizationData().GetLocalizedValue("Delete_Order_Study_Confirmation", "About to delete studies or orders are you sure?", typeof(Resources)), null, null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.None, null);
			if (result == WpfMessageBoxResult.Yes)
			{
				studyDetailViewModel.DeleteStudies();
				orderDetailViewModel.DeleteOrders();
			}
			RaiseClose(this, EventArgs.Empty);
		}
	}
}
