/*
 * Exposes three boolean dependency properties, all defaulting to false, so a parent can bind
 * study, sign-in and administrator state onto the toolbar. When the sign-in or administrator value
 * changes, its static callback casts the sender back to this control and copies the new value onto
 * the attached ToolBarControlViewModel, if one is set. The view model is a plain property, so it
 * must be assigned before those values change; a value that changed earlier is not pushed to it
 * later, because the callbacks fire only on a change.
 */
using ElsaFen.LANDENEX.AccuWinPro.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.AccuWinPro.View
{
    /// <summary>
    /// Interaction logic for ToolBarControlView.xaml
    /// </summary>
    public partial class ToolBarControlView : UserControl
    {
        public static readonly DependencyProperty IsStudyOpenProperty =
           DependencyProperty.Register("IsStudyOpen", typeof(Boolean), typeof(ToolBarControlView),
           new UIPropertyMetadata(false, OnIsStudyOpenChanged));

        public static readonly DependencyProperty IsUserAuthenticatedProperty =
           DependencyProperty.Register("IsUserAuthenticated", typeof(Boolean), typeof(ToolBarControlView),
           new UIPropertyMetadata(false, OnIsUserAuthenticatedChanged));

        public static readonly DependencyProperty IsAdminUserProperty =
           DependencyProperty.Register("IsAdminUser", typeof(Boolean), typeof(ToolBarControlView),
           new UIPropertyMetadata(false, OnIsAdminUserChanged));

        /// <summary>
        /// Not a dependency property: assigning it raises no callback and does not replay the
        /// current IsUserAuthenticated or IsAdminUser values onto the new view model.
        /// </summary>
        private ToolBarControlViewModel _toolBarControlViewModel;

        public ToolBarControlViewModel ToolBarControlViewModel
        {
            get { return _toolBarControlViewModel; }
            set { _toolBarControlViewModel = value; }
        }

        public bool IsStudyOpen
        {
            get { return (bool)GetValue(IsStudyOpenProperty); }
            set { this.SetValue(IsStudyOpenProperty, value); }
        }

        public static void OnIsStudyOpenChanged(
            DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            ToolBarControlView viewControl = dp as ToolBarControlView;

            if (viewControl != null)
            {
                bool isStudyOpen = (bool)e.NewValue;
            }
        }

        public bool IsUserAuthenticated
        {
            get { return (bool)GetValue(IsUserAuthenticatedProperty); }
            set { this.SetValue(IsUserAuthenticatedProperty, value); }
        }

        /// <summary>
        /// Runs only when the value differs from the old one; binding false at start leaves the
        /// view model untouched because false is already the registered default.
        /// </summary>
        public static void OnIsUserAuthenticatedChanged(
            DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            ToolBarControlView viewControl = dp as ToolBarControlView;

            if (viewControl != null)
            {
                bool isAuthenticated = (bool)e.NewValue;

                if (viewControl.ToolBarControlViewModel != null)
                    viewControl.ToolBarControlViewModel.IsUserAuthenticated = isAuthenticated;
            }
        }

        public bool IsAdminUser
        {
            get { return (bool)GetValue(IsAdminUserProperty); }
            set { this.SetValue(IsAdminUserProperty, value); }
        }

        /// <summary>
        /// Same pattern as the sign-in callback; with a null view model the change is dropped and
        /// is not retried when one is assigned.
        /// </summary>
        public static void OnIsAdminUserChanged(
            DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            ToolBarControlView viewControl = dp as ToolBarControlView;

            if (viewControl != null)
            {
                bool isAdmin = (bool)e.NewValue;

                if (viewControl.ToolBarControlViewModel != null)
                    viewControl.ToolBarControlViewModel.IsAdminUser = isAdmin;
            }
        }

        public ToolBarControlView()
        {
            InitializeComponent();
        }
    }
}
