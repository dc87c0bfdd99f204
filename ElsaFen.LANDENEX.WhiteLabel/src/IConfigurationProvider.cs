/*
 * Gives access to the loaded configuration and its feature toggles.
 */
namespace ElsaFen.LANDENEX.WhiteLabel
{
    public interface IConfigurationProvider
    {
        ConfigurationData Data { get; }

        FeaturesToggles Features { get; }
    }
}
