/*
 * Login window: user name and password, checked by AuthenticationViewModel through the AuthEngine.
 * Closing the window without a successful login counts as Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ElsaFen.LANDENEX.UserAuthentication.ViewModel;

namespace ElsaFen.LANDENEX.UserAuthentication.View
{
    public partial class AuthenticationWindow : Window
    {
        /// <summary>
        /// Created here and used as DataContext; its Close event is the only way the view model
        /// shuts the window.
        /// </summary>
        private readonly AuthenticationViewModel _viewModel;
        /// <summary>
        /// Set once closing has begun, so a Close event raised afterwards does not call Close a
        /// second time.
        /// </summary>
        private bool _isClosing;

        public AuthenticationWindow()
        {
            InitializeComponent();
            _viewModel = new AuthenticationViewModel();
            _viewModel.Close += OnViewModelClose;
            DataContext = _viewModel;
        }

        public void SetFocusOnUserName()
        {
            UserNameTextBox.Focus();
        }

        /// <summary>
        /// The password comes straight from the PasswordBox rather than a binding. On failure the
        /// box is cleared and refocused for another try; on success Authenticate has already called
        /// RaiseClose.
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e)
        {
            _viewModel.Authenticate(PasswordBox.Password);
            if (!_viewModel.IsAuthenticated)
            {
                PasswordBox.Clear();
                PasswordBox.Focus();
            }
        }

        private void OnViewModelClose(object sender, EventArgs e)
        {
            if (!_isClosing) Close();
        }

        /// <summary>
        /// Runs on every close, including one the view model started. MarkCancelled sets IsCancel
        /// only if there was neither a Cancel nor a login. After a successful login IsAuthenticated
        /// is true, so IsCancel stays false.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _isClosing = true;
            _viewModel.MarkCancelled();
            _viewModel.Close -= OnViewModelClose;
            base.OnClosing(e);
        }
    }
}
