using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
using Melbelor.ZAF.Flow.Service.DataClasses;
using Melbelor.ZAF.Morphology.Service.DataClasses;
using Melbelor.ZAF.VariableList.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;

namespace Melbelor.ZAF.Analysis.Service
{
    /// <summary>
    /// The statistics of one group of subjects: parameters 0 to 9 over the subjects' means, and
    /// the morphology variables (by their IDs) over the subjects' values.
    /// </summary>
    public class NZCAnaSGroupStatistics
    {
        private readonly Dictionary<long, NZCBaseSSimpleStatistics> m_dicStatistics = new Dictionary<long, NZCBaseSSimpleStatistics>();
        private readonly Dictionary<long, NZCBaseSFrequencyStatistics> m_dicFrequencyStatistics = new Dictionary<long, NZCBaseSFrequencyStatistics>();

        public NZCAnaSGroupStatistics(List<NZCBaseSSubjectBase> lstSubjects, IEnumerable<NZCVlstSVariable> morphologyVariables)
        {
            List<NZCActSActivitySubject> lstActivity = lstSubjects.OfType<NZCActSActivitySubject>().ToList();
            for (int i = 0; i < NZCActSActivityMeasurement.NumberOfParameters; i++)
            {
                m_dicStatistics[i] = OverMeans(lstActivity.Select(s => s.GetStatistics(i)));
            }
            List<NZCCrdSCardiologySubject> lstCardiology = lstSubjects.OfType<NZCCrdSCardiologySubject>().ToList();
            m_dicStatistics[7] = OverMeans(lstCardiology.Select(s => s.BPS));
            m_dicStatistics[8] = OverMeans(lstCardiology.Select(s => s.BPM));
            m_dicStatistics[9] = OverMeans(lstSubjects.OfType<NZCFlwSFlowSubject>().Select(s => s.FlowActivityPercentage));

            List<NZCMrphSMorphologySubject> lstMorphology = lstSubjects.OfType<NZCMrphSMorphologySubject>().ToList();
            foreach (NZCVlstSVariable variable in morphologyVariables)
            {
                if (variable.ValueType == VariableValueType.Value)
                {
                    m_dicStatistics[variable.ID] = new NZCBaseSSimpleStatistics(lstMorphology
                        .Select(s => GetMorphologyValue(s, variable)).Where(v => v.HasValue).Select(v => v.Value));
                }
                else
                {
                    m_dicFrequencyStatistics[variable.ID] = new NZCBaseSFrequencyStatistics(lstMorphology.Select(s => s.GetVariableValue(variable.ID)));
                }
            }
        }

        /// <summary>
        /// The statistics of a parameter (0 to 9) or of a morphology Value variable.
        /// </summary>
        public NZCBaseSSimpleStatistics GetStatisticsForParameter(long lParameterID)
        {
            return m_dicStatistics[lParameterID];
        }

        /// <summary>
        /// The frequency statistics of a morphology PredefinedValue variable.
        /// </summary>
        public NZCBaseSFrequencyStatistics GetFrequencyStatisticsForParameter(long lParameterID)
        {
            return m_dicFrequencyStatistics[lParameterID];
        }

        /// <summary>
        /// Statistics over the subjects' means, leaving out the subjects that have none.
        /// </summary>
        private static NZCBaseSSimpleStatistics OverMeans(IEnumerable<NZCBaseSSimpleStatistics> subjectStatistics)
        {
            return new NZCBaseSSimpleStatistics(subjectStatistics.Select(s => s.Mean).Where(m => !double.IsNaN(m)));
        }

        /// <summary>
        /// A subject's value of a morphology variable, or null when it is undefined; area and
        /// length are undefined when the trial's calibration is not valid.
        /// </summary>
        private static double? GetMorphologyValue(NZCMrphSMorphologySubject subject, NZCVlstSVariable variable)
        {
            bool bNeedsCalibration = variable.Tag != null && (MorphologyVariableType)variable.Tag != MorphologyVariableType.Frequency;
            if (bNeedsCalibration && (subject.Trial.CalibrationProfile == null || !subject.Trial.CalibrationProfile.IsValid))
            {
                return null;
            }
            double dValue;
            if (double.TryParse(subject.GetVariableValue(variable.ID), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue;
            }
            return null;
        }
    }
}
