/*
 * Stores patient-file handling preferences (paths, hint, COM-port detection, identifier and
 * prompts) and carries an in-memory group tree. The preference properties have no XML attributes,
 * so XmlSerializer writes each one as a child element named after the property. The group tree is
 * marked XmlIgnore and is never loaded from XML. Instead, the constructor builds the same default
 * tree every time an instance is created, including during deserialization.
 */
using System.Xml.Serialization;
using System;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class DataPatientFilesContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The path and prompt switches below all default to false. Nothing in this class makes
        /// them exclusive of one another.
        /// </summary>
        private bool  m_useDefaultPath;
        private bool  m_useDefaultPathOnFirstSearch;
        private bool  m_usePreviousPath;
        private bool  m_showHint;
        private bool  m_autoDetectComPort;
        private bool  m_enableUniqueIdentifier;
        private bool  m_enablePromptForFile;
        private bool  m_promptForStudyDate;
        /// <summary>
        /// Starts as an empty string rather than null, unlike PrependFileName, so a missing
        /// SelectedGroup element leaves it empty.
        /// </summary>
        private string m_selectedGroup = string.Empty;
        private string  m_prependFileName;
        private Group m_groups;

        public string SelectedGroup
        {
            get
            {
                return m_selectedGroup;
            }
            set
            {
                SetProperty(ref m_selectedGroup, value, () => SelectedGroup);
            }
        }        

        public bool UseDefaultPath
        {
            get
            {
                return m_useDefaultPath;
            }
            set
            {
                SetProperty(ref m_useDefaultPath, value, () => UseDefaultPath);
            }
        }

        public bool UseDefaultPathOnFirstSearch
        {
            get
            {
                return m_useDefaultPathOnFirstSearch;
            }
            set
            {
                SetProperty(ref m_useDefaultPathOnFirstSearch, value, () => UseDefaultPathOnFirstSearch);
            }
        }

        public bool UsePreviousPath
        {
            get
            {
                return m_usePreviousPath;
            }
            set
            {
                SetProperty(ref m_usePreviousPath, value, () => UsePreviousPath);
            }
        }

        public bool ShowHint
        {
            get
            {
                return m_showHint;                
            }
            set
            {
                SetProperty(ref m_showHint, value, () => ShowHint);
            }
        }
        
        public bool AutoDetectComPort
        {
            get
            {
                return m_autoDetectComPort;
            }
            set
            {
                SetProperty(ref m_autoDetectComPort, value, () => AutoDetectComPort);
            }
        }

        public bool EnableUniqueIdentifier
        {
            get
            {
                return m_enableUniqueIdentifier;
            }
            set
            {
                SetProperty(ref m_enableUniqueIdentifier, value, () => EnableUniqueIdentifier);
            }
        }

        public bool EnablePromptForFile
        {
            get
            {
                return m_enablePromptForFile;
            }
            set
            {
                SetProperty(ref m_enablePromptForFile, value, () => EnablePromptForFile);
            }
        }

        public bool PromptForStudyDate
        {
            get
            {
                return m_promptForStudyDate;
            }
            set
            {
                SetProperty(ref m_promptForStudyDate, value, () => PromptForStudyDate);
            }
        }

        public string PrependFileName
        {
            get
            {
                return m_prependFileName;
            }
            set
            {
                SetProperty(ref m_prependFileName, value, () => PrependFileName);
            }
        }
        /// <summary>
        /// First creates an empty placeholder group. LoadGroup then replaces it with the default
        /// tree through the Groups setter, so Groups is never null after construction.
        /// </summary>
        public DataPatientFilesContainer()
        {
            m_groups = new Group();
            LoadGroup();
        }

        /// <summary>
        /// Excluded from XML, so group names and any edits to the tree are not saved with this
        /// object. The constructor rebuilds the tree on every load.
        /// </summary>
        [XmlIgnore]
        public Group Groups
        {
            get
            {
                return m_groups;
            }
            set
            {
                SetProperty(ref m_groups, value, () => Groups);
            }
        }

        /// <summary>
        /// Builds a three-level tree. Root has the children All Patients, All ungrouped and Groups,
        /// and Groups has the children Group 1 and Group 2. Groups keeps the empty placeholder
        /// until the last line swaps in the finished tree in a single set.
        /// </summary>
        private void LoadGroup()
        {
            Group root = new Group();
            root.GroupName = "Root";
            Group allPatients = new Group();
            allPatients.GroupName = "All Patients";
            root.Items.Add(allPatients);
            var allUngrouped = new Group();
            allUngrouped.GroupName = "All ungrouped";
            root.Items.Add(allUngrouped);
            Group groups = new Group();
            groups.GroupName = "Groups";
            var group1 = new Group();
            group1.GroupName = "Group 1";
            groups.Items.Add(group1);
            var group2 = new Group();
            group2.GroupName = "Group 2";
            groups.Items.Add(group2);
            root.Items.Add(groups);
            Groups = root;
        }

    }
}
