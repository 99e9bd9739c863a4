using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Experiment.Service;

namespace Melbelor.ZAF.Base.UI
{
    /// <summary>
    /// The main window as the modules, grid controllers and dialogs see it.
    /// </summary>
    public interface NZIBaseUIMainInterface
    {
        /// <summary>
        /// The open experiment, or null.
        /// </summary>
        NZCExpSExperiment Experiment { get; }

        bool IsExperimentOpen { get; }

        /// <summary>
        /// The folder that export dialogs propose.
        /// </summary>
        string ExportFolder { get; }

        /// <summary>
        /// The text that separates the fields of a text export.
        /// </summary>
        string TextExportFieldDelimiter { get; }

        /// <summary>
        /// The video of the experiment's active trial.
        /// </summary>
        NZCBaseSVideoFileSource VideoFileSource { get; }

        /// <summary>
        /// The event mediator shared by the experiment, the modules and their controllers.
        /// </summary>
        NZCBaseSEventMediator EventMediator { get; }
    }
}
