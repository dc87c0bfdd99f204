/*
 * Checks that AccuWinPro's product texts hold a [Product] token in the raw resources.
 * WhitelabelResourceManager.SetUp then makes the generated Resources properties return the names
 * from the white-label configuration instead.
 */
using System.Resources;
using ElsaFen.LANDENEX.AccuWinPro.Properties;
using ElsaFen.LANDENEX.WhiteLabel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.AccuWinPro
{
    public class BrandedTextsTests
    {
        [Fact]
        public void Product_texts_carry_tokens_and_show_the_configured_names_after_the_start_set_up()
        {
            var data = global::ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Data;
            // A plain ResourceManager, which bypasses the set-up, still returns the token.
            Assert.Equal("[Product] v4", new ResourceManager(typeof(Resources)).GetString("AccuWin_Pro_v4"));

            // As App.OnStartup does before the splash and the main window read these texts.
            WhitelabelResourceManager.SetUp(typeof(Resources));

            Assert.Equal(data.Product + " v4", Resources.AccuWin_Pro_v4);
            Assert.Equal("Import " + data.ProductV3 + " Patient Files", Resources.Import_Patient_Files_Header);
            Assert.Equal("Copyright © 1998-{0} " + data.Publisher, Resources.About_Box_AccuWin_Pro_Copyright);
        }
    }
}
