/*
 * Holds one legend entry's state (name, colour, visibility, enabled and checked) and raises
 * PropertyChanged from its setters so bound views refresh. Assigning a new IsChecked value first
 * notifies bindings. Then, only when NotifyCheckUnCheck is true at that moment, it raises the
 * static IsCheckValueChanged event with the entry as sender. Listeners therefore hear about a
 * check change only if the flag was set before the assignment. Colour is exposed both as a raw
 * value and as a brush built on demand, and GetCheckedColor hides the colour of unchecked entries.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class LegendDetail : INotifyPropertyChanged
    {
        #region Private Variables
        private bool m_isChecked;
        private string m_LegendName;
        /// <summary>
        /// Starts as Visibility.Visible, the enum's zero value, so a new entry is shown unless
        /// something hides it.
        /// </summary>
        private Visibility m_IsVisible;
        private Color m_LegendColor;

        /// <summary>
        /// Raise an event that the "IsChecked" value has been changed.
        /// </summary>
        public static event EventHandler IsCheckValueChanged;        
        #endregion

        #region Properties
        /// <summary>
        /// Used to distinguish Legends uniquly.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Indicates that the current LegendDetail is a Child in Tree.
        /// </summary>
        public bool IsChild { get; set; }
        /// <summary>
        /// Indicates the LegendItem that contains pkVisit,date,fTime details.
        /// </summary>
        public AbpDataLegendItem LegendItem { get; set; }
        /// <summary>
        /// Revert back the value of IsVisible to False as it controls indirectly the 
        /// RadioButton checkedness.
        /// </summary>
        public bool IsCentral { get; set; }
        /// <summary>
        /// Indicates whether the current check value change is UserInput or removed 
        /// intentionally by another operation.
        /// In second case, it should not popup ChartModificationWindow.
        /// </summary>
        public bool NotifyCheckUnCheck { get; set; }
        /// <summary>
        /// Gets or sets the color of the legend.
        /// </summary>
        /// <value>
        /// The color of the legend.
        /// </value>
        public Color LegendColor
        {
            get { return m_LegendColor; }
            set
            {
                m_LegendColor = value;
                // Only the LegendColorBrush name is raised, so a binding to LegendColor itself
                // would not refresh after this setter runs.
                NotifyPropertyChange("LegendColorBrush");
            }
        }
        /// <summary>
        /// Gets or sets the name of the legend.
        /// </summary>
        /// <value>
        /// The name of the legend.
        /// </value>
        public string LegendName
        {
            get { return m_LegendName; }
            set
            {
                m_LegendName = value; 
                NotifyPropertyChange("LegendName");
            }
        }
        /// <summary>
        /// Gets the color of the legend brush.
        /// </summary>
        /// <value>
        /// The color of the legend brush.
        /// </value>
        public SolidColorBrush LegendColorBrush
        {
            get
            {
                // A new brush is built on every read and is not cached, so each LegendColorBrush
                // notification hands bindings a brush with the current colour.
                return new SolidColorBrush(LegendColor);
            }            
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public Visibility IsVisible
        {
            get { return m_IsVisible; }
             set
            {               
                // Unlike IsChecked there is no equality guard, so assigning the same value still
                // raises PropertyChanged.
                m_IsVisible = value;
                NotifyPropertyChange("IsVisible");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enable; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnable
        {
            get
            {
                return m_IsEnable;
            }
            set
            {
                m_IsEnable = value;
                NotifyPropertyChange("IsEnable");
            }
        }
        /// <summary>
        /// Entries start enabled, while the other backing fields keep their type defaults.
        /// </summary>
        private bool m_IsEnable=true;
        /// <summary>
        /// Get or set the value indicating if it is checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked
        {
            get { return m_isChecked; }
            set
            {
                // This guard stops repeated assignments from reaching bindings or listeners;
                // setting true twice in a row raises events only once.
                if (m_isChecked != value)
                {
                    m_isChecked = value;
                    NotifyPropertyChange("IsChecked");
                    // The event is static and shared by every LegendDetail, so a handler receives
                    // changes from all entries and must use the sender to tell them apart.
                    if (IsCheckValueChanged != null && NotifyCheckUnCheck)
                    {
                        IsCheckValueChanged(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the checked color.
        /// </summary>
        /// <returns></returns>
        public Color GetCheckedColor()
        {
            // An unchecked entry yields Colors.Transparent whatever LegendColor holds; a checked
            // entry yields LegendColor unchanged.
            if (!IsChecked) { return Colors.Transparent; }
            return LegendColor;
        }

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChange(string propertyName)
        {
            // The null check skips raising when no view has subscribed; otherwise handlers run
            // synchronously on the setter's thread.
            if(PropertyChanged!=null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

}
