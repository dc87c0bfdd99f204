using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of the dose-response statistics tab: the study's dose-response sequences and the one whose graphs are shown.
    /// </summary>
    public class DoseResponseStatisticsViewModel : ViewModelBase
    {
        private Collection<DosageResponseSequence> m_DosageResponseSequences;
        private DosageResponseSequence m_SelectedSequence;

        /// <summary>Gets or sets the view that draws the graphs.</summary>
        public IDosageResponse DosageResponseUi { get; set; }

        public Collection<DosageResponseSequence> DosageResponseSequences
        {
            get { return m_DosageResponseSequences; }
            private set { SetProperty(ref m_DosageResponseSequences, value, () => DosageResponseSequences); }
        }

        public DosageResponseSequence SelectedSequence
        {
            get { return m_SelectedSequence; }
            set
            {
                SetProperty(ref m_SelectedSequence, value, () => SelectedSequence);
                ABPStudyDataHelper.Instance.SelectedDoseResponseSequence = value;
                if (value != null && DosageResponseUi != null)
                {
                    DosageResponseUi.RefreshGraphs(value);
                }
            }
        }

        /// <summary>
        /// Shows the given sequences; the selected one stays selected if it is still there, else the first is selected.
        /// </summary>
        public void UpdateDosageResponseSequences(Collection<DosageResponseSequence> sequences)
        {
            DosageResponseSequences = sequences ?? new Collection<DosageResponseSequence>();
            SelectedSequence = DosageResponseSequences.Contains(SelectedSequence) ? SelectedSequence : DosageResponseSequences.FirstOrDefault();
        }
    }
}
