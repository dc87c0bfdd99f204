/*
 * Lists a patient's studies for viewing or deleting. The StudyStatus passed in selects the mode,
 * which sets checkbox and button visibility, the help id and what the OK, double-click and Enter
 * commands do. In delete mode, each study's SettingsUpdated event keeps the select-all
 * IsMainSelected box in step through the UpdatedByChild flag. DeleteStudies refuses when the
 * currently open study is checked; otherwise it deletes through the patient model and then removes
 * the studies from the patient's groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.Localization;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Services;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
  public class StudyDetailViewModel : ViewModelBase
  {
    private readonly Patients _selectedPatient;
    private readonly PatientModel _thePatientModel;
    private readonly PatientGroupsService _patientGroupsService;
    private bool _isMainSelected;
    private Visibility _checkBoxVisibility;
    private ObservableCollection<PatientStudy> _landenexStudyDetailCollection;
    private readonly long _currentStudyId;
    private PatientStudy _selectedStudy;

    #region Constructors

    /// <summary>
    /// The last argument is the program id of the open study, which DeleteStudies will not delete.
    /// </summary>
    public StudyDetailViewModel(Patients selectedPatient, PatientGroupsService patientGroupsService, StudyStatus theStudyStatus, long CurrentPatientProgramId)
    {
      _patientGroupsService = patientGroupsService;
      _selectedPatient = selectedPatient;

      var studyCollection = selectedPatient.Studies;
      LandenexStudyDetailCollection = new ObservableCollection<PatientStudy>();
      _checkBoxVisibility = Visibility.Collapsed;
      SetVisibility(theStudyStatus);

      // The setter runs UpdateCollection, but the collection is still empty here, so no study
      // changes.
      IsMainSelected = false;

      // Keeps SelectedStudy non-null when the patient has no studies; otherwise it is replaced by
      // the first study.
      _selectedStudy = new PatientStudy();
      _thePatientModel = PatientModel.Create();
      _currentStudyId = CurrentPatientProgramId;

      if (studyCollection != null && studyCollection.Any())
      {
        foreach (var item in studyCollection)
        {
          LandenexStudyDetailCollection.Add(item);
        }

        this.SelectedStudy = LandenexStudyDetailCollection[0];
      }

      // Only delete mode listens to each study's checkbox changes.
      if (theStudyStatus == StudyStatus.Delete)
      {
        this.UpdatedByChild = false;
        foreach (var patient in LandenexStudyDetailCollection)
        {
          patient.SettingsUpdated += Patient_SettingsUpdated;
        }
      }

      DeleteCommand = new RelayCommand(
          param => this.ExecuteDeleteCommand(),
          param => this.CanExecuteDeleteCommand()
          );

      CancelCommand = new RelayCommand(
          param => this.ExecuteCancelCommand())
          ;

      MouseDoubleClickCommand = new RelayCommand(
        param => this.ExecuteMouseDoubleClickCommand());

      GridReturnKeyCommand = new RelayCommand(
        param => this.ExecuteGridReturnKeyCommand());
    }

    #endregion

    #region Overrides

    public override string HelpId
    {
      get
      {
        return CurrentStudyStatus != StudyStatus.Delete ? "00015" : "00045";
      }
    }

    #endregion

    #region Property

    public ObservableCollection<PatientStudy> LandenexStudyDetailCollection
    {
      get { return _landenexStudyDetailCollection; }
      set { this.SetProperty(ref _landenexStudyDetailCollection, value, () => LandenexStudyDetailCollection); }
    }

    public bool UpdatedByChild { get; set; }

    public RelayCommand CancelCommand { get; set; }

    public RelayCommand DeleteCommand { get; set; }

    public RelayCommand MouseDoubleClickCommand { get; set; }

    public RelayCommand GridReturnKeyCommand { get; set; }

    public StudyStatus CurrentStudyStatus { get; set; }

    public PatientStudy SelectedStudy
    {
      get { return _selectedStudy; }
      set
      {
        this.SetProperty(ref _selectedStudy, value, () => SelectedStudy);
      }
    }

    public Visibility CheckBoxVisibility
    {
      get { return _checkBoxVisibility; }
      set
      {
        this.SetProperty(ref _checkBoxVisibility, value, () => CheckBoxVisibility);
      }
    }

    public Visibility HideButtonWhenDeleteMode
    {
      get;
      set;
    }

    public bool IsMainSelected
    {
      get { return _isMainSelected; }
      set
      {
        this.SetProperty(ref _isMainSelected, value, () => IsMainSelected);
        UpdateCollection();
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// UpdatedByChild is raised before IsMainSelected is set so that UpdateCollection leaves the
    /// studies alone; without it, unchecking one study would uncheck them all. With three checked
    /// studies, unchecking one clears select-all and the other two stay checked; checking the third
    /// of three sets it.
    /// </summary>
    private void Patient_SettingsUpdated(object sender, EventArgs e)
    {
      var patientStudy = sender as PatientStudy;
      if (patientStudy != null && (patientStudy.IsStudySelected == false))
      {
        UpdatedByChild = true;
        this.IsMainSelected = false;
      }
      else if (LandenexStudyDetailCollection.Where(c => c.IsStudySelected == true).Count() ==
              LandenexStudyDetailCollection.Count)
      {
        UpdatedByChild = true;
        this.IsMainSelected = true;
      }

    }

    private void ExecuteMouseDoubleClickCommand()
    {
      ExecuteOkCommand();
    }
    private void ExecuteGridReturnKeyCommand()
    {
      ExecuteOkCommand();
    }
    private void ExecuteOkCommand()
    {
      // In View mode this closes the window; in Delete mode it deletes without closing; other
      // statuses, such as Cancel, do nothing.
      switch (this.CurrentStudyStatus)
      {
        case StudyStatus.View:

          RaiseClose(null, EventArgs.Empty);

          break;
        case StudyStatus.Delete:

          DeleteStudies();
          break;

      }
    }

    private void SetVisibility(StudyStatus studyStatus)
    {
      CurrentStudyStatus = studyStatus;
      CheckBoxVisibility = CurrentStudyStatus == StudyStatus.View ? Visibility.Collapsed : Visibility.Visible;
      HideButtonWhenDeleteMode = CurrentStudyStatus == StudyStatus.Delete ? Visibility.Collapsed : Visibility.Visible;
    }

    private void ExecuteCancelCommand()
    {
      // Setting Cancel before closing lets the caller tell a cancel from a view close, and it also
      // disables the delete command.
      CurrentStudyStatus = StudyStatus.Cancel;
      RaiseClose(null, EventArgs.Empty);
    }
    private bool CanExecuteDeleteCommand()
    {

      // View mode needs only a selected row; Delete mode needs at least one checked study.
      switch (CurrentStudyStatus)
      {
        case StudyStatus.View:

          return SelectedStudy != null;

        case StudyStatus.Delete:

          return this.LandenexStudyDetailCollection.Where(c => c.IsStudySelected == true).Any();

        default:
          return false;
      }
    }

    private void ExecuteDeleteCommand()
    {
      ExecuteOkCommand();

    }
    public void DeleteStudies()
    {
      try
      {
        // Any checked study whose program id equals the open one blocks the whole deletion, and
        // the message names the first such study.
        var patientStudies = this.LandenexStudyDetailCollection.Where(c => c.PatientProgramId == _currentStudyId && c.IsStudySelected == true);

        if (patientStudies.Any())
        {
          var dialog = new LocalizationData();
          MessageBoxDialog.View.WpfMessageBox.Show(string.Format(dialog.GetLocalizedValue("Study_Open", "Study {0} is open,you can not delete the study", typeof(Properties.Resources)), patientStudies.FirstOrDefault().StudyNumber));
        }
        else
        {
          var studiesToRemove = GetPatientProgramIdsFromLandenexStudyDetails();
          if (studiesToRemove.Any())
          {
            // Group membership is removed only when the model reports that the delete succeeded.
            if (_thePatientModel.DeleteStudy(studiesToRemove))
            {
              _patientGroupsService.RemoveStudiesFromPatientByExternalId(_selectedPatient.ActualPatientId, studiesToRemove);
            }
          }
        }
      }
      catch (LANDENEXModelException)
      {
        // Model exceptions pass through unchanged; any other exception is wrapped as a view-model
        // exception.
        throw;
      }
      catch (Exception ex)
      {
        throw new LANDENEXViewModelException(ex);
      }
    }

    private IEnumerable<long> GetPatientProgramIdsFromLandenexStudyDetails()
    {
      // With select-all on, every listed study is taken whatever its own checkbox says. The result
      // is a deferred query, so each consumer enumerates the current collection again.
      var selectedStudyDetail = IsMainSelected
        ? this.LandenexStudyDetailCollection
        : this.LandenexStudyDetailCollection.Where(patientStudy => patientStudy.IsStudySelected);

      return selectedStudyDetail.Select(patientStudy => patientStudy.PatientProgramId);
    }

    private void UpdateCollection()
    {
      // Pushes the select-all value down to every study unless a study caused the change. The flag
      // is cleared either way, so the next user click on select-all is applied.
      if (UpdatedByChild == false)
      {
        foreach (var stu in this.LandenexStudyDetailCollection)
        {
          stu.IsStudySelected = this.IsMainSelected;
        }
      }

      UpdatedByChild = false;

    }
    #endregion
  }
}
