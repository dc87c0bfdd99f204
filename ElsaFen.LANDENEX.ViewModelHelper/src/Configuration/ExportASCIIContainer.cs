/*
 * Holds the options for an ASCII export: quoting rules, which sets of edited and omitted BPs to
 * include, further content switches, and the delimiter choice. Each option is one XML attribute
 * named after its property without the Is prefix, and every setter passes through the base class's
 * SetProperty. All switches start false and the delimiter starts at its type's default, so a
 * missing attribute leaves these defaults in place.
 */
using System.Xml.Serialization;
using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class ExportASCIIContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The two quoting switches are separate, so strings and numbers can be quoted
        /// independently of each other.
        /// </summary>
        private bool _isQuotedString;
        private bool _isQuotedNumber;
        /// <summary>
        /// Edited BPs come as three flags: all, awake only and asleep only. Nothing in this class
        /// forces them to agree; for example, all could be false while awake is true. How such a
        /// mix is handled is left to the consumer.
        /// </summary>
        private bool _isAllEditedBps;
        private bool _isAllAwakeEditedBps;
        private bool _isAllAsleepEditedBps;
        /// <summary>
        /// The omitted BP flags mirror the edited ones, with the same three-way split and the same
        /// lack of coupling.
        /// </summary>
        private bool _isAllOmittedBps;
        private bool _isAllAwakeOmittedBps;
        private bool _isAllAsleepOmittedBps;
        /// <summary>
        /// Three further independent switches, each saved under its own attribute:
        /// AmuConfiguration, Statistics and Demographics.
        /// </summary>
        private bool _isAmuConfiguration;
        private bool _isStatistics;
        private bool _isDemographics;
        private bool _isIncludeCBP;
        /// <summary>
        /// Holds the default value of ExportDelimeters until it is set or read from the Delimiters
        /// attribute.
        /// </summary>
        private ExportDelimeters _selectedDelimiters;

        /// <summary>
        /// Declared first but serialized under IncludeCBP. Attribute order in XML does not matter
        /// when the data is read back.
        /// </summary>
        [XmlAttribute("IncludeCBP")]
        public bool IsIncludeCBP
        {
            get
            {
                return _isIncludeCBP;
            }
            set
            {
                SetProperty(ref _isIncludeCBP, value, () => IsIncludeCBP);
            }
        }

        [XmlAttribute("QuotedString")]
        public bool IsQuotedString
        {
            get
            {
                return _isQuotedString;
            }
            set
            {
                SetProperty(ref _isQuotedString, value, () => IsQuotedString);
            }
        }

        [XmlAttribute("QuotedNumber")]
        public bool IsQuotedNumber
        {
            get
            {
                return _isQuotedNumber;
            }
            set
            {
                SetProperty(ref _isQuotedNumber, value, () => IsQuotedNumber);
            }
        }

        [XmlAttribute("AllEditedBps")]
        public bool IsAllEditedBps
        {
            get
            {
                return _isAllEditedBps;
            }
            set
            {
                SetProperty(ref _isAllEditedBps, value, () => IsAllEditedBps);
            }
        }

        [XmlAttribute("AllAwakeEditedBps")]
        public bool IsAllAwakeEditedBps
        {
            get
            {
                return _isAllAwakeEditedBps;
            }
            set
            {
                SetProperty(ref _isAllAwakeEditedBps, value, () => IsAllAwakeEditedBps);
            }
        }

        [XmlAttribute("AllAsleepEditedBps")]
        public bool IsAllAsleepEditedBps
        {
            get
            {
                return _isAllAsleepEditedBps;
            }
            set
            {
                SetProperty(ref _isAllAsleepEditedBps, value, () => IsAllAsleepEditedBps);
            }
        }

        [XmlAttribute("AllOmittedBps")]
        public bool IsAllOmittedBps
        {
            get
            {
                return _isAllOmittedBps;
            }
            set
            {
                SetProperty(ref _isAllOmittedBps, value, () => IsAllOmittedBps);
            }
        }

        [XmlAttribute("AllAwakeOmittedBps")]
        public bool IsAllAwakeOmittedBps
        {
            get
            {
                return _isAllAwakeOmittedBps;
            }
            set
            {
                SetProperty(ref _isAllAwakeOmittedBps, value, () => IsAllAwakeOmittedBps);
            }
        }

        [XmlAttribute("AllAsleepOmittedBps")]
        public bool IsAllAsleepOmittedBps
        {
            get
            {
                return _isAllAsleepOmittedBps;
            }
            set
            {
                SetProperty(ref _isAllAsleepOmittedBps, value, () => IsAllAsleepOmittedBps);
            }
        }

        [XmlAttribute("AmuConfiguration")]
        public bool IsAmuConfiguration
        {
            get
            {
                return _isAmuConfiguration;
            }
            set
            {
                SetProperty(ref _isAmuConfiguration, value, () => IsAmuConfiguration);
            }
        }

        [XmlAttribute("Statistics")]
        public bool IsStatistics
        {
            get
            {
                return _isStatistics;
            }
            set
            {
                SetProperty(ref _isStatistics, value, () => IsStatistics);
            }
        }

        [XmlAttribute("Demographics")]
        public bool IsDemographics
        {
            get
            {
                return _isDemographics;
            }
            set
            {
                SetProperty(ref _isDemographics, value, () => IsDemographics);
            }
        }

        /// <summary>
        /// Saved under the attribute Delimiters, so the XML value must be one that ExportDelimeters
        /// can parse.
        /// </summary>
        [XmlAttribute("Delimiters")]
        public ExportDelimeters SelectedDelimiters
        {
            get
            {
                return _selectedDelimiters;
            }
            set
            {
                SetProperty(ref _selectedDelimiters, value, () => SelectedDelimiters);
            }
        }
    }
}
