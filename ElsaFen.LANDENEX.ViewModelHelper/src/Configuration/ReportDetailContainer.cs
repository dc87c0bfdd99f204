/*
 * Holds the report details saved as attributes of the ReportDetails element: a logo path, a
 * sight-line value with its on/off flag, flags for the optional patient sections, and the selected
 * overview graph scale and type. Each property sets through SetProperty, raising PropertyChanged
 * on every assignment and setting IsDirty on a real change. The attribute names, not the property
 * names, are what the file holds, so renaming an attribute string makes existing files load that
 * setting with its default.
 */
using System;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// Report details: logo, horizontal sight line, optional patient sections and the overview graph.
    /// </summary>
    [Serializable]
    public class ReportDetailContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Starts empty rather than null, so the LogoPath attribute is written even when no logo is
        /// set.
        /// </summary>
        private string m_logoPath = string.Empty;
        /// <summary>
        /// The number and its flag are stored separately. The number is kept as it is while the
        /// flag is off, and nothing here limits its range.
        /// </summary>
        private int m_horizontalSightLine;
        private bool m_isHorizontalSightLine;
        private bool m_isMedications;
        private bool m_isPatientHistory;
        private bool m_isPhysicianInterpretation;
        private bool m_isTestReason;
        /// <summary>
        /// Both enum fields start at the enum's zero value. As attributes they are written by
        /// member name, and attribute text that names no member of the enum makes reading the file
        /// fail.
        /// </summary>
        private OverviewGraphScale m_selectedOverviewGraphScale;
        private OverviewGraphType m_selectedOverviewGraphType;

        [XmlAttribute("LogoPath")]
        public string LogoPath
        {
            get
            {
                return m_logoPath;
            }
            set
            {
                SetProperty(ref m_logoPath, value, () => LogoPath);
            }
        }

        [XmlAttribute("HorizontalSightLine")]
        public int HorizontalSightLine
        {
            get
            {
                return m_horizontalSightLine;
            }
            set
            {
                SetProperty(ref m_horizontalSightLine, value, () => HorizontalSightLine);
            }
        }

        [XmlAttribute("IsHorizontalSightLine")]
        public bool IsHorizontalSightLine
        {
            get
            {
                return m_isHorizontalSightLine;
            }
            set
            {
                SetProperty(ref m_isHorizontalSightLine, value, () => IsHorizontalSightLine);
            }
        }

        /// <summary>
        /// The section flags drop the Is prefix in the file; for example, IsMedications is stored
        /// as Medications.
        /// </summary>
        [XmlAttribute("Medications")]
        public bool IsMedications
        {
            get
            {
                return m_isMedications;
            }
            set
            {
                SetProperty(ref m_isMedications, value, () => IsMedications);
            }
        }

        [XmlAttribute("PatientHistory")]
        public bool IsPatientHistory
        {
            get
            {
                return m_isPatientHistory;
            }
            set
            {
                SetProperty(ref m_isPatientHistory, value, () => IsPatientHistory);
            }
        }

        [XmlAttribute("PhysicianInterpretation")]
        public bool IsPhysicianInterpretation
        {
            get
            {
                return m_isPhysicianInterpretation;
            }
            set
            {
                SetProperty(ref m_isPhysicianInterpretation, value, () => IsPhysicianInterpretation);
            }
        }

        [XmlAttribute("TestReason")]
        public bool IsTestReason
        {
            get
            {
                return m_isTestReason;
            }
            set
            {
                SetProperty(ref m_isTestReason, value, () => IsTestReason);
            }
        }

        [XmlAttribute("OverviewGraphScale")]
        public OverviewGraphScale SelectedOverviewGraphScale
        {
            get
            {
                return m_selectedOverviewGraphScale;
            }
            set
            {
                SetProperty(ref m_selectedOverviewGraphScale, value, () => SelectedOverviewGraphScale);
            }
        }

        [XmlAttribute("OverviewGraphType")]
        public OverviewGraphType SelectedOverviewGraphType
        {
            get
            {
                return m_selectedOverviewGraphType;
            }
            set
            {
                SetProperty(ref m_selectedOverviewGraphType, value, () => SelectedOverviewGraphType);
            }
        }
    }
}
