using Melbelor.ZAF.Base.Service.DataClasses;

namespace Melbelor.ZAF.Morphology.Service.DataClasses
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
