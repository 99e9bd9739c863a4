using System.Windows.Forms;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Experiment.Service;

namespace Melbelor.ZAF.Base.UI
{
    /// <summary>
    /// Base of the modules that the main window hosts. A module reaches the experiment and the
    /// event mediator through the main interface, and listens to application events while it is
    /// open (from OnModuleOpen to OnModuleClose).
    /// </summary>
    public class NZCBaseUIModuleBase : UserControl
    {
        #region Data Members

        /// <summary>
        /// The main window that hosts the module.
        /// </summary>
        private readonly NZIBaseUIMainInterface m_mainInterface;

        #endregion // Data Members

        #region Constructors

        /// <summary>
        /// Creates a module hosted by the given main window. The module does not listen to
        /// application events until OnModuleOpen is called.
        /// </summary>
        public NZCBaseUIModuleBase(NZIBaseUIMainInterface mainInterface)
        {
            m_mainInterface = mainInterface;
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// The main window that hosts the module.
        /// </summary>
        public NZIBaseUIMainInterface MainInterface
        {
            get { return m_mainInterface; }
        }

        /// <summary>
        /// The open experiment of the main window.
        /// </summary>
        public NZCExpSExperiment Experiment
        {
            get { return MainInterface.Experiment; }
        }

        /// <summary>
        /// The event mediator shared by the experiment, the modules and their controllers.
        /// </summary>
        public NZCBaseSEventMediator EventMediator
        {
            get { return MainInterface.EventMediator; }
        }

        #endregion // Properties

        #region Module Life Cycle

        /// <summary>
        /// Called when the module will become visible: it starts listening to application events.
        /// </summary>
        public virtual void OnModuleOpen()
        {
            EventMediator.Subscribe(OnApplicationEvent);
        }

        /// <summary>
        /// Called when the module will become invisible: it stops listening to application events.
        /// </summary>
        public virtual void OnModuleClose()
        {
            EventMediator.Unsubscribe(OnApplicationEvent);
        }

        #endregion // Module Life Cycle

        #region Event Handling

        /// <summary>
        /// Handles an application event sent through the event mediator while the module is open.
        /// Does nothing here; modules override it for the events they need.
        /// </summary>
        protected virtual void OnApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint)
        {
        }

        #endregion // Event Handling
    }
}
