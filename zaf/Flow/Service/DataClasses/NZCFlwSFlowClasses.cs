using System.Collections.Generic;
using Melbelor.ZAF.Base.Service.DataClasses_1;
using Melbelor.ZAF.Flow.Service.DataClasses_1;

namespace Melbelor.ZAF.Flow.Service.DataClasses
{
    /// <summary>
    /// A video trial whose subjects have flow measurements.
    /// </summary>
    public class NZCFlwSFlowTrial : NZCBaseSVideoTrialBase1
    {
    }

    /// <summary>
    /// A flow measurement: the flow activity % is the burst activity % of its activity values.
    /// </summary>
    public class NZCFlwSFlowMeasurement : NZCBaseSActivityMeasurementBase1
    {
        public NZCFlwSFlowMeasurement()
        {
            FlowActivityPercentage = double.NaN;
        }

        public new NZCFlwSFlowSubject1 Subject
        {
            get { return (NZCFlwSFlowSubject1)base.Subject; }
        }

        public double FlowActivityPercentage { get; private set; }

        public override void SetActivityValues(List<double> lstValues)
        {
            base.SetActivityValues(lstValues);
            Activity.Service.NZCActSActivitySettings settings = ((NZCBaseSVideoTrialBase1)base.Subject.Trial).ActivitySettings;
            DetectBursts(settings.ActivityOnsetThreshold, settings.ActivityOffsetThreshold);
            FlowActivityPercentage = GetBurstActivityPercentage();
        }
    }
}
