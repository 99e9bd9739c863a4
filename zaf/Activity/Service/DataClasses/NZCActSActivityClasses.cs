using System.Collections.Generic;
using System.Linq;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Base.UI;

namespace Melbelor.ZAF.Activity.Service.DataClasses
{
    /// <summary>
    /// An activity measurement and its seven activity parameters, computed from its bursts when
    /// its activity values are set.
    /// </summary>
    public class NZCActSActivityMeasurement : NZCBaseSActivityMeasurementBase
    {
        /// <summary>
        /// The number of activity parameters, numbered 0 to 6 as the grids number them.
        /// </summary>
        public const int NumberOfParameters = 7;

        private readonly double[] m_adParameters = Enumerable.Repeat(double.NaN, NumberOfParameters).ToArray();

        public new NZCActSActivitySubject Subject
        {
            get { return (NZCActSActivitySubject)base.Subject; }
        }

        /// <summary>
        /// Burst activity %, inactivity %, total burst duration (s), mean burst duration (s),
        /// total inactivity duration (s), burst count and bursts per minute.
        /// </summary>
        public double GetParameter(int iParameterID)
        {
            return m_adParameters[iParameterID];
        }

        public override void SetActivityValues(List<double> lstValues)
        {
            base.SetActivityValues(lstValues);
            NZCActSActivitySettings settings = Subject.Trial.ActivitySettings;
            DetectBursts(settings.ActivityOnsetThreshold, settings.ActivityOffsetThreshold);
            double dFrameRate = Subject.Trial.VideoFrameRate;
            double dFrames = ActivityValues.Count;
            double dBurstFrames = GetBurstFrameCount();
            m_adParameters[0] = GetBurstActivityPercentage();
            m_adParameters[1] = 100.0 - m_adParameters[0];
            m_adParameters[2] = dBurstFrames / dFrameRate;
            m_adParameters[3] = Bursts.Count > 0 ? m_adParameters[2] / Bursts.Count : 0.0;
            m_adParameters[4] = (dFrames - dBurstFrames) / dFrameRate;
            m_adParameters[5] = Bursts.Count;
            m_adParameters[6] = dFrames > 0 ? Bursts.Count / (dFrames / dFrameRate / NZCBaseUISharedConstants.SecondsPerMinute) : double.NaN;
        }
    }

    /// <summary>
    /// A subject with activity measurements, and the statistics of each activity parameter over
    /// its acquired measurements.
    /// </summary>
    public class NZCActSActivitySubject : NZCBaseSSubjectBase
    {
        private NZCBaseSSimpleStatistics[] m_aStatistics;

        public new NZCActSActivityTrial Trial
        {
            get { return (NZCActSActivityTrial)base.Trial; }
        }

        public NZCBaseSSimpleStatistics BurstActivityPercentage { get { return GetStatistics(0); } }
        public NZCBaseSSimpleStatistics InactivityPercentage { get { return GetStatistics(1); } }
        public NZCBaseSSimpleStatistics TotalBurstDurationInSeconds { get { return GetStatistics(2); } }
        public NZCBaseSSimpleStatistics MeanBurstDurationInSeconds { get { return GetStatistics(3); } }
        public NZCBaseSSimpleStatistics TotalInactivityDurationInSeconds { get { return GetStatistics(4); } }
        public NZCBaseSSimpleStatistics BurstCount { get { return GetStatistics(5); } }
        public NZCBaseSSimpleStatistics BurstCountPerMinute { get { return GetStatistics(6); } }

        /// <summary>
        /// The statistics of one activity parameter, 0 to 6.
        /// </summary>
        public NZCBaseSSimpleStatistics GetStatistics(int iParameterID)
        {
            return m_aStatistics[iParameterID];
        }

        /// <summary>
        /// Computes the statistics from the parameters of the acquired measurements; the
        /// measurement data must have been loaded once.
        /// </summary>
        public override void ComputeStatistics()
        {
            List<NZCActSActivityMeasurement> lstAcquired = Measurements.Cast<NZCActSActivityMeasurement>()
                .Where(m => m.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired).ToList();
            m_aStatistics = new NZCBaseSSimpleStatistics[NZCActSActivityMeasurement.NumberOfParameters];
            for (int i = 0; i < m_aStatistics.Length; i++)
            {
                m_aStatistics[i] = new NZCBaseSSimpleStatistics(lstAcquired.Select(m => m.GetParameter(i)));
            }
        }
    }
}
