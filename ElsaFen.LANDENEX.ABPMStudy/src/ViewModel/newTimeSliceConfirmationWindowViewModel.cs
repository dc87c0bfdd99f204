/*
 * Backs a confirmation window with a do-not-show-again checkbox and an OK command. OkCommand runs
 * ExecuteOkCommand, which may switch off the shared ShowNewTimeSliceConfirmationWindow flag on
 * ABPStudyDataHelper, then asks the base class to close and finally raises
 * TimeSliceConfirmationClosed.
 */
using System;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class NewTimeSliceConfirmationWindowViewModel : ViewModelBase
    {
        #region Fields
        private bool m_IsDonotShowAgainChecked;
        #endregion Fields

        #region Properties
        public bool IsDonotShowAgainChecked
        {
            get
            {
                return m_IsDonotShowAgainChecked;
            }
            set
            {
                SetProperty(ref m_IsDonotShowAgainChecked, value, () => IsDonotShowAgainChecked);
            }
        }
        public RelayCommand OkCommand
        {
            get;
            set;
        }
        #endregion Properties

        public NewTimeSliceConfirmationWindowViewModel()
        {
            OkCommand = new RelayCommand(p => ExecuteOkCommand());
        }

        #region Events
        /// <summary>
        /// Time slice confirmation window closed event, which is raised when when ok button is clicked.
        /// </summary>
        public event EventHandler TimeSliceConfirmationClosed;
        #endregion Events

        #region Methods
        private void ExecuteOkCommand()
        {
            //Set value of ShowNewTimeSliceConfirmationWindow according to isDonotShowAgainChecked
            if (IsDonotShowAgainChecked)
            {
                // Only a checked box writes the flag, always setting it to false; an unchecked box
                // leaves any earlier value untouched, so this window never turns the flag back on.
                ABPStudyDataHelper.Instance.ShowNewTimeSliceConfirmationWindow = !IsDonotShowAgainChecked;
            }

            // The base close request is raised with a null sender and comes before
            // TimeSliceConfirmationClosed, so subscribers to that event run after it.
            RaiseClose(null, new EventArgs());
            // The null check avoids a NullReferenceException when nothing has subscribed to the
            // event.
            if (TimeSliceConfirmationClosed != null)
            {
                TimeSliceConfirmationClosed(this, new EventArgs());
            }
        }
        #endregion Methods
    }
}
