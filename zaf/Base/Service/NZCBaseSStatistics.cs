using System;
using System.Collections.Generic;
using System.Linq;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Number of values, mean and standard error of the mean of a set of values. With no values
    /// the mean and SEM are NaN; with one value the SEM is NaN.
    /// </summary>
    public class NZCBaseSSimpleStatistics
    {
        public NZCBaseSSimpleStatistics(IEnumerable<double> values)
        {
            List<double> lstValues = values.ToList();
            NumberOfValues = lstValues.Count;
            Mean = NumberOfValues > 0 ? lstValues.Average() : double.NaN;
            if (NumberOfValues > 1)
            {
                double dSumOfSquares = lstValues.Sum(v => (v - Mean) * (v - Mean));
                SEM = Math.Sqrt(dSumOfSquares / (NumberOfValues - 1)) / Math.Sqrt(NumberOfValues);
            }
            else
            {
                SEM = double.NaN;
            }
        }

        public int NumberOfValues { get; private set; }

        public double Mean { get; private set; }

        public double SEM { get; private set; }
    }

    /// <summary>
    /// How often each value occurs in a set of values.
    /// </summary>
    public class NZCBaseSFrequencyStatistics
    {
        private readonly List<string> m_lstValues;

        public NZCBaseSFrequencyStatistics(IEnumerable<string> values)
        {
            m_lstValues = values.ToList();
        }

        public int NumberOfValues
        {
            get { return m_lstValues.Count; }
        }

        public int GetNumberOfOccurrencesOf(string strValue)
        {
            return m_lstValues.Count(v => v == strValue);
        }
    }
}
