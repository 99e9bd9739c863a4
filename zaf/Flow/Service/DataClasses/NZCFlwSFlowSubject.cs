using System.Linq;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;

namespace Melbelor.ZAF.Flow.Service.DataClasses
{
    /// <summary>
    /// A subject with flow measurements, and the statistics of the flow activity % over its
    /// acquired measurements.
    /// </summary>
    public class NZCFlwSFlowSubject : NZCBaseSSubjectBase
    {
        public new NZCFlwSFlowTrial Trial
        {
            get { return (NZCFlwSFlowTrial)base.Trial; }
        }

        public NZCBaseSSimpleStatistics FlowActivityPercentage { get; private set; }

        /// <summary>
        /// Computes the statistics; the measurement data must have been loaded once.
        /// </summary>
        public override void ComputeStatistics()
        {
            FlowActivityPercentage = new NZCBaseSSimpleStatistics(Measurements.Cast<NZCFlwSFlowMeasurement>()
                .Where(m => m.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired)
                .Select(m => m.FlowActivityPercentage));
        }
    }
}
