/*
 * Shows a view in a WPF pop-up window that is owned by and centered on the application's main
 * window, with an icon taken from an Images folder beside the assembly. The explicit IChildWindow
 * members pass straight through to the Window's own members, so a caller working through the
 * interface drives this real window. InitializeWindow must run before the window is shown.
 * DataContext must be set before UserControlContent, because that setter copies the current
 * DataContext onto the content.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.WindowLauncher
{
    public partial class ChildWindow : Window, IChildWindow
    {
        private PopupableUserControl m_PopupableUserControl;
        
        object IChildWindow.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        void IChildWindow.Show()
        {
            Show();
        }

        bool? IChildWindow.ShowDialog()
        {
            return ShowDialog();
        }

        void IChildWindow.Close()
        {
            Close();
        }

        public ChildWindow()
        {
            InitializeComponent();
            // Building the path from the assembly's directory gives an absolute file path, so the
            // icon does not depend on the current working directory.
            string fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Images", "LANDENEX_Desktop.ico");
            Uri iconUri = new Uri(fileName);
            Icon = BitmapFrame.Create(iconUri);
        }

        public void InitializeWindow()
        {
            // This check keeps the main window from becoming its own owner. Without a running
            // Application no owner is set.
            if (Application.Current != null && this != Application.Current.MainWindow)
            {
                // WPF refuses to use a never-shown window as an Owner, which is why the main
                // window is shown first.
                if (Application.Current.MainWindow.IsVisible == false)
                {
                    Application.Current.MainWindow.Show(); // If the main window is not visible yet, show it first.
                }
                this.Owner = Application.Current.MainWindow; // ChildWindow owner is set to Main window.
            }
            WindowStartupLocation = WindowStartupLocation.CenterOwner; // Center the ChildWindow on its owner
        }

        public PopupableUserControl UserControlContent
        {
            get { return m_PopupableUserControl; }
            set
            {
                // Value must not be null, or the next line throws.
                m_PopupableUserControl = value;
                // An explicit assignment stops DataContext inheritance, so a later change to the
                // window's DataContext does not reach this control.
                m_PopupableUserControl.DataContext = DataContext;
                childWindowContentControl.Content = m_PopupableUserControl;

                // Initialized runs each time content is assigned, after it is in the visual tree.
                // It does nothing when DataContext is null or does not implement
                // INotifyInitialized.
                var viewModelBaseWithOnInitialized = DataContext as INotifyInitialized;
                if (viewModelBaseWithOnInitialized != null)
                {
                    viewModelBaseWithOnInitialized.Initialized();
                }
            }
        }

        public void SetCursorBusy(bool isBusy)
        {
            // OverrideCursor applies to the whole application, and setting it to null gives each
            // element its own cursor back.
            Mouse.OverrideCursor = isBusy ? Cursors.Wait : null;
        }
    }
}
