using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Experiment.Service;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Export.Service
{
    /// <summary>
    /// Writes the raw activity values of trials: a line per frame of every acquired measurement,
    /// with the trial, subject and measurement names, the frame number and the activity value.
    /// </summary>
    public class NZCEpoSRawDataExporter
    {
        private readonly ExportFormat m_eExportFormat;
        private readonly string m_strFieldDelimiter;

        public NZCEpoSRawDataExporter(ExportFormat eExportFormat, string strFieldDelimiter)
        {
            m_eExportFormat = eExportFormat;
            m_strFieldDelimiter = strFieldDelimiter;
        }

        /// <summary>
        /// Writes the measurement data of the given subjects, grouped by trial; the data must be
        /// loaded. NZResult.False when the file can't be written.
        /// </summary>
        public NZResult Export(NZCExpSExperiment experiment, Dictionary<NZCBaseSVideoTrialBase, List<NZCBaseSSubjectBase>> dicTrials, string strFilePath)
        {
            List<string> lstLines = new List<string>();
            lstLines.Add(string.Join(m_strFieldDelimiter, NZCTxtStrings.Trial, NZCTxtStrings.Subject, NZCTxtStrings.Measurement,
                NZCTxtStrings.Frame, NZCTxtStrings.Activity));
            foreach (KeyValuePair<NZCBaseSVideoTrialBase, List<NZCBaseSSubjectBase>> trialSubjects in dicTrials)
            {
                foreach (NZCBaseSSubjectBase subject in trialSubjects.Value)
                {
                    foreach (NZCBaseSActivityMeasurementBase measurement in subject.Measurements
                        .Where(m => m.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired))
                    {
                        for (int i = 0; i < measurement.ActivityValues.Count; i++)
                        {
                            lstLines.Add(string.Join(m_strFieldDelimiter, trialSubjects.Key.Name, subject.Name, measurement.Name,
                                (measurement.StartFrame + i).ToString(CultureInfo.InvariantCulture),
                                measurement.ActivityValues[i].ToString(CultureInfo.InvariantCulture)));
                        }
                    }
                }
            }
            return WriteLines(strFilePath, lstLines);
        }

        /// <summary>
        /// Writes the lines to the file; NZResult.False when it can't be written.
        /// </summary>
        internal static NZResult WriteLines(string strFilePath, IEnumerable<string> lines)
        {
            try
            {
                File.WriteAllLines(strFilePath, lines);
                return NZResult.True;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return NZResult.False;
            }
        }
    }
}
