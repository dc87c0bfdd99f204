/*
 * Lets the user add, edit and delete diary comments in place, with each comment switching between
 * an editable text box and a read-only text block through its IsTextBoxVisibile,
 * IsTextBlockVisibile and IsEditTextBoxFocus flags. New and Edit first close any comment being
 * edited that has text, then open the chosen one for editing. Edit and Delete act on
 * SelectedComment and are enabled only while a comment is selected.
 */
using System.Linq;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// View model for the Diary Comments tab: the list of comments offered for diary entries.
    /// </summary>
    public class DiaryCommentsViewModel : ViewModelBase
    {
        private DiaryCommentsContainer _diaryCommentsContainer;

        public DiaryCommentsContainer DiaryCommentsContainer
        {
            get { return _diaryCommentsContainer; }
            set { SetProperty(ref _diaryCommentsContainer, value, () => DiaryCommentsContainer); }
        }

        public RelayCommand NewCommentCommand { get; set; }
        public RelayCommand EditCommentCommand { get; set; }
        public RelayCommand DeleteCommentCommand { get; set; }

        public DiaryCommentsViewModel(DiaryCommentsContainer diaryCommentsContainer)
        {
            // A null container is replaced by an empty one, so the command predicates can read
            // SelectedComment without checking the container.
            DiaryCommentsContainer = diaryCommentsContainer ?? new DiaryCommentsContainer();
            NewCommentCommand = new RelayCommand(p => ExecuteNewCommentCommand());
            EditCommentCommand = new RelayCommand(p => ExecuteEditCommentCommand(), p => DiaryCommentsContainer.SelectedComment != null);
            DeleteCommentCommand = new RelayCommand(p => ExecuteDeleteCommentCommand(), p => DiaryCommentsContainer.SelectedComment != null);
        }

        private void ExecuteNewCommentCommand()
        {
            var comments = DiaryCommentsContainer.CommentCollection;

            // A new comment left without text is dropped before the next one is added.
            var empty = comments.FirstOrDefault(c => string.IsNullOrWhiteSpace(c.CommentText));
            if (empty != null)
            {
                // Only the first blank comment is removed; if two are blank, one of them stays in
                // the list.
                comments.Remove(empty);
            }

            // Runs after the blank comment is gone and before the new one is added, so the new
            // comment is the one left focused for editing.
            EndEditing();
            var comment = new Comment
            {
                CommentText = string.Empty,
                IsEditTextBoxFocus = true,
                IsTextBoxVisibile = true,
                IsTextBlockVisibile = false
            };
            comments.Add(comment);
            DiaryCommentsContainer.SelectedComment = comment;
        }

        private void ExecuteEditCommentCommand()
        {
            // EndEditing may close the selected comment itself, which is why its edit flags are
            // set again right after.
            EndEditing();
            var comment = DiaryCommentsContainer.SelectedComment;
            comment.IsEditTextBoxFocus = true;
            comment.IsTextBoxVisibile = true;
            comment.IsTextBlockVisibile = false;
        }

        private void ExecuteDeleteCommentCommand()
        {
            var comments = DiaryCommentsContainer.CommentCollection;
            comments.Remove(DiaryCommentsContainer.SelectedComment);
            // The last comment in the list becomes selected, not a neighbour of the deleted one;
            // an emptied list leaves null, which disables Edit and Delete.
            DiaryCommentsContainer.SelectedComment = comments.LastOrDefault();
        }

        private void EndEditing()
        {
            // Comments whose text is blank are skipped and stay in edit mode; for example,
            // pressing Edit on B while A is still blank and open leaves both open.
            foreach (var comment in DiaryCommentsContainer.CommentCollection.Where(c => c.IsEditTextBoxFocus && !string.IsNullOrWhiteSpace(c.CommentText)))
            {
                comment.IsEditTextBoxFocus = false;
                comment.IsTextBlockVisibile = true;
                comment.IsTextBoxVisibile = false;
            }
        }
    }
}
