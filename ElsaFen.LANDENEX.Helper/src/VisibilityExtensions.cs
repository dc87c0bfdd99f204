using System.Windows;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Turns a feature flag into the visibility of the controls of that feature.
    /// </summary>
    public static class VisibilityExtensions
    {
        public static Visibility Visibility(this bool isVisible)
        {
            return isVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
    }
}
