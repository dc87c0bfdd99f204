using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WhiteLabel;
using System.Windows.Forms;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
	/// <summary>
	/// Viewmodel for Report Details of configuration module
	/// </summary>
	public class ReportDetailViewModel : ViewModelBase
	{
		#region Property

		private RelayCommand m_reportDetailCommand;
		/// <summary>
		/// Holds Report Details Container Values
		/// </summary>
		private ReportDetailContainer m_reportDetailContainer;
		public ReportDetailContainer ReportDetailContainer
		{
			get { return m_reportDetailContainer; }
			set { SetProperty(ref m_reportDetailContainer, value, () => ReportDetailContainer); }
		}
		[XmlIgnore]
		public RelayCommand ReportDetailCommand
		{
			get { return m_reportDetailCommand; }
			set { SetProperty(ref m_reportDetailCommand, value, () => ReportDetailCommand); }
		}
		public RelayCommand BrowseCommand
		{
			get { return new RelayCommand(command => ExecuteBrowseCommand()); }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Constructor Intialising ReportDetailContainer with parameter
		/// </summary>
		/// <param name="reportDetailContainer"></param>
		public ReportDetailViewModel(ReportDetailContainer reportDetailContainer)
		{
			this.ReportDetailContainer = reportDetailContainer;
			m_reportDetailCommand = new RelayCommand(p => this.ExecuteReportDetailCommand());
		}

		public ReportDetailViewModel()
		{

		}
		#endregion
		#region Command Defenitions

		/// <summary>
		/// Loads the Report Details Container with default set of values
		/// </summary>
		private void ExecuteReportDetailCommand()
		{
			ConfigurationModel configurationModel = new ConfigurationModel();
			ConfigurationContainerBuilder configurationContainerBuilder = new ConfigurationContainerBuilder();

			var configXml = configurationModel.GetDefaultConfig(ConfigSection.Report, configurationContainerBuilder).ConfigurationXml;
			if (configXml != null)
			{
				ReportDetailContainer = configurationContainerBuilder.ReportContainer.ReportDetailContainer;
			}
		}
		/// <summary>
		/// This OnClick Event is used to add logo picture.
		/// This is called from Browser button in Report details
		/// </summary>
		private void ExecuteBrowseCommand()
		{
			OpenFileDialog oFileDlg = new OpenFileDialog();
			oFileDlg.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";
			if (oFileDlg.ShowDialog() == DialogResult.OK)
			{
				ReportDetailContainer.LogoPath = oFileDlg.FileName;
			}

		}
		#endregion
	}
}
