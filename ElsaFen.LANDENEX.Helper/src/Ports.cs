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

       // Port numbers of these two connections are assumed; callers match the selected port by the
       // member name, so each has its own value.
       DialedUp = 64251,
       TelnetPort = 64252
   }
}
