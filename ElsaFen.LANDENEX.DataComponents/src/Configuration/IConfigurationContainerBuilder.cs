namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Fills its own setting objects from a configuration container.
    /// </summary>
    public interface IConfigurationContainerBuilder
    {
        void Build(LANDENEXConfigurationContainer landenexConfigurationContainer);
    }
}
