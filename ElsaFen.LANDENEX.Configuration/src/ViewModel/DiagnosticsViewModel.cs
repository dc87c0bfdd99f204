/*
 * Edits the two diagnostics switches. The constructor copies them from
 * LandenexDiagnostics.Instance, OK writes them to the logger, the global diagnostics settings and
 * DiagnosticsModel and then closes, and Cancel closes without writing anything.
 */
using System;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Logger;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    public class DiagnosticsViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Created on the first OK rather than in the constructor.
        /// </summary>
        private DiagnosticsModel m_DiagnosticsModel = null;
        private bool m_IsLogEnabled;
        private bool m_IsExtraInfoEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the log enabled flag.
        /// </summary>
        /// <value>The log enabled flag.</value>
        public bool IsLogEnabled
        {
            get { return m_IsLogEnabled; }
            set
            {
                SetProperty(ref m_IsLogEnabled, value, () => IsLogEnabled);
            }
        }

        public bool IsExtraInfoEnabled
        {
            get { return m_IsExtraInfoEnabled; }
            set
            {
                SetProperty(ref m_IsExtraInfoEnabled, value, () => IsExtraInfoEnabled);
            }
        }

        #endregion

        #region Commands
        public RelayCommand DiagnosticsOkCommand { get; set; }
        public RelayCommand DiagnosticsCancelCommand { get; set; }
        #endregion

        #region Constructor
        public DiagnosticsViewModel()
        {
            // Seeds both flags from the current global settings, so the dialog opens showing the
            // values in effect.
            IsLogEnabled = LandenexDiagnostics.Instance.IsLogEnabled;
            IsExtraInfoEnabled = LandenexDiagnostics.Instance.IsExtraInfoEnabled;

            DiagnosticsOkCommand = new RelayCommand((p) => { ExecuteUpdateDiagnosticsSettings(); });
            DiagnosticsCancelCommand = new RelayCommand((p) => { ExecuteCancelDiagnosticsSettings(); });
        }
        #endregion

        #region Private Methods

        private void ExecuteUpdateDiagnosticsSettings()
        {
            if (m_DiagnosticsModel == null)
                m_DiagnosticsModel = new DiagnosticsModel();

            // The logger receives only the log flag, while both flags go to the global settings
            // and to the model. The in-memory settings are updated before the model call.
            Log.Instance.DiagnosticsOn = this.IsLogEnabled;
            LandenexDiagnostics.Instance.IsLogEnabled = this.IsLogEnabled;
            LandenexDiagnostics.Instance.IsExtraInfoEnabled = this.IsExtraInfoEnabled;
            m_DiagnosticsModel.SetDiagnostics(this.IsLogEnabled, this.IsExtraInfoEnabled);

            RaiseClose(this, new EventArgs());
        }

        /// <summary>
        /// Changes made before Cancel stay only in this instance and are never applied.
        /// </summary>
        private void ExecuteCancelDiagnosticsSettings()
        {
            RaiseClose(this, new EventArgs());
        }

        #endregion
    }
}
