using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientProgram.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ElsaFen.LANDENEX.PatientProgram.ViewModel
{
    /// <summary>
    /// Represents view model for Quality Control Results.
    /// </summary>
    public class QualityControlResultsViewModel : ViewModelBase
    {
        readonly long m_ProgramId;
        readonly PatientProgramModel m_PatientProgramModel;
        private string m_QCReviewPeriodStartTime;
        private string m_QCReviewPeriodEndTime;
        private string m_QualityControlResultSummary;
        private SolidColorBrush m_QualityControlResultSummaryTextColor;

        /// <summary>
        /// Gets /sets QualityControlResults object.
        /// </summary>               
        public List<QualityControlResult> QualityControlResults { get; private set; }

        /// <summary>
        /// Gets or sets QualityControlChecksumMatched object.
        /// </summary>
        public bool QualityControlChecksumMatched { get; private set; }

        /// <summary>
        /// Gets or sets the start time of the quality control review period.
        /// </summary>        
        public string QCReviewPeriodStartTime
        {
            get
            {
                return m_QCReviewPeriodStartTime;
            }
            set
            {
                this.SetProperty(ref m_QCReviewPeriodStartTime, value, () => this.QCReviewPeriodStartTime);
            }
        }

        /// <summary>
        /// Gets or sets the end time of the quality control review period.
        /// </summary>        
        public string QCReviewPeriodEndTime
        {
            get
            {
                return m_QCReviewPeriodEndTime;
            }
            set
            {
                this.SetProperty(ref m_QCReviewPeriodEndTime, value, () => this.QCReviewPeriodEndTime);
            }
        }

        /// <summary>
        /// Gets or sets the overall quality control result summary text.
        /// </summary>        
        public string QualityControlResultSummary
        {
            get
            {
                return m_QualityControlResultSummary;
            }
            set
            {
                this.SetProperty(ref m_QualityControlResultSummary, value, () => this.QualityControlResultSummary);
            }
        }

        /// <summary>
        /// Gets or sets the text color of the quality control result summary.
        /// </summary>        
        public SolidColorBrush QualityControlResultSummaryTextColor
        {
            get
            {
                return m_QualityControlResultSummaryTextColor;
            }
            set
            {
                this.SetProperty(ref m_QualityControlResultSummaryTextColor, value, () => this.QualityControlResultSummaryTextColor);
            }
        }



        /// <summary>
        /// OK Command to close the window 
        /// </summary>
        public RelayCommand OkCommand { get; set; }

        /// <summary>
        /// To intialize QualityControlResults view model object. 
        /// </summary>
        public QualityControlResultsViewModel(long programId)
        {
            m_ProgramId = programId;
            m_PatientProgramModel = new PatientProgramModel();
            LocalizationData localizationData = new LocalizationData();

            OkCommand = new RelayCommand((p) => { ExecuteOkCommand(); });

            //get monitor configuration settings of the program
            var landenexMonitorConfigClone = m_PatientProgramModel.GetPatientMonitorConfiguration(m_ProgramId);
            if (landenexMonitorConfigClone != null)
            {
                QualityControlChecksumMatched = landenexMonitorConfigClone.QualityControlChecksumMatched;
                if (landenexMonitorConfigClone.IsQualityControlSelected)
                {
                    this.QCReviewPeriodStartTime = landenexMonitorConfigClone.QCReviewPeriodStart;
                    this.QCReviewPeriodEndTime = landenexMonitorConfigClone.QCReviewPeriodEnd;
                    this.QualityControlResults = landenexMonitorConfigClone.QualityControlResults;
                    bool overAllQualityControlRequirement = true;
                    if (this.QualityControlResults != null && this.QualityControlResults.Count > 0)
                    {
                        foreach (var qualityControlResult in this.QualityControlResults)
                        {
                            qualityControlResult.QualityControlParameterName = localizationData.GetLocalizedValue(qualityControlResult.QualityControlParameter.ToString(),
                                qualityControlResult.QualityControlParameter.ToString(), typeof(Resources));
                            qualityControlResult.ImageSource = this.GetImage(qualityControlResult.IsCriteriaSatisfied);
                            overAllQualityControlRequirement = overAllQualityControlRequirement && qualityControlResult.IsCriteriaSatisfied;
                        }

                        SetQualityControlSummary(overAllQualityControlRequirement);
                    }
                }
            }
        }

        /// <summary>
        /// This retrieves the summary value of Quality Control and its color. 
        /// </summary>
        /// <param name="qcSuccess">Whether all quality control criteria are satisfied.</param>
        private void SetQualityControlSummary(bool qcSuccess)
        {
            LocalizationData localizationData = new LocalizationData();

            if (qcSuccess)
            {
                this.QualityControlResultSummary = localizationData.GetLocalizedValue("QC_Requirements_Met", "QC requirements met", typeof(Resources));
                if (ColorConverter.ConvertFromString(Constants.COLOR_GREEN_HEX) != null)
                {
                    this.m_QualityControlResultSummaryTextColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Constants.COLOR_GREEN_HEX));
                }
            }
            else
            {
                this.QualityControlResultSummary = localizationData.GetLocalizedValue("QC_Requirements_Not_Met", "QC requirements not met", typeof(Resources));
                var red = (Color)ColorConverter.ConvertFromString(Constants.COLOR_RED_HEX);
                this.m_QualityControlResultSummaryTextColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Constants.COLOR_RED_HEX));
            }
        }

        /// <summary>
        /// This retrieves Image Source data to display either green tick or red cross image .
        /// </summary>
        /// <param name="isCriteriaSatisfied">Whether the criterion is satisfied.</param>
        /// <returns>The green tick image if satisfied, otherwise the red cross image.</returns>
        private BitmapSource GetImage(bool isCriteriaSatisfied)
        {
            using (var bitmap = isCriteriaSatisfied ?
              new System.Drawing.Bitmap(Properties.Resources.GreenCheck) : new System.Drawing.Bitmap(Properties.Resources.RedX))
            {
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    return Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                      IntPtr.Zero,
                      System.Windows.Int32Rect.Empty,
                      BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Close the current window on Ok button click event.
        /// </summary>
        private void ExecuteOkCommand()
        {
            this.RaiseClose(this, new EventArgs());
        }
    }
}
