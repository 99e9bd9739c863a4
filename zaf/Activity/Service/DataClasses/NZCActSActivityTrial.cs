using Melbelor.ZAF.Base.Service.DataClasses;

namespace Melbelor.ZAF.Activity.Service.DataClasses
{
    /// <summary>
    /// A video trial whose subjects have activity measurements.
    /// </summary>
    public class NZCActSActivityTrial : NZCBaseSVideoTrialBase
    {
    }
}
