using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Reads a trial's measurement data file: a text file named after the trial, with one line
    /// per measurement holding the subject name, the measurement name and then its activity
    /// values, one per frame, separated by tabs (invariant culture).
    /// </summary>
    public static class NZCBaseSMeasurementDataFile
    {
        public const string Extension = ".txt";

        public static string GetFilePath(string strFolder, string strTrialName)
        {
            return Path.Combine(strFolder, strTrialName + Extension);
        }

        /// <summary>
        /// Reads the file of the given trial. A missing file throws FileNotFoundException, a line
        /// that can't be read throws FormatException.
        /// </summary>
        public static Dictionary<Tuple<string, string>, List<double>> Read(string strFolder, string strTrialName)
        {
            string strFilePath = GetFilePath(strFolder, strTrialName);
            Dictionary<Tuple<string, string>, List<double>> dicValues = new Dictionary<Tuple<string, string>, List<double>>();
            int iLineNumber = 0;
            foreach (string strLine in File.ReadAllLines(strFilePath))
            {
                iLineNumber++;
                if (strLine.Trim().Length == 0)
                {
                    continue;
                }
                string[] astrFields = strLine.Split('\t');
                if (astrFields.Length < 2)
                {
                    throw new FormatException(string.Format("{0}, line {1}: a subject and a measurement name are expected.", strFilePath, iLineNumber));
                }
                List<double> lstValues = new List<double>();
                for (int i = 2; i < astrFields.Length; i++)
                {
                    double dValue;
                    if (!double.TryParse(astrFields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
                    {
                        throw new FormatException(string.Format("{0}, line {1}: '{2}' is not a number.", strFilePath, iLineNumber, astrFields[i]));
                    }
                    lstValues.Add(dValue);
                }
                dicValues[Tuple.Create(astrFields[0], astrFields[1])] = lstValues;
            }
            return dicValues;
        }
    }
}
