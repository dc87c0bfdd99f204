/*
 * Backs the brachial data tab of an ABPM study: it holds the list of readings shown in the grid,
 * the selected reading, the grid's colour and column-visibility settings, and which of three child
 * view models (overview graph, central data, AASI graph) fills the main area. Selection flows both
 * ways between the grid and the overview graph view model, guarded by a flag so that a change
 * coming from the graph is not pushed back to it. Each selection change also rebuilds the waveform
 * data handed to the central data view model. Changing the reading filter option refills the grid
 * from ABPStudyDataHelper. A global settings-updated event reloads comments, colours and column
 * visibility and returns the main area to the overview graph.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ABPMStudy.View;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model for the data tab; the overview graph view model is created in the constructor,
    /// while the AASI graph view model is only created the first time its command runs.
    /// </summary>
    public class ABPDataTabViewModel : ViewModelBase
    {
        /// <summary>
        /// Overview graph child view model; its selection is kept in step with
        /// SelectedBPDataReading in both directions.
        /// </summary>
        private ABPDataTabOverviewGraphViewModel m_ABPDataTabOverviewGraphViewModel;
        private CentralBPDataViewModel m_CentralBPDataViewModel;
        /// <summary>
        /// Created on first use by ExecuteAASIGraphCommand, so it stays null until the AASI view
        /// has been opened once.
        /// </summary>
        private AASIGraphViewModel _aasiGraphViewModel;

        /// <summary>
        /// Grid source collection; LoadData replaces it, and FillterGrid clears and refills it in
        /// place.
        /// </summary>
        private BPDataReadings m_bpdataReadings;
        private BPDataReading m_SelectedBPDataReading;

        private bool m_IsHRVisible;
        private bool m_IsCHRVisible;
       

        /// <summary>
        /// Holds whichever child view model is currently shown: the overview graph, central data or
        /// AASI graph view model.
        /// </summary>
        private object m_MainContent;
        private object m_gridContent;

        private string m_SelectedComment;
        private List<string> m_Comments;
        private List<string> m_ReadingOption;
        private string m_SelectedOption;

        private bool m_IsAASIGraph;

        private SolidColorBrush m_SelectionBarTextColor;
        private SolidColorBrush m_SelectionBarBackgroundColor;

        private SolidColorBrush m_SystolicColor;
        private SolidColorBrush m_SystolicBackgroundColor;

        private SolidColorBrush m_DiastolicTextColor;
        private SolidColorBrush m_DiastolicBackgroundColor;

        private bool m_IsOverivewGraphSelected;

        /// <summary>
        /// Kept in a field so that the catch block in ExecuteSetCommentCommand can close the child
        /// window it opened.
        /// </summary>
        private ChildWindowLauncherFacade m_WindowLauncherFacade;
      
        /// <summary>
        /// Returns the help id of the child view model currently shown, checked as overview graph,
        /// then AASI graph, then central data; any other content, including null, gets the fixed
        /// default id.
        /// </summary>
        public override string HelpId
        {
            get
            {
                var newViewModel = MainContent as ABPDataTabOverviewGraphViewModel;
                if (newViewModel != null)
                {
                    return newViewModel.HelpId;
                }

                var viewModel = MainContent as AASIGraphViewModel;
                if (viewModel != null)
                {
                    return viewModel.HelpId;
                }

                var cbpvView = MainContent as CentralBPDataViewModel;
                if (cbpvView != null)
                {
                    return cbpvView.HelpId;
                }

                return "00001";
            }
        }

        /// <summary>
        /// Raised by the three view commands with the name of the view just shown; it is not raised
        /// when OnSettingsUpdated or LoadData switch the main content.
        /// </summary>
        public event ABPDataTabSelectionChangedEventHandler AbpDataTabSelectionChangedEventHandler;

        public ABPDataTabOverviewGraphViewModel DataTabOverviewGraphViewModel
        {
            get { return m_ABPDataTabOverviewGraphViewModel; }
        }

        /// <summary>
        /// is central visible
        /// </summary>
        public bool IsCHRVisible
        {
            get { return m_IsCHRVisible; }
            set
            {
                this.SetProperty(ref m_IsCHRVisible, value, () => IsCHRVisible);
            }
        }

        /// <summary>
        /// is brachial visible
        /// </summary>
        public bool IsHRVisible
        {
            get { return m_IsHRVisible; }
            set
            {
                this.SetProperty(ref m_IsHRVisible, value, () => IsHRVisible);
            }
        }

        /// <summary>
        /// Gets or sets MainContent attribute
        /// </summary>
        public object MainContent
        {
            get { return m_MainContent; }
            set
            {
                this.SetProperty(ref m_MainContent, value, () => MainContent);
            }
        }


        /// <summary>
        /// Gets or sets BPDataReadings attribute
        /// </summary>
        public BPDataReadings BPDataReadings
        {
            get { return m_bpdataReadings; }
            set
            {
                this.SetProperty(ref m_bpdataReadings, value, () => BPDataReadings);
            }
        }

        /// <summary>
        /// Gets or sets SelectedBPDataReading attribute
        /// </summary>
        public BPDataReading SelectedBPDataReading
        {
            // Every set pushes the reading to the overview graph (unless the change came from it)
            // and rebuilds the central waveform, even when the value is unchanged or null.
            get { return m_SelectedBPDataReading; }
            set
            {
                this.SetProperty(ref m_SelectedBPDataReading, value, () => SelectedBPDataReading);
                // False only while ABPDataTabOverviewGraphViewModel_SelectionChanged copies the
                // graph's selection in, so the value is not written back to the graph that sent
                // it.
                if (m_SetOverviewSelectedReading)
                {
                    m_ABPDataTabOverviewGraphViewModel.SelectedBPDataReading = value;
                }
               
                UpdateCentralGraph();
            }
        }

        /// <summary>
        /// Gets or sets attribute
        /// </summary>
        public object GridContent
        {
            get { return m_gridContent; }
            set
            {
                this.SetProperty(ref m_gridContent, value, () => GridContent);
            }
        }

        /// <summary>
        /// Gets or sets Selected Comment attribute
        /// </summary>
        public string SelectedComment
        {
            get { return m_SelectedComment; }
            set
            {
                this.SetProperty(ref m_SelectedComment, value, () => SelectedComment);
            }
        }

        /// <summary>
        /// Gets or sets Comments attribute
        /// </summary>
        public List<string> Comments
        {
            get { return m_Comments; }
            set
            {
                this.SetProperty(ref m_Comments, value, () => Comments);
            }
        }

        /// <summary>
        /// Gets or sets attribute
        /// </summary>
        public List<string> ReadingOption
        {
            get { return m_ReadingOption; }
            set
            {
                this.SetProperty(ref m_ReadingOption, value, () => ReadingOption);
            }
        }

        /// <summary>
        /// Gets or sets attribute
        /// </summary>
        public string SelectedOption
        {
            get { return m_SelectedOption; }
            set
            {
                // FillterGrid runs whenever the new value is non-null, even if it equals the old
                // one, because the call comes after SetProperty and only tests for null; LoadData
                // relies on this to refill the grid.
                this.SetProperty(ref m_SelectedOption, value, () => SelectedOption);
                if (m_SelectedOption != null)
                {
                    FillterGrid();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsAASIGraph
        /// </summary>
        public bool IsAASIGraph
        {
            get { return m_IsAASIGraph; }
            set
            {
                this.SetProperty(ref m_IsAASIGraph, value, () => IsAASIGraph);
            }
        }

        /// <summary>
        /// Gets or sets SelectionBarTextColor attribute
        /// </summary>
        public SolidColorBrush SelectionBarTextColor
        {
            get { return m_SelectionBarTextColor; }
            set
            {
                this.SetProperty(ref m_SelectionBarTextColor, value, () => SelectionBarTextColor);
            }
        }

        /// <summary>
        /// Gets or sets SelectionBarBackgroundColor attribute
        /// </summary>
        public SolidColorBrush SelectionBarBackgroundColor
        {
            get { return m_SelectionBarBackgroundColor; }
            set
            {
                this.SetProperty(ref m_SelectionBarBackgroundColor, value, () => SelectionBarBackgroundColor);
            }
        }

        /// <summary>
        /// Gets or sets SystolicColor attribute
        /// </summary>
        public SolidColorBrush SystolicColor
        {
            get { return m_SystolicColor; }
            set
            {
                this.SetProperty(ref m_SystolicColor, value, () => SystolicColor);
            }
        }

        /// <summary>
        /// Gets or sets SystolicBackgroundColor attribute
        /// </summary>
        public SolidColorBrush SystolicBackgroundColor
        {
            get { return m_SystolicBackgroundColor; }
            set
            {
                this.SetProperty(ref m_SystolicBackgroundColor, value, () => SystolicBackgroundColor);
            }
        }

        /// <summary>
        /// Gets or sets DiastolicTextColor attribute
        /// </summary>
        public SolidColorBrush DiastolicTextColor
        {
            get { return m_DiastolicTextColor; }
            set
            {
                this.SetProperty(ref m_DiastolicTextColor, value, () => DiastolicTextColor);
            }
        }

        /// <summary>
        /// Gets or sets DiastolicBackgroundColor attribute
        /// </summary>
        public SolidColorBrush DiastolicBackgroundColor
        {
            get { return m_DiastolicBackgroundColor; }
            set { this.SetProperty(ref m_DiastolicBackgroundColor, value, () => DiastolicBackgroundColor); }
        }

        /// <summary>
        /// Raises the change notification on every set, even when the value is the same.
        /// </summary>
        public bool IsOverivewGraphSelected
        {
            get { return m_IsOverivewGraphSelected; }
            set
            {
                m_IsOverivewGraphSelected = value;
                NotifyPropertyChange("IsOverivewGraphSelected");
            }
        }


        /// <summary>
        /// Gets or sets attribute
        /// </summary>
        public RelayCommand SetCommentCommand { get; set; }

        /// <summary>
        /// Gets or sets attribute
        /// </summary>
        public RelayCommand GraphTypeCommand { get; set; }

        /// <summary>
        /// Gets or sets TagCommand attribute
        /// </summary>
        public RelayCommand TagCommand { get; set; }

        /// <summary>
        /// Gets or sets OverviewGraphCommand attribute
        /// </summary>
        public RelayCommand OverviewGraphCommand { get; set; }

        /// <summary>
        /// Gets or sets CentralDataCommand attribute
        /// </summary>
        public RelayCommand CentralDataCommand { get; set; }

        /// <summary>
        /// Gets or sets AASIGraphCommand attribute
        /// </summary>
        public RelayCommand AASIGraphCommand { get; set; }

        /// <summary>
        /// Gets or sets Populates ABPDataTab UI
        /// </summary>
        public IABPDataUiContract AbpDataUiContract { get; set; }

        /// <summary>
        /// Guard used by the SelectedBPDataReading setter; it is true except during the copy in
        /// ABPDataTabOverviewGraphViewModel_SelectionChanged.
        /// </summary>
        private bool m_SetOverviewSelectedReading = true;
        /// <summary>
        /// Callback passed to the overview graph view model and hooked to the AASI graph's
        /// SelectionChanged, so selection changes in either can reset the export button.
        /// </summary>
        private readonly Action _resetExportButtonState;

        #region Constructor

        /// <summary>
        /// The order matters: LoadReadingOption must have filled ReadingOption before LoadData
        /// reads ReadingOption[0], and the overview graph view model must exist before any
        /// selection is set.
        /// </summary>
        public ABPDataTabViewModel(Action resetExportButtonState)
        {
            _resetExportButtonState = resetExportButtonState;
            // The subscription to the configuration singleton is made here and is never removed in
            // this class.
            LandenexConfiguration.Instance.SettingsUpdated += this.OnSettingsUpdated;

            IsOverivewGraphSelected = true;

            // view command
            OverviewGraphCommand = new RelayCommand(p => { this.ExecuteOverviewGraphCommand(); });
            CentralDataCommand = new RelayCommand(p => ExecuteCentralDataCommand());
            AASIGraphCommand = new RelayCommand(p => ExecuteAASIGraphCommand());

            // tag command 
            TagCommand = new RelayCommand(p => ExecuteTagCommand(p), p => CanExecuteTagCommand(p));


            m_CentralBPDataViewModel = new CentralBPDataViewModel();

            // Takes its starting value from the configuration; OnSettingsUpdated refreshes it when
            // settings change.
            IsAASIGraph = LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI;

            // set comment command
            SetCommentCommand = new RelayCommand(p => this.ExecuteSetCommentCommand());

            // graph type command
            GraphTypeCommand = new RelayCommand(p => this.ExecuteGraphTypeCommand());

            m_ABPDataTabOverviewGraphViewModel = new ABPDataTabOverviewGraphViewModel(true, resetExportButtonState);
            // Selection made on the graph flows back into this view model and the grid through
            // this handler.
            m_ABPDataTabOverviewGraphViewModel.SelectionChanged += ABPDataTabOverviewGraphViewModel_SelectionChanged;
            m_ABPDataTabOverviewGraphViewModel.UpdateBpDataReadingComment += this.OnUpdateComment;

            LoadColor();
            LoadComments();
            LoadReadingOption();
        }

     

        /// <summary>
        /// Keeps PropertyChanged subscriptions matched to the collection: items that leave are
        /// unhooked and items that arrive are hooked.
        /// </summary>
        private void BPDataReadings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    item.PropertyChanged -= this.Item_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                {
                    item.PropertyChanged += this.Item_PropertyChanged;
                }
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Load brachial data
        /// </summary>
        public void LoadData()
        {
            if (BPDataReadings != null)
            {
                foreach (INotifyPropertyChanged item in BPDataReadings)
                {
                    item.PropertyChanged -= this.Item_PropertyChanged;
                }
            }

            // A new collection instance replaces the bound one, so the grid picks it up through
            // the BPDataReadings change notification.
            BPDataReadings = new BPDataReadings();
            
            BPDataReadings.CollectionChanged += BPDataReadings_CollectionChanged;

            this.IsOverivewGraphSelected = true;

            if (m_ABPDataTabOverviewGraphViewModel.MainGraphContract != null)
                {
                    m_ABPDataTabOverviewGraphViewModel.MainGraphContract.Dispose();
                }
                     
                
                // The first time no option is chosen yet, so the first entry (events and readings)
                // is chosen; otherwise the current option is reassigned only to make its setter
                // run FillterGrid again.
                if (string.IsNullOrWhiteSpace(this.SelectedOption))
                {
                    this.SelectedOption = this.ReadingOption[0];
                }
                else
                {
                    this.SelectedOption = this.SelectedOption;
                }

                // Runs after the grid has been refilled, so the graph loads once the readings
                // collection is populated.
                m_ABPDataTabOverviewGraphViewModel.LoadData();

                MainContent = this.m_ABPDataTabOverviewGraphViewModel;
            

            SetGridColumnVisibility();
        }

        /// <summary>
        /// Brachial heart rate wins: when both sources enable heart rate only the brachial column
        /// shows, so at most one of the two flags is ever true.
        /// </summary>
        private void SetGridColumnVisibility()
        {
            if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.BrachialDataSource.HeartRate)
            {
                this.IsHRVisible = true;
                this.IsCHRVisible = false;
                return;
            }

            if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.CentralDataSource.HeartRate)
            {
                this.IsHRVisible = false;
                this.IsCHRVisible = true;
                return;
            }

            this.IsHRVisible = false;
            this.IsCHRVisible = false;
        }

        /// <summary>
        /// Handles a comment change reported by the overview graph: it writes the translated
        /// comment onto the matching event row in the grid, then stores the matching event marker
        /// symbol on the patient program's event code with the same timestamp.
        /// </summary>
        private void OnUpdateComment(BPDataReading e)
        {
            if (this.BPDataReadings != null)
            {
                if (this.BPDataReadings.Count > 0)
                {
                    // Only event rows are matched, by an exact ReadingDateTime comparison; the
                    // first match wins.
                    var bpDataReading = this.BPDataReadings.FirstOrDefault(item => item.IsEvent & (
                                                        item.ReadingDateTime == e.ReadingDateTime));

                    if (bpDataReading != null)
                    {
                        // The comment text is used both as the resource key and as its fallback,
                        // so text with no resource entry is stored unchanged.
                        bpDataReading.Comment = LocalizationManager.Instance().Translate(
                                                            e.Comment, e.Comment, typeof(Resources)).ToString();
                    }

                    if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null)
                    {
                        foreach (LANDENEXEventCode code in ABPStudyDataHelper.Instance.LANDENEXPatientProgram.BPDataEventCodes)
                        {
                            // Codes with a zero or negative year, month or day are skipped, since
                            // they cannot form a DateTime.
                            if (code.Year > 0 && code.Month > 0 && code.Day > 0)
                            {
                                // Only codes from 0 to 120 inclusive are looked at; others are
                                // left alone.
                                if (code.Code >= 0 && code.Code <= 120)
                                {
                                    DateTime eventDateTime = new DateTime(code.Year, code.Month, code.Day, code.Hour, code.Minute, code.Second);
                                    EventMarkerSymbol eventMarkerSymbol;

                                    // Enum.TryParse matches member names exactly by case and also
                                    // accepts numeric strings, so a comment such as "3" parses as
                                    // the value 3. The loop stops at the first code whose
                                    // timestamp and symbol both match.
                                    if (eventDateTime.Equals(e.ReadingDateTime) && Enum.TryParse<EventMarkerSymbol>(e.Comment, out eventMarkerSymbol))
                                    {
                                        code.SymbolId = (int)eventMarkerSymbol;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Launches setcomment popup
        /// </summary>
        private void ExecuteSetCommentCommand()
        {
            // Opens the comment editor for the selected reading and writes the chosen comment back
            // only when the dialog reports a selection; it does nothing when no reading is
            // selected.
            try
            {
                if (m_SelectedBPDataReading != null)
                {
                    m_WindowLauncherFacade = new ChildWindowLauncherFacade();
                    var childViewTitle = new LocalizationData("EditComment", "Edit Comment", typeof(Resources));                  
                    var setCommentViewModel = new SetCommentViewModel(m_SelectedBPDataReading.Comment);
                    m_WindowLauncherFacade.LaunchChildWindow(((object)childViewTitle.Value).ToString(),
                                                            setCommentViewModel, new SetCommentView());
                    // IsSelected is read right after LaunchChildWindow returns, so the comment is
                    // written only if the editor set it by then.
                    if (setCommentViewModel.IsSelected)
                    {
                        this.SelectedBPDataReading.Comment = setCommentViewModel.SelectedComment;
                    }
                }
            }
            catch (Exception exception)
            {
                // Closes the child window before the error is wrapped, so a failure does not leave
                // the dialog open.
                m_WindowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// Changes graph type
        /// </summary>
        private void ExecuteGraphTypeCommand()
        {
            // Toggles between scatter and line; any chart type other than scatter switches to
            // scatter.
            if (m_ABPDataTabOverviewGraphViewModel.ChartType == GraphType.Scatter)
            {
                m_ABPDataTabOverviewGraphViewModel.ChartType = GraphType.Line;
            }
            else
            {
                m_ABPDataTabOverviewGraphViewModel.ChartType = GraphType.Scatter;
            }
        }

        /// <summary>
        /// After a settings change, the AASI flag, comments, colours and column visibility are
        /// reloaded, and the main area is forced back to the overview graph whatever view was
        /// showing.
        /// </summary>
        private void OnSettingsUpdated(object sender, EventArgs e)
        {
            IsAASIGraph = LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI;

            MainContent = m_ABPDataTabOverviewGraphViewModel;

            this.LoadComments();
            this.LoadColor();
            SetGridColumnVisibility();
        }

        /// <summary>
        /// Rebuilds the grid in place from ABPStudyDataHelper according to SelectedOption, then
        /// selects the first row on the overview graph.
        /// </summary>
        private void FillterGrid()
        {
            try
            {
                // Handlers are detached from each item first so the cleared readings stay
                // unhooked.
                foreach (INotifyPropertyChanged item in this.BPDataReadings)
                {
                    item.PropertyChanged -= this.Item_PropertyChanged;
                }

                this.BPDataReadings.Clear();

                string eventsOnlyBtnLabel = new LocalizationData().GetLocalizedValue("EventsOnlyLabel",
                                                "Events Only", typeof(Resources));

                // The option is compared with the localized "Events Only" label; any other value,
                // including the events-and-readings label, loads readings and events together.
                if (m_SelectedOption.Equals(eventsOnlyBtnLabel))
                {
                    var bPDataReadingsList = ABPStudyDataHelper.Instance.GetEventsOnly();

                    foreach (var item in bPDataReadingsList)
                    {
                        this.BPDataReadings.Add(item);
                    }
                }
                else
                {
                    var eventAndreadingList = ABPStudyDataHelper.Instance.GetReadingsAndEvents();

                    foreach (var item in eventAndreadingList)
                    {
                        this.BPDataReadings.Add(item);
                    }
                }

                if (this.BPDataReadings.Count > 0)
                {
                    // Selection is set on the overview graph, not on this view model; if that
                    // raises SelectionChanged, ABPDataTabOverviewGraphViewModel_SelectionChanged
                    // copies it into SelectedBPDataReading. An empty result leaves the selection
                    // as it was.
                    m_ABPDataTabOverviewGraphViewModel.SelectedBPDataReading = this.BPDataReadings.First();
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// Reacts to a selection made on the overview graph; the reference check ignores echoes of
        /// a selection this view model already holds.
        /// </summary>
        private void ABPDataTabOverviewGraphViewModel_SelectionChanged(object sender, EventArgs e)
        {
            if (!ReferenceEquals(m_ABPDataTabOverviewGraphViewModel.SelectedBPDataReading, m_SelectedBPDataReading))
            {
                // Clearing the flag stops the SelectedBPDataReading setter from writing the same
                // reading back to the graph; it is set back to true straight after.
                m_SetOverviewSelectedReading = false;
                this.SelectedBPDataReading = m_ABPDataTabOverviewGraphViewModel.SelectedBPDataReading;
                m_SetOverviewSelectedReading = true;
                if (this.AbpDataUiContract != null && this.SelectedBPDataReading != null)
                {
                    // Scrolls the grid so the reading chosen on the graph can be seen, when a UI
                    // contract has been supplied.
                    this.AbpDataUiContract.BringItemIntoView(this.SelectedBPDataReading);
                }
            }
        }

        /// <summary>
        /// Writes the field directly, bypassing the property setter, so no change notification is
        /// raised for SelectedBPDataReading; the graph, AASI view and central data are then
        /// refreshed by hand.
        /// </summary>
        private void ExecuteTagCommand(object param)
        {
            m_SelectedBPDataReading = param as BPDataReading;

            if (this.SelectedBPDataReading != null)
            {
                m_ABPDataTabOverviewGraphViewModel.SelectedBPDataReading = this.SelectedBPDataReading;
                m_ABPDataTabOverviewGraphViewModel.UpdateGraph();
                // The AASI view model exists only once its view has been opened, so it is
                // refreshed only then.
                if (_aasiGraphViewModel != null)
                {
                    _aasiGraphViewModel.Refresh();
                }
                UpdateCentralGraph();
            }
        }

        /// <summary>
        /// Allows tagging only for a real reading: a null or non-BPDataReading parameter, an event
        /// row or an erroneous event code all return false.
        /// </summary>
        private bool CanExecuteTagCommand(object param)
        {
            bool canExecuteTagCommand = true;
            var selectedBPDataReading = param as BPDataReading;

            if (selectedBPDataReading == null)
            {
                canExecuteTagCommand = false;
            }
            else if (selectedBPDataReading.IsErroneousEventCode || selectedBPDataReading.IsEvent)
            {
                canExecuteTagCommand = false;
            }

            return canExecuteTagCommand;
        }

        /// <summary>
        /// Executes when user clicks Overview Graph button
        /// </summary>
        private void ExecuteOverviewGraphCommand()
        {
            // Recreates the overview graph view model if it has become null; a recreated one does
            // not get the selection and comment handlers that the constructor attached.
            if (m_ABPDataTabOverviewGraphViewModel == null)
            {
                m_ABPDataTabOverviewGraphViewModel = new ABPDataTabOverviewGraphViewModel(true, _resetExportButtonState);
            }

            if (m_ABPDataTabOverviewGraphViewModel.MainGraphContract != null)
            {
                // The graph contract is disposed only when switching from another view, so
                // clicking the button while the graph is already showing keeps it as it is.
                if (MainContent.GetType() != typeof(ABPDataTabOverviewGraphViewModel))
                {
                    m_ABPDataTabOverviewGraphViewModel.MainGraphContract.Dispose();
                }
            }

            this.MainContent = m_ABPDataTabOverviewGraphViewModel;

            if (AbpDataTabSelectionChangedEventHandler != null)
            {
                AbpDataTabSelectionChangedEventHandler(ABPDataTabName.OverviewGraph);
            }
        }

        /// <summary>
        /// Executes when user clicks Central Data button
        /// </summary>
        private void ExecuteCentralDataCommand()
        {
            if (m_CentralBPDataViewModel == null)
            {
                m_CentralBPDataViewModel = new CentralBPDataViewModel();
            }

            // The central view's UI is disposed only when the main area currently shows something
            // else.
            if (m_CentralBPDataViewModel.CBPView != null && MainContent.GetType() != typeof(CentralBPDataViewModel))
            {
                m_CentralBPDataViewModel.CBPView.DisposeUI();
            }

            MainContent = m_CentralBPDataViewModel;
            if (AbpDataTabSelectionChangedEventHandler != null)
            {
                AbpDataTabSelectionChangedEventHandler(ABPDataTabName.CentralGraph);
            }
        }

        /// <summary>
        /// Method for executing AASI graph
        /// </summary>
        private void ExecuteAASIGraphCommand()
        {
            if (_aasiGraphViewModel == null)
            {
                _aasiGraphViewModel = new AASIGraphViewModel();
                // The handler is attached only when the view model is created, so repeated clicks
                // do not add it again.
                _aasiGraphViewModel.SelectionChanged += (s, e) => _resetExportButtonState?.Invoke();
            }
            
            // As with the other views, the AASI UI is disposed only when coming from a different
            // view.
            if (_aasiGraphViewModel.AasiUi != null && MainContent.GetType() != typeof(AASIGraphViewModel))
            {
                _aasiGraphViewModel.AasiUi.Dispose();
            }

            MainContent = _aasiGraphViewModel;
            if (AbpDataTabSelectionChangedEventHandler != null)
            {
                AbpDataTabSelectionChangedEventHandler(ABPDataTabName.AASIGraph);
            }            
        }


      
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads reading option
        /// </summary>
        private void LoadReadingOption()
        {
            // Builds the two filter options in a fixed order: index 0 is events and readings,
            // which LoadData uses as the default, and index 1 is events only.
            try
            {
                ReadingOption = new List<string>();
                LocalizationData localizedData = new LocalizationData();

                string readingLabel = localizedData.GetLocalizedValue("EventsAndReadingLabel",
                                                            "Events and Reading", typeof(Resources));
                ReadingOption.Add(readingLabel);

                string eventsOnlyLabel = localizedData.GetLocalizedValue("EventsOnlyLabel",
                                                        "Events Only", typeof(Resources));
                ReadingOption.Add(eventsOnlyLabel);
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// Loads comments
        /// </summary>
        private void LoadComments()
        {
            // Clears the current list and then replaces it with the diary comment texts from the
            // previously used configuration. Model exceptions pass through unchanged and any other
            // exception is wrapped.
            try
            {
                if (Comments != null)
                {
                    Comments.Clear();
                }

                ConfigurationModel configurationPersistModel = new ConfigurationModel();
                ConfigurationContainerBuilder configurationContainerBuilder = new ConfigurationContainerBuilder();

                configurationPersistModel.GetConfigByName(configurationPersistModel.GetPreviousConfiguration(), 
                    configurationContainerBuilder);
                this.Comments = (from comment in configurationContainerBuilder.DiaryCommentsContainer.CommentCollection
                                 select comment.CommentText).ToList();
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        // Update Central Graph
        /// </summary>
        private void UpdateCentralGraph()
        {
            if (this.m_CentralBPDataViewModel != null)
            {
                if (this.SelectedBPDataReading != null)
                {
                    // Waveforms are matched by the reading's CIndex; if none matches, an empty
                    // waveform with empty pulse and cuff collections is used instead.
                    CentralWaveformBPData waveformData = ABPStudyDataHelper.Instance.CentralWaveformBpDataReadings.FirstOrDefault(item => item.Index == this.SelectedBPDataReading.CIndex);
                    if (waveformData==null)
                    {
                        waveformData=new CentralWaveformBPData(){
                        CentralAveragePressurePulse=new Collection<float>(),
                        MeasuredBrachialCuffWaveform=new Collection<float>()                                                                                                };
                    }
                    // Changes below go to the object returned by Clone rather than to the waveform
                    // found in ABPStudyDataHelper.
                    CentralWaveformBPData waveformClone = waveformData.Clone();

                    // Tagged readings get both waveform collections cleared, so the central view
                    // receives pressures and time but no waveform.
                    if (m_SelectedBPDataReading.IsTagged)
                    {
                        waveformClone.CentralAveragePressurePulse.Clear();
                        waveformClone.MeasuredBrachialCuffWaveform.Clear();
                        waveformClone.IsTagged = m_SelectedBPDataReading.IsTagged;
                    }

                    waveformClone.HeartRate = (ushort)this.SelectedBPDataReading.HeartRate;

                    // Readings with an erroneous event code get systolic and diastolic set to zero
                    // instead of their brachial values.
                    if (this.SelectedBPDataReading.IsErroneousEventCode)
                    {
                        waveformClone.Systolic = 0;
                        waveformClone.Diastolic = 0;
                    }
                    else
                    {
                        waveformClone.Systolic = (ushort)this.SelectedBPDataReading.BrachialSysValue;
                        waveformClone.Diastolic = (ushort)this.SelectedBPDataReading.BrachialDiaValue;
                    }

                    waveformClone.Index = (ushort) this.SelectedBPDataReading.SrNo;
                    int year;
                    // Keeps the last two digits of the invariant four-digit year, so a year ending
                    // in 07 gives the text "07" and the value 7; TryParse leaves the value at 0 if
                    // parsing fails.
                    int.TryParse(this.SelectedBPDataReading.ReadingDateTime.Year.ToString(CultureInfo.InvariantCulture).Substring(2,2),out year);
                    waveformClone.Year = (byte)year;
                    waveformClone.Month = (byte)this.SelectedBPDataReading.ReadingDateTime.Month;
                    waveformClone.Day = (byte)this.SelectedBPDataReading.ReadingDateTime.Day;
                    waveformClone.Hour = (byte)this.SelectedBPDataReading.ReadingDateTime.Hour;
                    waveformClone.Min = (byte)this.SelectedBPDataReading.ReadingDateTime.Minute;
                    waveformClone.Sec = (byte)this.SelectedBPDataReading.ReadingDateTime.Second;

                    m_CentralBPDataViewModel.LANDENEXCentralWaveformBPData = waveformClone;                                                                                   
                }
            }
        }

        /// <summary>
        /// Loads colors
        /// </summary>
        private void LoadColor()
        {
            // Each brush comes from the first display colour entry whose label matches the
            // ColorLabel name; a missing label makes the BrachialBrush access throw, and that
            // error is wrapped as a view model exception.
            try
            {
                SelectionBarTextColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayTableContainer.ColorList.FirstOrDefault(p => p.Label == ColorLabel.SelectionBarText.ToString()).BrachialBrush;
                SelectionBarBackgroundColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayTableContainer.ColorList.FirstOrDefault(p => p.Label == ColorLabel.SelectionBarBackground.ToString()).BrachialBrush;

                SystolicColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayTableContainer.ColorList.FirstOrDefault(p => p.Label == ColorLabel.SytolicText.ToString()).BrachialBrush;
                SystolicBackgroundColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayTableContainer.ColorList.FirstOrDefault(p => p.Label == ColorLabel.SystolicBackground.ToString()).BrachialBrush;

                DiastolicTextColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayTableContainer.ColorList.FirstOrDefault(p => p.Label == ColorLabel.DiastolicText.ToString()).BrachialBrush;
                DiastolicBackgroundColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayTableContainer.ColorList.FirstOrDefault(p => p.Label == ColorLabel.DiastolicBackground.ToString()).BrachialBrush;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        #endregion

        #region Delegate Declarations

        /// <summary>
        /// Signature of AbpDataTabSelectionChangedEventHandler, which is passed the name of the
        /// view just shown.
        /// </summary>
        public delegate void ABPDataTabSelectionChangedEventHandler(ABPDataTabName abpDataTabName);
        #endregion
    }


}
