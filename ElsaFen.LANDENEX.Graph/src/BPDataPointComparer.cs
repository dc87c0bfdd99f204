/*
 * Orders BPDataPoint objects by their X value, for any API that takes an IComparer of these
 * points, such as a sort.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Graph
{
    public class BPDataPointComparer : IComparer<BPDataPoint>
    {
        public int Compare(BPDataPoint x, BPDataPoint y)
        {
            // A null on either side is reported as equal to the other point instead of being
            // ordered before or after it.
            if(x == null || y == null)
            {
                return 0;
            }
            return x.X.CompareTo(y.X); 
        }   
    }
}
