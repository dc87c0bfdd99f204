using System.Reflection;
using System.Xml.Linq;
using ElsaFen.LANDENEX.Configuration.ViewModel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ConfigurationPart
{
    /// <summary>The Report tab of Custom Configuration, opened before any configuration was loaded (no report container yet).</summary>
    public class ReportTabTests
    {
        /// <summary>Stands in for the default report formats' read (no SQL Server here).</summary>
        private static bool NoDefaultFormats(ref XElement __result) { __result = null; return false; }

        [Fact]
        public void The_details_tab_opens_without_a_loaded_configuration()
        {
            using (new LocalDatabaseConfiguration().StandIn(typeof(ReportFormatViewModel).GetMethod("GetDefaultReportFormats", BindingFlags.NonPublic | BindingFlags.Instance), typeof(ReportTabTests), nameof(NoDefaultFormats)))
            {
                var viewModel = new ReportViewModel(null);

                viewModel.ReportTabCommand.Execute("ReportDetails");

                Assert.NotNull(Assert.IsType<ReportDetailViewModel>(viewModel.Content).ReportDetailContainer);
            }
        }
    }
}
