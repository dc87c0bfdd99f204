namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
	using System;
	using System.Reflection;
	using System.Windows;
	using AppConfig;
	using DataComponents;
	using Localization;
	using ViewModelHelper;

	public class AboutViewModel : ViewModelBase
	{
		public RelayCommand OkCommand { get; set; }

		public AboutViewModel()
		{
			string linkerYear = Assembly.GetExecutingAssembly().GetLinkerTime().Year.ToString();
			LocalizationData localization = new LocalizationData(
				"About_Box_AccuWin_Pro_Copyright",
				"Copyright © 1998-" + linkerYear + " Northwind Instruments Ltd",
				typeof(AccuWinPro.Properties.Resources));
			// If the resolved text has a {0} placeholder, it receives the linker year; the
			// built-in fallback text already contains the year.
			CopyrightInfo = string.Format(localization.Value.ToString(), linkerYear);
			OkCommand = new RelayCommand(c => this.ExecuteAboutCommand());
		}
		public override string HelpId
		{
			get
			{
				return "00066";
			}
		}

		public string CopyrightInfo { get; set; }        

		/// <summary>
		/// Executes the about command.
		/// </summary>
		private void ExecuteAboutCommand()
		{
			try
			{
				RaiseClose(null, new EventArgs());
			}
			catch (Exception exception)
			{
				throw new LANDENEXViewModelException(exception);
			}
		}
	}
}
