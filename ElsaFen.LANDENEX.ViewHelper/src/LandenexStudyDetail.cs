/*
 * Holds one study's row data for binding: a study number, start and end dates kept as strings, a
 * patient program id and a selection flag. Every property setter hands its backing field, the new
 * value and a lambda naming the property to the inherited SetProperty, so all writes go through
 * that one path.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    using ElsaFen.LANDENEX.ViewModelHelper;

    public class LandenexStudyDetail : NotifyPropertyChangedBase
    {
        #region Member Variables

        private bool m_IsStudySelected = false;
        private string m_StudyStartDate = null;
        private string m_StudyEndDate = null;

        #endregion      
        #region  Constructor

        /// <summary>
        /// Replaces the null field initializers with empty strings, so a new detail has no null
        /// text properties; the assignments go through the setters rather than the fields.
        /// </summary>
        public LandenexStudyDetail()
        {
            StudyNumber = string.Empty;
            IsStudySelected = false;
            StudyStartDate = string.Empty;
            StudyEndDate = string.Empty;
            PatientProgramId = string.Empty;

        }
        #endregion Constructor

        #region Properties Region
        public bool IsStudySelected
        {
            get
            {
                return m_IsStudySelected;
            }
            set { SetProperty(ref m_IsStudySelected, value, () => IsStudySelected); }
        }

        /// <summary>
        /// Dates are held as plain strings with no parsing or format check here.
        /// </summary>
        public string StudyStartDate
        {
            get
            {
                return m_StudyStartDate;
            }
            set { SetProperty(ref m_StudyStartDate, value, () => StudyStartDate); }
        }

        public string StudyEndDate
        {
            get
            {
                return m_StudyEndDate;
            }
            set { SetProperty(ref m_StudyEndDate, value, () => StudyEndDate); }
        }

        private string m_StudyNumber = null;
        public string StudyNumber
        {
            get
            {
                return m_StudyNumber;
            }
            set { SetProperty(ref m_StudyNumber, value, () => StudyNumber); }
        }

        private string m_PatientProgramId = null;
        public string PatientProgramId
        {
            get
            {
                return m_PatientProgramId;
            }
            set { SetProperty(ref m_PatientProgramId, value, () => PatientProgramId); }
        }
        #endregion
    }
}
