using Melbelor.ZAF.Base.Service.DataClasses_1;
using Melbelor.ZAF.Morphology.Service.DataClasses;

namespace Melbelor.ZAF.Morphology.Service.DataClasses_1
{
    /// <summary>
    /// A subject of a morphology trial; its morphology values are its variable values.
    /// </summary>
    public class NZCMrphSMorphologySubject : NZCBaseSSubjectBase
    {
        public new NZCMphSMorphologyTrial Trial
        {
            get { return (NZCMphSMorphologyTrial)base.Trial; }
        }
    }
}
