namespace ElsaFen.LANDENEX.ABPMStudy
{
    using System.Data;
    using System.Windows;

    /// <summary>
    /// A labelled value (or table) shown on a dynamic view.
    /// </summary>
    public interface IDynamicView
    {
        string Label { get; set; }

        string Value { get; set; }

        DataTable Collection { get; set; }

        Visibility DataVisibility { get; }
    }
}
