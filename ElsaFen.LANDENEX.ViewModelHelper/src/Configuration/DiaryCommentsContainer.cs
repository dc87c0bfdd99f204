/*
 * Keeps an observable list of diary comments plus the one currently selected; only the list is
 * written to XML. Each Comment carries its text and three view flags that switch it between a
 * read-only text display and an editing text box. Setting the text always returns the comment to
 * read-only display.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System;
namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class DiaryCommentsContainer : NotifyPropertyChangedBase
    {
        private ObservableCollection<Comment> m_commentCollection;
        private Comment m_selectedComment;

        /// <summary>
        /// Not persisted, so after loading no comment is selected until the view sets one.
        /// </summary>
        [XmlIgnore]
        public Comment SelectedComment
        {
            get
            {
                return m_selectedComment;
            }
            set
            {
                SetProperty(ref m_selectedComment, value, () => SelectedComment);
            }
        }

        /// <summary>
        /// Serialized as a CommentCollection element with one Comment child per item.
        /// </summary>
        [XmlArrayItem("Comment")]
        public ObservableCollection<Comment> CommentCollection
        {
            get
            {
                return m_commentCollection;
            }
            set
            {
                SetProperty(ref m_commentCollection, value, () => CommentCollection);
            }
        }

        public DiaryCommentsContainer()
        {
            // Starts empty rather than null, so Add calls and bindings work before any XML is
            // read.
            m_commentCollection = new ObservableCollection<Comment>();
        }
    }
    
    public class Comment : ViewModelBase
    {
        private bool m_isTextBlockVisibile;
        private bool m_isTextBoxVisibile;
        private bool m_isEditTextBoxFocus;
        private string m_commentText;

        [XmlAttribute]
        public string CommentText
        {
            get
            {
                return m_commentText;
            }
            set
            {
                SetProperty(ref m_commentText, value, () => CommentText);
                // Runs after every assignment, including the one XmlSerializer makes from the
                // CommentText attribute. As a result, a freshly loaded or newly edited comment
                // shows as text, with no edit box and no focus.
                SetVisibility();
            }
        }

        private void SetVisibility()
        {
            IsTextBlockVisibile = true;
            IsTextBoxVisibile = false;
            IsEditTextBoxFocus = false;
        }

        [XmlIgnore]
        public bool IsTextBlockVisibile
        {
            get
            {
                return m_isTextBlockVisibile;
            }
            set
            {
                SetProperty(ref m_isTextBlockVisibile, value, () => IsTextBlockVisibile);
            }
        }

        [XmlIgnore]
        public bool IsTextBoxVisibile
        {
            get
            {
                return m_isTextBoxVisibile;
            }
            set
            {
                SetProperty(ref m_isTextBoxVisibile, value, () => IsTextBoxVisibile);
            }
        }
        [XmlIgnore]
        public bool IsEditTextBoxFocus
        {
            get
            {
                return m_isEditTextBoxFocus;
            }
            set
            {
                SetProperty(ref m_isEditTextBoxFocus, value, () => IsEditTextBoxFocus);
            }
        }
    }
}
