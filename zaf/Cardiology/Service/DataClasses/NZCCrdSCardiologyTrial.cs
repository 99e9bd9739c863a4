using Melbelor.ZAF.Base.Service.DataClasses;

namespace Melbelor.ZAF.Cardiology.Service.DataClasses
{
    /// <summary>
    /// A video trial whose subjects have cardiology measurements (heart regions).
    /// </summary>
    public class NZCCrdSCardiologyTrial : NZCBaseSVideoTrialBase
    {
    }
}
