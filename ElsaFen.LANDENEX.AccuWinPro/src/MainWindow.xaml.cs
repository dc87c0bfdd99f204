/*
 * Window code-behind that loads its icon from an Images folder beside the executing assembly,
 * keeps a typed view model in step with DataContext, passes that view model's toolbar view model
 * to Tbl, and switches a wait cursor on request.
 */
namespace ElsaFen.LANDENEX.AccuWinPro
{
	using ElsaFen.LANDENEX.AccuWinPro.Properties;
	using ElsaFen.LANDENEX.Helper;
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Media.Imaging;

	public partial class MainWindow : IMainUiContract
	{
		public MainWindow()
		{
			this.InitializeComponent();

			var icoPath = Path.Combine(
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				"Images",
				"LANDENEX_Desktop.ico"
			);

			this.Icon = BitmapFrame.Create(new Uri(icoPath));
			this.DataContextChanged += MainWindow_DataContextChanged;
		}

		private void MainWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// A DataContext of any other type yields null here, and the null-conditional then
			// clears Tbl's toolbar view model as well.
			MainWindowViewModel = e.NewValue as ViewModel.MainWindowViewModel;
			Tbl.ToolBarControlViewModel = MainWindowViewModel?.ToolBarControlViewModel;
		}

		public ViewModel.MainWindowViewModel MainWindowViewModel { get; set; }

		private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			Application.Current.MainWindow.Close();
		}

		public void SetBusyCursor(bool isBusy)
		{
			// Setting OverrideCursor to null restores the normal per-element cursors across the
			// whole application.
			Mouse.OverrideCursor = isBusy ? Cursors.Wait : null;
		}
	}
}
