namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Interaction logic for ABPDataTab.xaml
    /// </summary>
    /// <description>class is for the code behind the usercontrol ABPDataTab.xaml and. It has the events associated with the user controls in the BPDataTab.Xaml file. 
    /// </description>
    // ReSharper disable once RedundantNameQualifier
    public partial class ABPDataTab : System.Windows.Controls.UserControl, IABPDataUiContract
    {
        #region Constructors
        /// <summary>
        /// ABP Data Tab constructor.
        /// </summary>
        /// <description>
        /// This is the constructor of the class ABPDataTab. The data context changed event is hooked up in this constructor.
        /// </description>
        public ABPDataTab()
        {
            this.InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.ABPDataTab_DataContextChanged);
            //// Setting up to handle Grid selection changed.
            if (!isDataGridClassHandlerRegistered)
            {
                isDataGridClassHandlerRegistered = true;
                EventManager.RegisterClassHandler(typeof(DataGrid), DataGrid.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(EventHelper.DataGridPreviewMouseLeftButtonDownEvent));
            }
        }

        private static bool isDataGridClassHandlerRegistered;

        #endregion

        #region Event Methods

        /// <summary>
        /// Event is fired after the data context of the user control is changed.
        /// </summary>
        /// <param name="sender">sender is an object and specifies the source of message</param>
        /// <param name="e">e is of type DependencyPropertyChangedEventArgs. Provides data for the DependencyPropertyChanged event.</param>
        private void ABPDataTab_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ABPDataTabViewModel)
            {
                (e.NewValue as ABPDataTabViewModel).AbpDataUiContract = this;
            }
            
            if (e.OldValue is ABPDataTabViewModel)
            {
                (e.OldValue as ABPDataTabViewModel).AbpDataUiContract = null;
            }
            
        }

        /// <summary>
        /// Event is fired when the data context of the ComboBox is changed
        /// </summary>
        /// <param name="sender">sender is an object and specifies the source of message</param>
        /// <param name="e">e is of type DependencyPropertyChangedEventArgs. Provides data for the DependencyPropertyChanged event.</param>
        private void ComboBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                new Action(() => Keyboard.Focus(sender as ComboBox)));
            IsGridScroll = false;
        }

        private void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (IsGridScroll)
            {
                DataGrid d= sender as DataGrid;
                int selIndex = d.SelectedIndex;
                if (e.Delta < 0)
                {
                    selIndex++;
                }
                else
                {
                    selIndex--;
                }
                if (selIndex < 0)
                {
                    selIndex = 0;
                }
                if (selIndex >= d.Items.Count)
                {
                    selIndex--;
                }
                if(selIndex >= 0)
                { 
                    d.SelectedIndex = selIndex;
                    d.ScrollIntoView(d.SelectedIndex);
                    d.UpdateLayout();
                    d.ScrollIntoView(d.SelectedItem);
                }
            }

        }

        private bool IsGridScroll = true;

        private void ComboBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            IsGridScroll = true;
        }

        public void BringItemIntoView(BPDataReading bpDataReading)
        {
            this.bpDataReadingsDataGrid.ScrollIntoView(bpDataReading);
        }

        #endregion
    }
}
