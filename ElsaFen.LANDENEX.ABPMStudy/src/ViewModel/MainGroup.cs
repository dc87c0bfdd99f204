/*
 * Holds one bindable top-level group: selection and focus flags, an internal name, a display name
 * and its child SubGroup items. Every setter hands its backing field, the new value and an
 * expression naming the property to SetProperty from NotifyPropertyChangedBase, so all five
 * properties share one update path.
 */
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class MainGroup : NotifyPropertyChangedBase
    {
        private bool _isSelected;
        public bool IsFocusable
        {
            get
            {
                return _isFocusable;
            }
            set
            {
                SetProperty(ref _isFocusable, value, () => IsFocusable);
            }
        }

        private bool _isFocusable;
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

        private string _mainGroupName;
        public string MainGroupName
        {
            get
            {
                return _mainGroupName;
            }
            set
            {
                SetProperty(ref _mainGroupName , value , () => MainGroupName);
            }
        }

        private string _mainGroupDisplayName;
        public string MainGroupDisplayName
        {
            get 
            { 
                return _mainGroupDisplayName; 
            }
            set
            {
                SetProperty(ref _mainGroupDisplayName,value , () => MainGroupDisplayName);
            }
        }
        private ObservableCollection<SubGroup> _subGroups;
        public ObservableCollection<SubGroup> SubGroups
        {
            get
            {
                return _subGroups;
            }
            set
            {
                // Only assigning a new collection instance goes through SetProperty; adding or
                // removing items in the existing ObservableCollection never reaches this setter,
                // and that collection raises its own CollectionChanged instead.
                SetProperty(ref _subGroups, value , () => SubGroups);
            }
        }
    }
}
