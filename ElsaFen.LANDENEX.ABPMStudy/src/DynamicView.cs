namespace ElsaFen.LANDENEX.ABPMStudy
{
    using System.Data;
    using System.Windows;
    using ElsaFen.LANDENEX.ViewModelHelper;

    /// <summary>
    /// Class for DynmicViw
    /// </summary>
    public class DynamicView : IDynamicView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicView" /> class.
        /// </summary>
        public DynamicView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicView" /> class.
        /// </summary>
        /// <param name="visibility">Visbility</param>
        public DynamicView(Visibility visibility)
        {
            this.DataVisibility = visibility;
        }

        /// <summary>
        /// Gets or sets Label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets Value
        /// </summary>
        public string Value { get; set; }
        
        /// <summary>
        /// Gets or sets Collection
        /// </summary>
        public DataTable Collection { get; set; }

        /// <summary>
        /// Gets DataVisibility
        /// </summary>
        public Visibility DataVisibility { get; private set; }
    }
}
