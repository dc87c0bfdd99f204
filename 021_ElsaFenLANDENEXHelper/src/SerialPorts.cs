namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Serial port options.
    /// </summary>
    public enum SerialPorts
    {
       /// <summary>
       /// USB.
       /// </summary>
       USB
    }
}
