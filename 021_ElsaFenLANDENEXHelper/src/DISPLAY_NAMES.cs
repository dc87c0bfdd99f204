namespace ElsaFen.LANDENEX.Helper
{
    public enum EshCases
    {
        Case1=0,
        Case2,
        Case3,
        Case4,
        Case5,
        Case6,
        Case7,
        Case8,
        Case9,
        Case10,
        Case11,
        Case12,
        Case13,
        Case14,
        Case15,
        Case16,
        Case17,
        Case18,
        CaseDefault
    }
    public enum EshClass
    {
        Hypertension=0,
        NotHypertension,
        Default
    }

}
