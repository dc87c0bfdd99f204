/*
 *      Class:      SetCommentViewModel
 *      Description: This class contain methods which help to cofigure the diary comment.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /*
       <summary>
       This class contain methods which help to cofigure the diary comment.
       <summary>
       <remarks>
       </remarks>
    */
    public class SetCommentViewModel : ViewModelBase
    {
        #region Private Members
        RelayCommand m_OkCommand;
        RelayCommand m_CancelCommand;
        string m_SelectedComment;
        List<string> m_Comments;

        #endregion

        #region Public Members
        public RelayCommand OkCommand
        {
            get
            {
                return m_OkCommand;
            }
            set
            {
                SetProperty(ref m_OkCommand, value, () => OkCommand);
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return m_CancelCommand;
            }
            set
            {
                SetProperty(ref m_CancelCommand, value, () => CancelCommand);
            }
        }

        public string SelectedComment
        {
            get
            {
                return m_SelectedComment;
            }
            set
            {
                SetProperty(ref m_SelectedComment, value, () => SelectedComment);
            }
        }

        public List<string> Comments
        {
            get
            {
                return m_Comments;
            }
            set
            {
                SetProperty(ref m_Comments, value, () => Comments);
            }
        }

        public override string HelpId
        {
            get
            {
                return "00016";
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// This parameterized constructor initializes the required Commands
        /// Calls LoadComments method.
        /// </summary>
        public SetCommentViewModel(string SelectedComment)
        {
            m_OkCommand = new RelayCommand((p) => ExecuteOkCommand());
            m_CancelCommand = new RelayCommand((p) => ExecuteCancelCommand());
            m_SelectedComment = SelectedComment;
            LoadComments();
        }

        #endregion

        #region ICommand Methods

        /// <summary>
        /// This method replays when OK button is clicked
        /// </summary>
        private void ExecuteOkCommand()
        {
            IsSelected = true;
            RaiseClose(null, new EventArgs());

        }

        /// <summary>
        /// This method replays when cancel button is clicked
        /// </summary>
        private void ExecuteCancelCommand()
        {
            IsSelected = false;
            RaiseClose(null, new EventArgs());
        }

        #endregion

        #region Public Methods
        public bool IsSelected;

        /// <summary>
        /// This method loads the diary comments from the previous configuration
        /// </summary>
        private void LoadComments()
        {
            try
            {
                var landenexContinuousModel = new ConfigurationModel();
                var configurationContainer = new ViewModelHelper.ConfigurationContainerBuilder();

                landenexContinuousModel.GetConfigByName(landenexContinuousModel.GetPreviousConfiguration(), configurationContainer);
                Comments = configurationContainer.DiaryCommentsContainer.CommentCollection.Select(comment => comment.CommentText).ToList();
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }

        }

        #endregion

    }
}
