/*
 * Declares a single-method contract whose implementations return a difference as a DataSet.
 */
using System.Data;

namespace ElsaFen.LANDENEX.DifferenceEngine
{
    public interface IDifferenceEngine
    {
        DataSet GetDifference();
    }
}
