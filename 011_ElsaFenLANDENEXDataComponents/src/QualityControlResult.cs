using System;
using System.Windows.Media.Imaging;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Outcome of one quality-control criterion of a study.
    /// </summary>
    [Serializable]
    public class QualityControlResult
    {
        public QualityControlParameter QualityControlParameter { get; set; }

        public int QualityControlParameterValue { get; set; }

        public string QualityControlParameterName { get; set; }

        public bool IsCriteriaSatisfied { get; set; }

        [NonSerialized]
        private BitmapSource imageSource;

        public BitmapSource ImageSource
        {
            get { return this.imageSource; }
            set { this.imageSource = value; }
        }
    }
}
