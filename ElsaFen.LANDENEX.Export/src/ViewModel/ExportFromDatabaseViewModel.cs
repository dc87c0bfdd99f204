namespace ElsaFen.LANDENEX.Export.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DataComponents;
    using Domain.Groups.Models;
    using Domain.Groups.Services;
    using Helper;
    using Model;
    using ViewModelHelper;

    /// <summary>
    /// Represents a view model for the ExportFromDatabaseView: the list of patients
    /// with studies in the database, from which the user chooses the ones to export or e-mail.
    /// </summary>
    public class ExportFromDatabaseViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// The patients with studies.
        /// </summary>
        private List<Patients> patientsCollection;

        /// <summary>
        /// Initializes a new instance of the ExportFromDatabaseViewModel class.
        /// </summary>
        /// <param name="isExport">True when the studies are chosen for export, false when they are chosen for e-mail.</param>
        public ExportFromDatabaseViewModel(bool isExport)
        {
            this.WindowStatus = PopUpStatus.Cancel;
            this.OkCommand = new RelayCommand(p => this.ExecuteOkCommand(), p => this.CanExecuteOkCommand());
            this.CancelCommand = new RelayCommand(p => this.ExecuteCancelCommand());
            this.PatientsCollection = new PatientGroupsService(new GroupModel()).GetPatientsByGroup(DefaultGroups.Studies).ToList();
        }

        /// <summary>
        /// Gets or sets the Ok command.
        /// </summary>
        public RelayCommand OkCommand { get; set; }

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets the patients with studies; the chosen ones have IsSelected set.
        /// </summary>
        public List<Patients> PatientsCollection
        {
            get
            {
                return this.patientsCollection;
            }

            set
            {
                this.SetProperty(ref this.patientsCollection, value, () => this.PatientsCollection);
            }
        }

        /// <summary>
        /// Closes the window with the chosen patients.
        /// </summary>
        private void ExecuteOkCommand()
        {
            this.WindowStatus = PopUpStatus.Ok;
            this.RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// Closes the window without a choice.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            this.WindowStatus = PopUpStatus.Cancel;
            this.RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// Ok is possible when at least one patient is chosen.
        /// </summary>
        /// <returns>True when a patient is chosen.</returns>
        private bool CanExecuteOkCommand()
        {
            return this.PatientsCollection != null && this.PatientsCollection.Any(p => p.IsSelected);
        }

        /// <summary>
        /// Releases the commands.
        /// </summary>
        public void Dispose()
        {
            this.OkCommand.Dispose();
            this.CancelCommand.Dispose();
        }
    }
}
