/*
 * Chooses a comparer for two values of type T: a DataSet, or a class derived directly from
 * DataSet, goes to DataSetExtension, and any other type goes to the reflection-based
 * ObjectExtension.
 */
using System;
using System.Data;
using ElsaFen.LANDENEX.DifferenceEngine.Schema;

namespace ElsaFen.LANDENEX.DifferenceEngine
{
    public class DifferenceEngine<T> : IDifferenceEngine
    {
        private readonly T m_FirstObject;
        private readonly T m_SecondObject;

        public DifferenceEngine(T firstObject, T secondObject)
        {
            m_FirstObject = firstObject;
            m_SecondObject = secondObject;
        }

        public DataSet GetDifference() {
            DataSet results = null;
            try
            {
                // Runtime types must match exactly; otherwise null is returned rather than an
                // empty difference. A null first object throws on GetType.
                if (m_FirstObject.GetType().Equals(m_SecondObject.GetType()))
                {
                    if (m_FirstObject.GetType().Equals(typeof(DataSet)) ||
                        m_FirstObject.GetType().BaseType.Equals(typeof(DataSet)))
                    {
                        results = new DataSetExtension(m_FirstObject as DataSet, m_SecondObject as DataSet).GetDifference();
                    }
                    else
                    {
                        results = new ObjectExtension<T>(m_FirstObject, m_SecondObject).GetDifference();
                    }
                }
               
            }
            catch (Exception)
            {
                throw;
            }
            return results;
        }
    }
}
