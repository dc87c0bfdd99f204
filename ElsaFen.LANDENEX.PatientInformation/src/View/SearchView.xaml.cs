/*
 * Code-behind for the search view; once the XAML is loaded, both ends of the date range use the
 * current UI culture.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace ElsaFen.LANDENEX.PatientInformation.View
{
	/// <summary>
	/// Interaction logic for SearchView.xaml
	/// </summary>
	public partial class SearchView
	{
		public SearchView()
		{
			this.InitializeComponent();
		    txtDateFrom.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
            txtDateTo.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
		}
	}
}
