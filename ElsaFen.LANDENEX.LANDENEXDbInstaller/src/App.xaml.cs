/*
 * Runs the database setup once at startup and shuts down without showing a window. OnStartup
 * records whether setup failed in the error field, and OnExit reads that field after Shutdown. The
 * first command-line argument is a numeric culture identifier: it sets the UI culture and
 * localization before setup runs.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Properties;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
	/// <summary> AlphaPlus Database (SQL) Installer.</summary>
	public partial class App
	{
		#region Private Methods

		/// <summary>Occurs when [startup].</summary>
		/// <param name="e">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
		protected override void OnStartup(StartupEventArgs e)
		{
			// At least one numeric argument is required. If it is missing or not a number, this
			// throws before the try block, so no handler below runs.
			int cultureInfoValue = int.Parse(e.Args[0]);
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureInfoValue);
			LocalizationManager.Instance().LocalizationProvider = new LocalizationProvider(typeof(Resources).FullName, typeof(App).Assembly);

			WhitelabelResourceManager.SetUp(typeof(Resources));

			try
			{
				// Setup gets the same identifier as a decimal string, so 1033 is passed as "1033".
				bool setUpSucceeded = DbInstaller.SetupDatabase(cultureInfoValue.ToString());
				error = !setUpSucceeded;
			}
			catch (LANDENEXCertificateNotExportedException)
			{
				error = true;
				WpfMessageBox.Show(LANDENEXDbInstaller.Properties.Resources.Certificate_Not_Exported, null, null, WpfMessageBoxButton.Ok, WpfMessageBoxImage.Information, null);	
			}
			catch (LANDENEXDatabaseMigrationNotRunException)
			{
				error = true;
			}
			catch (Exception exception)
			{
				error = true;
				WpfMessageBox.Show(exception.ToString(), null, null, WpfMessageBoxButton.Ok, WpfMessageBoxImage.Error, null);
			}

			Shutdown();
		}

		/// <summary>Called when the application exits; sets a failure exit code if the setup failed.</summary>
		/// <param name="e">The event data for the <see cref="E:System.Windows.Application.Exit"/> event.</param>
		protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);

			if (error)
			{
				// Only a failed setup changes the code. Otherwise the zero passed by the
				// parameterless Shutdown is kept.
				e.ApplicationExitCode = 1;
			}
		}

		#endregion

		#region Private Variables

		private bool error;

		#endregion
	}
}
