using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Outcome of one quality-control criterion of a study.
    /// </summary>
    [Serializable]
    public class QualityControlResult
    {
        /// <summary>
        /// The image shown for the outcome (a WPF image source set by the view model); kept as object
        /// so the data components need no WPF drawing assembly, and not serialized.
        /// </summary>
        [NonSerialized]
        private object imageSource;

        public QualityControlParameter QualityControlParameter { get; set; }

        public int QualityControlParameterValue { get; set; }

        public string QualityControlParameterName { get; set; }

        public bool IsCriteriaSatisfied { get; set; }

        public object ImageSource
        {
            get { return this.imageSource; }
            set { this.imageSource = value; }
        }
    }
}
