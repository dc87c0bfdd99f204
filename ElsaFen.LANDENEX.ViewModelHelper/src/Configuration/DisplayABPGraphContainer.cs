/*
 * Holds the colour list for the ABP graph display. The list field has no initializer, so ColorList
 * reads null until a collection is assigned.
 */
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    public class DisplayABPGraphContainer : NotifyPropertyChangedBase
    {
        private ObservableCollection<ColorContainer> m_Colors;

        public ObservableCollection<ColorContainer> ColorList
        {
            get
            {
                return m_Colors;
            }
            set
            {
                SetProperty(ref m_Colors, value, () => ColorList);
            }
        
        }
    }
}
