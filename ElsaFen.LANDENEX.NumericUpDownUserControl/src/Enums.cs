/*
 * Option sets for the up-down control: arrow direction, plus decimal separator and negative sign
 * choices whose zero value is System_Defined.
 */
namespace ElsaFen.LANDENEX.NumericUpDownUserControl
{
    public enum ButtonArrowType : byte
    {
        Down,
        Up,
        Left,
        Right
    }
    public enum DecimalSeparatorType
    {
        System_Defined,
        Point,
        Comma
    }
    public enum NegativeSignSide
    {
        System_Defined,
        Prefix,
        Suffix
    }
    public enum NegativeSignType
    {
        System_Defined,
        Minus
    }
}
