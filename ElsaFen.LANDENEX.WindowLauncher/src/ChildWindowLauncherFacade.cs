/*
 * Shows a view modally for a view model and lets that view model close the window or set a busy
 * cursor by raising events. LaunchChildWindow builds a new launcher and hooks the events when the
 * data context implements IClosablePopupWindow. It then blocks in ShowDialog until the window
 * closes. UnSubscribeEvents detaches those handlers afterwards.
 */
using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.WindowLauncher
{
    public class ChildWindowLauncherFacade
    {
        /// <summary>
        /// Holds the launcher from the latest LaunchChildWindow call, and both event handlers act
        /// on it.
        /// </summary>
        IChildWindowLauncher _childWindowLauncher;

        public bool? LaunchChildWindow(string title, object dataContext, PopupableUserControl userControlContent)
        {
            // DataContext is assigned first in the initializer, so the content setter copies the
            // right DataContext.
            _childWindowLauncher = new ChildWindowLauncher
            {
                DataContext = dataContext,
                UserControlContent = userControlContent,
                Title = title
            };
            var closablePopupWindow = dataContext as IClosablePopupWindow;

            if (closablePopupWindow != null)
            {
                closablePopupWindow.Close += ClosablePopupWindow_Close;
                closablePopupWindow.SetCursor += ClosablePopupWindow_SetCursor;
            }

            // This blocks until the window closes and returns its dialog result.
            return _childWindowLauncher.ShowDialog();
        }

        public void CloseChildWindow()
        {
            if (_childWindowLauncher != null)
            {
                _childWindowLauncher.Close();
            }
        }

        public void UnSubscribeEvents(IClosablePopupWindow closablePopupWindow)
        {
            if (closablePopupWindow != null)
            {
                closablePopupWindow.Close -= ClosablePopupWindow_Close;
                closablePopupWindow.SetCursor -= ClosablePopupWindow_SetCursor;
            }
        }

        private void ClosablePopupWindow_SetCursor(object sender, CursorEventArgs e)
        {
            _childWindowLauncher.SetCursorBusy(e.IsBusy);
        }

        private void ClosablePopupWindow_Close(object sender, EventArgs e)
        {
            _childWindowLauncher.Close();
        }
    }
}
