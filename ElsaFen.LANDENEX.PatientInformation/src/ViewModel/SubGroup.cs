/*
 * Bindable sub-group entry holding a name and a selection flag; each setter goes through the base
 * class's SetProperty with a lambda naming the property.
 */
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
  public class SubGroup : NotifyPropertyChangedBase
  {
    private string _subGroupName;

    public bool IsSelected
    {
      get { return _isSelected; }

      set
      {
        this.SetProperty(ref _isSelected, value, () => IsSelected);
      }

    }

    public string SubGroupName
    {
      get { return _subGroupName; }

      set
      {
        this.SetProperty(ref _subGroupName, value, () => SubGroupName);
      }

    }

    private bool _isSelected;
  }
}
