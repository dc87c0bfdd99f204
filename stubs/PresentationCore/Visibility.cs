namespace System.Windows
{
    /// <summary>Whether an element is shown (values as in WPF).</summary>
    public enum Visibility
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}
