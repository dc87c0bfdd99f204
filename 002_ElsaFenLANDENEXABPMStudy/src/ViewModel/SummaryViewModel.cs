using System;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of the summary tab: the interpretive summary (the physician's interpretation) of the open study.
    /// </summary>
    public class SummaryViewModel : ViewModelBase
    {
        /// <summary>Gets or sets what is called when the shown data changes.</summary>
        public Action ResetExportButtonState { get; set; }

        /// <summary>
        /// Gets or sets the interpretive summary; it is kept in the study (saved with it).
        /// </summary>
        public string InterpretiveSummary
        {
            get
            {
                var program = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
                return program == null ? string.Empty : program.PhysicianIntepretations;
            }

            set
            {
                var program = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
                if (program == null || program.PhysicianIntepretations == value)
                {
                    return;
                }

                program.PhysicianIntepretations = value;
                NotifyPropertyChange("InterpretiveSummary");
                ResetExportButtonState?.Invoke();
            }
        }
    }
}
