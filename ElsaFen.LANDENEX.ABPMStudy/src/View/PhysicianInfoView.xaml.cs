using System;
using System.Globalization;
using System.Windows.Controls;

using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for PhysicianInfoView.xaml
    /// </summary>
    public partial class PhysicianInfoView : UserControl
    {
        #region Constructor

        public PhysicianInfoView()
        {
            InitializeComponent();
            PreStudyBpReadingInClinic1Date.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            PreStudyBpReadingInClinic2Date.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            PreStudyBpReadingInClinic3Date.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            PreStudyBpReadingOutClinic1Date.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            PreStudyBpReadingOutClinic2Date.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
        }

        #endregion

        #region Medication context menu specific events
        /// <summary>
        /// Delete Event handler gets raised by clicking the "Delete" context menu item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            TextBox textBox = (e.OriginalSource as TextBox);
            if (textBox != null)
            {
                textBox.Text = ExecuteMedicationCommand(textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
            }
        }

        /// <summary>
        /// CanExecute Event handler gets raised by the "Delete" context menu item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            TextBox textBox = (e.OriginalSource as TextBox);
            if (textBox != null)
            {
                e.CanExecute = CanExecuteMedicationCommand(textBox.SelectedText);
            }
        }

        /// <summary>
        /// Event handler for checking whether the medication textbox is having any value or not.
        /// This event is for textbox's context menus "Cut" and "Delete" item
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CanExecuteMedicationCommand(string data)   
        {
            return !String.IsNullOrEmpty(data);
        }

        /// <summary>
        /// Event handler which is excuted when user clicks on "Cut" and "Delete" options on the context menu
        /// </summary>
        /// <param name="data"></param>
        /// <param name="selectionstart"></param>
        /// <param name="selectionlength"></param>
        /// <returns></returns>
        private string ExecuteMedicationCommand(string data, int selectionstart, int selectionlength)
        {
            return data.Remove(selectionstart, selectionlength);   
        }

        private void ContextMenuMouseLeave(object sender, EventArgs e)
        {
            ((ContextMenu)sender).IsOpen = false;
        }

        #endregion

        private void TxtMedication_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtMedication.ScrollToEnd();
        }
    }
}
