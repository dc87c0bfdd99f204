namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum UsedType
    {
		Bit7 = 1,
        IBM = 2,
        CP1252 = 3,
        Unknown = 999,

        // Names the GDT import uses for the same character sets.
        A = Bit7,
        D = IBM,
        M = CP1252
    }
}
