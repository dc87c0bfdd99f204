namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Ports enum.
    /// </summary>
    public enum Ports : ushort
    {
       /// <summary>
       /// USB-VIA-ETHERNET / 64250
       /// </summary>
       USB = 64250,
    }
}
