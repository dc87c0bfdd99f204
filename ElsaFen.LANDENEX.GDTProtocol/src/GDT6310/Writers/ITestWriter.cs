/*
 * Declares appending a sequence of tests to a StringBuilder, given a throwsOnException flag.
 */
using System.Collections.Generic;
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public interface ITestWriter
    {
        void Write(StringBuilder builder, IEnumerable<Test> tests, bool throwsOnException);
    }
}
