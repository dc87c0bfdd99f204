/*
 * Drives one ChildWindow through IChildWindow, keeping DataContext, Title and content in fields
 * and forwarding each assignment straight to the window. Show and ShowDialog call InitializeWindow
 * first, so the owner and centering are in place before the window appears.
 */
using System.Windows;

namespace ElsaFen.LANDENEX.WindowLauncher
{
    public class ChildWindowLauncher : IChildWindowLauncher
    {
        private readonly IChildWindow _childWindow;
        private object _dataContext;
        private string _title;
        private PopupableUserControl _content;

        public PopupableUserControl UserControlContent
        {
            get { return _content; }

            set
            {
                _content = value;
                // The window copies its current DataContext onto this content, so set DataContext
                // before this property.
                _childWindow.UserControlContent = _content;
            }
        }

        public object DataContext
        {
            get { return _dataContext; }

            set
            {
                _dataContext = value;
                _childWindow.DataContext = _dataContext;
            }
        }

       public string Title
       {
           get { return _title; }

           set
           {
               _title = value;
               _childWindow.Title = _title;
           }
       }
      
        /// <summary>
        /// Each launcher creates exactly one window. A closed WPF window cannot be shown again, so
        /// a launcher cannot show a window again once it has been closed.
        /// </summary>
        public ChildWindowLauncher()
        {
            _childWindow = new ChildWindow();
        }

        public void Show()
        {
            _childWindow.InitializeWindow();
            _childWindow.Show();
        }

        public bool? ShowDialog()
        {
            _childWindow.InitializeWindow();
            return _childWindow.ShowDialog();
        }

        public void Close()
        {
            _childWindow.Close();
        }

        public void SetCursorBusy(bool isBusy)
        {
            _childWindow.SetCursorBusy(isBusy);            
        }       
    }
}
