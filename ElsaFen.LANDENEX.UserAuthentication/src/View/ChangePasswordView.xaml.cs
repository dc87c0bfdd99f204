/*
 * Change-password window for the logged-in user; ChangePasswordVeiwModel checks and stores the new
 * password. Closing the window without a change counts as Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ElsaFen.LANDENEX.UserAuthentication.ViewModel;

namespace ElsaFen.LANDENEX.UserAuthentication.View
{
    public partial class ChangePasswordView : Window
    {
        /// <summary>
        /// Created here and used as DataContext; its Close event is what shuts the window.
        /// </summary>
        private readonly ChangePasswordVeiwModel _viewModel;
        private bool _isClosing;

        public ChangePasswordView()
        {
            InitializeComponent();
            _viewModel = new ChangePasswordVeiwModel();
            _viewModel.Close += OnViewModelClose;
            DataContext = _viewModel;
        }

        /// <summary>
        /// All three entries are passed as plain strings. On failure the boxes keep their contents
        /// and only ErrorMessage changes.
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e)
        {
            _viewModel.ChangePassword(OldPasswordBox.Password, NewPasswordBox.Password, ConfirmPasswordBox.Password);
        }

        private void OnViewModelClose(object sender, EventArgs e)
        {
            if (!_isClosing) Close();
        }

        /// <summary>
        /// After a successful change IsPasswordChangedSuceessfully is true, so MarkCancelled leaves
        /// IsCancel false. Closing the window any other way before a change sets IsCancel to true.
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
