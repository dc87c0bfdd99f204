/*
 * A bindable item pairing a subgroup name with a selection flag; both setters store through
 * SetProperty from NotifyPropertyChangedBase, handing it the backing field, the new value and a
 * lambda naming the property.
 */
namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    using Helper;
   using ViewModelHelper;
    public class SubGroup : NotifyPropertyChangedBase
    {
        #region Private Variable

        private string _subGroupName;
        /// <summary>
        /// Starts as false, so a new SubGroup is unselected until IsSelected is set.
        /// </summary>
        private bool _isSelected;

        #endregion
        public bool IsSelected

        {
            get
            {
                return _isSelected;
            }

            set
            {
                SetProperty(ref _isSelected, value, () => IsSelected);

            }

        }
        public string SubGroupName
        {
            get
           {
                return _subGroupName;
            }
            set 
            {
                SetProperty(ref _subGroupName, value, () => SubGroupName);
            }
        }
    }

}
