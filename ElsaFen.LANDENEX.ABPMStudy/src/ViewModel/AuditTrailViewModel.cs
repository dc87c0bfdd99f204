/*
 * Shows a read-only list of audit trail records loaded through AuditTrailModel when the view model
 * is constructed. The only action is Ok, which closes the dialog. Nothing here reloads the records
 * after construction.
 */
#region @ Using Directives...

using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
#endregion

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// AuditTrailViewModel
    /// </summary>
    public class AuditTrailViewModel : ViewModelBase
    {
        #region @ Public Field File...
        /// <summary>
        /// Backing field for LandenexAuditTrailCollection; it holds whatever sequence the model
        /// returned, which may be null.
        /// </summary>
        private IEnumerable<LandenexAuditTrail> m_LandenexAuditTrailCollection;
        
        #endregion

        #region @ Property...
        /// <summary>
        /// Gets or sets LandenexAuditTrailCollection
        /// </summary>
        /// <value>
        /// m_LandenexAuditTrailCollection
        /// </value>        
        public IEnumerable<LandenexAuditTrail> LandenexAuditTrailCollection
        {
            get { return m_LandenexAuditTrailCollection; }
            set
            {
                SetProperty(ref m_LandenexAuditTrailCollection, value, () => LandenexAuditTrailCollection);
            }
        }        
        #endregion


        #region @ Commands...
        
     
        /// <summary>
        /// Gets the ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public RelayCommand OkCommand
        {
            // A new command is created on each read, and executing it only closes the dialog.
            get { return new RelayCommand(command => this.ExecuteOkCommand()); }
        }
        #endregion


        #region @ CTOR...
        public AuditTrailViewModel()
        {
            // An empty list is assigned first so the property has a value before the model call
            // replaces it; if GetAuditTrailRecords throws, construction fails.
            this.LandenexAuditTrailCollection = new List<LandenexAuditTrail>();
            this.GetAuditTrail();
        }
        #endregion 

        #region @ Methods...

        /// <summary>
        /// Get audit trail...
        /// </summary>
        private void GetAuditTrail()
        {
            AuditTrailModel auditTrailModel = new AuditTrailModel();
            this.LandenexAuditTrailCollection = auditTrailModel.GetAuditTrailRecords();
        }


        /// <summary>
        /// To close the dialog box
        /// </summary>
        private void ExecuteOkCommand()
        {   
            // This view model is passed as the sender with null event arguments.
            this.RaiseClose(this, null);
        }
        #endregion 
    }
}
