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
       USB,

       /// <summary>
       /// No port selected
       /// </summary>
       None
   }
}
