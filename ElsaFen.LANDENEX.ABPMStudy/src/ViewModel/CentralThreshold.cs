/*
 * Builds one time period's threshold state, awake or asleep per the constructor flag, as a Global
 * and a Custom slider view model side by side. The constructor reads the study-wide IsGlobal flag
 * and fills only the matching model with that period's values.
 */
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class CentralThreshold : ViewModelBase
    {
        private UseThresholdSilderViewModel m_Global;
        private UseThresholdSilderViewModel m_Custom;

        public UseThresholdSilderViewModel Custom
        {
            get { return m_Custom; }
            set
            {
                SetProperty(ref m_Custom, value, () => Custom);
            }
        }

        public UseThresholdSilderViewModel Global
        {
            get { return m_Global; }
            set
            {
                SetProperty(ref m_Global, value, () => Global);
            }
        }

        public CentralThreshold(bool isAwake)
        {
            bool isGlobal = ABPStudyDataHelper.Instance.CentralThreshold.IsGlobal;

            Global = new UseThresholdSilderViewModel(isAwake);
            Custom = new UseThresholdSilderViewModel(isAwake);
            // Only one model is populated. For example, with IsGlobal true and isAwake false,
            // Global gets asleep values and Custom keeps its freshly constructed state.
            if (isGlobal)
            {
                if (isAwake)
                {
                    Global.PopulateAwakeThreshold();
                }
                else
                {
                    Global.PopulateAsleepThreshold();
                }
            }
            else
            {
                if (isAwake)
                {
                    Custom.PopulateAwakeThreshold();
                }
                else
                {
                    Custom.PopulateAsleepThreshold();
                }
            }
        }
    }
}
