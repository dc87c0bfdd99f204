using System.Windows.Controls;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// To Support the Dynamic comment controllers.
    /// </summary>
    public class CommentComboBox : ComboBox
    {
        #region Event Methods

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if(!this.IsEditable || e.AddedItems.Count > 0 )
            {
                base.OnSelectionChanged(e);
            }

            ////It iss done to avoid non-editable new comment.
            e.Handled = true;

        }
        #endregion
    }
}
