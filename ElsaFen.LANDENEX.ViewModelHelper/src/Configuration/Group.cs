using System;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// A node of the patient group tree shown in the data settings.
    /// </summary>
    [Serializable]
    public class Group : NotifyPropertyChangedBase
    {
        private string m_groupName;

        public string GroupName
        {
            get
            {
                return m_groupName;
            }
            set
            {
                SetProperty(ref m_groupName, value, () => GroupName);
            }
        }

        public ObservableCollection<Group> Items { get; private set; }

        public Group()
        {
            Items = new ObservableCollection<Group>();
        }
    }
}
