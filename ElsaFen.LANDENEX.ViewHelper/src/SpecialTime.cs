/*
 * Concrete subclass of StandardProgramTime that adds no members of its own.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    public class SpecialTime : StandardProgramTime
    {
        public SpecialTime()
        {

        }
    }
}
