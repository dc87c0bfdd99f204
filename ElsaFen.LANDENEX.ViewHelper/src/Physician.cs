/*
 * Holds a physician's first, middle and last name for binding, each as a string property stored
 * through the base class's SetProperty with no checks or formatting.
 */
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ViewHelper
{
    /// <summary>
    /// ViewHelper object that holds information
    /// about a Physician.
    /// </summary>
    public class Physician : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Each name starts as null until set, and no property trims, validates or combines the
        /// names.
        /// </summary>
        private string _firstName;
        private string _lastName;
        private string _middleName;

        /// <summary>
        /// FirstName property
        /// </summary>
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                SetProperty(ref _firstName, value, () => FirstName);
            }
        }

        /// <summary>
        /// LastName property
        /// </summary>
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                SetProperty(ref _lastName, value, () => LastName);
            }
        }

        /// <summary>
        /// MiddleName property
        /// </summary>
        public string MiddleName
        {
            get
            {
                return _middleName;
            }
            set
            {
                SetProperty(ref _middleName, value, () => MiddleName);
            }
        }
    }
}
