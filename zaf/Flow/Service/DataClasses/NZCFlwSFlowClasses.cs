using System.Collections.Generic;
using Melbelor.ZAF.Base.Service.DataClasses;

namespace Melbelor.ZAF.Flow.Service.DataClasses
{
    /// <summary>
    /// A video trial whose subjects have flow measurements.
    /// </summary>
    public class NZCFlwSFlowTrial : NZCBaseSVideoTrialBase
    {
    }

    /// <summary>
    /// A flow measurement: the flow activity % is the burst activity % of its activity values.
    /// </summary>
    public class NZCFlwSFlowMeasurement : NZCBaseSActivityMeasurementBase
    {
        public NZCFlwSFlowMeasurement()
        {
            FlowActivityPercentage = double.NaN;
        }

        public new NZCFlwSFlowSubject Subject
        {
            get { return (NZCFlwSFlowSubject)base.Subject; }
        }

        public double FlowActivityPercentage { get; private set; }

        public override void SetActivityValues(List<double> lstValues)
        {
            base.SetActivityValues(lstValues);
            Activity.Service.NZCActSActivitySettings settings = Subject.Trial.ActivitySettings;
            DetectBursts(settings.ActivityOnsetThreshold, settings.ActivityOffsetThreshold);
            FlowActivityPercentage = GetBurstActivityPercentage();
        }
    }
}
