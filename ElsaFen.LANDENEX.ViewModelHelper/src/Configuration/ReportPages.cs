/*
 * Holds one flag per report page a format can include. Each flag is saved as a boolean attribute
 * of the ReportPages element, named after the property without its Is prefix. All flags start
 * false, and an attribute missing from the file leaves its flag false, so a format read from a
 * file that names fewer pages has the others unselected.
 */
using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// The pages a report format prints.
    /// </summary>
    [Serializable]
    public class ReportPages : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The class has only the implicit parameterless constructor, which the XML reader needs.
        /// Every field keeps the default false until a setter runs.
        /// </summary>
        private bool m_isSummaryPage;
        private bool m_isPatientInfoPage;
        private bool m_isStatisticsPage;
        private bool m_isTimeSliceStatisticsPage;
        private bool m_isEditedDataPage;
        private bool m_isOmittedDataPage;
        private bool m_isDosageResponsePage;
        private bool m_isAASIPage;
        private bool m_isBpLoadPage;
        private bool m_isHourlyAvgPage;
        private bool m_isStudyComparisionPage;
        private bool m_isMonitorConfigurationPage;
        private bool m_isHistogramPage;

        /// <summary>
        /// Like every property here, the setter raises PropertyChanged on each assignment, even of
        /// the same value, and sets IsDirty only on a real change. IsDirty belongs to this object,
        /// not to the ReportDataCollection holding it.
        /// </summary>
        [XmlAttribute("SummaryPage")]
        public bool IsSummaryPage
        {
            get
            {
                return m_isSummaryPage;
            }
            set
            {
                SetProperty(ref m_isSummaryPage, value, () => IsSummaryPage);
            }
        }

        [XmlAttribute("PatientInfoPage")]
        public bool IsPatientInfoPage
        {
            get
            {
                return m_isPatientInfoPage;
            }
            set
            {
                SetProperty(ref m_isPatientInfoPage, value, () => IsPatientInfoPage);
            }
        }

        [XmlAttribute("StatisticsPage")]
        public bool IsStatisticsPage
        {
            get
            {
                return m_isStatisticsPage;
            }
            set
            {
                SetProperty(ref m_isStatisticsPage, value, () => IsStatisticsPage);
            }
        }

        [XmlAttribute("TimeSliceStatisticsPage")]
        public bool IsTimeSliceStatisticsPage
        {
            get
            {
                return m_isTimeSliceStatisticsPage;
            }
            set
            {
                SetProperty(ref m_isTimeSliceStatisticsPage, value, () => IsTimeSliceStatisticsPage);
            }
        }

        [XmlAttribute("EditedDataPage")]
        public bool IsEditedDataPage
        {
            get
            {
                return m_isEditedDataPage;
            }
            set
            {
                SetProperty(ref m_isEditedDataPage, value, () => IsEditedDataPage);
            }
        }

        [XmlAttribute("OmittedDataPage")]
        public bool IsOmittedDataPage
        {
            get
            {
                return m_isOmittedDataPage;
            }
            set
            {
                SetProperty(ref m_isOmittedDataPage, value, () => IsOmittedDataPage);
            }
        }

        [XmlAttribute("DosageResponsePage")]
        public bool IsDosageResponsePage
        {
            get
            {
                return m_isDosageResponsePage;
            }
            set
            {
                SetProperty(ref m_isDosageResponsePage, value, () => IsDosageResponsePage);
            }
        }

        /// <summary>
        /// The attribute text, here AASIPage, is what files hold. Renaming the property does not
        /// affect files, but changing the string makes old files load this flag as false.
        /// </summary>
        [XmlAttribute("AASIPage")]
        public bool IsAASIPage
        {
            get
            {
                return m_isAASIPage;
            }
            set
            {
                SetProperty(ref m_isAASIPage, value, () => IsAASIPage);
            }
        }

        [XmlAttribute("BpLoadPage")]
        public bool IsBpLoadPage
        {
            get
            {
                return m_isBpLoadPage;
            }
            set
            {
                SetProperty(ref m_isBpLoadPage, value, () => IsBpLoadPage);
            }
        }

        [XmlAttribute("HourlyAvgPage")]
        public bool IsHourlyAvgPage
        {
            get
            {
                return m_isHourlyAvgPage;
            }
            set
            {
                SetProperty(ref m_isHourlyAvgPage, value, () => IsHourlyAvgPage);
            }
        }

        /// <summary>
        /// The attribute name StudyComparisionPage must match files letter for letter. XML names
        /// are case-sensitive, so even a change of case loses the stored value.
        /// </summary>
        [XmlAttribute("StudyComparisionPage")]
        public bool IsStudyComparisionPage
        {
            get
            {
                return m_isStudyComparisionPage;
            }
            set
            {
                SetProperty(ref m_isStudyComparisionPage, value, () => IsStudyComparisionPage);
            }
        }

        [XmlAttribute("MonitorConfigurationPage")]
        public bool IsMonitorConfigurationPage
        {
            get
            {
                return m_isMonitorConfigurationPage;
            }
            set
            {
                SetProperty(ref m_isMonitorConfigurationPage, value, () => IsMonitorConfigurationPage);
            }
        }

        /// <summary>
        /// The XML writer stores these flags as true or false. On reading, attribute text that is
        /// not a valid XML boolean, such as yes, makes loading the file fail.
        /// </summary>
        [XmlAttribute("HistogramPage")]
        public bool IsHistogramPage
        {
            get
            {
                return m_isHistogramPage;
            }
            set
            {
                SetProperty(ref m_isHistogramPage, value, () => IsHistogramPage);
            }
        }
    }
}
