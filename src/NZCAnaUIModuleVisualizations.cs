/*
 * Builds the visualizations module screen out of the designer layout, which has four tabs, each
 * holding a toolstrip above a read-only grid. A tab is kept only when its measurement type is
 * selected both in the experiment and in the active data selection profile; otherwise it is
 * removed from the tab control. Each kept tab gets the base toolstrip renderer and a grid
 * controller bound to its DataGridView and the main interface, while cardiology also adds two plot
 * checkboxes that it passes to its controller. The morphology tab is removed in every case.
 */
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
	/// <summary>
	/// Module for showing the visualizations of the selected measurement types.
	/// </summary>
    public partial class NZCAnaUIModuleVisualizations : NZCBaseUIModuleBase
    {
        /// <summary>
        /// Each grid controller field stays null unless its tab passes the selection check in the
        /// constructor.
        /// </summary>
        private NZCAnaUIGridControllerVisualizationsActivity m_gridControllerActivity = null;
        private NZCAnaUIGridControllerVisualizationsCardiology m_gridControllerCardiology = null;
        private NZCAnaUIGridControllerVisualizationsFlow m_gridControllerFlow = null;

        #region Construction and Disposal

        /// <summary>
        /// Initializes a new instance of <see cref="NZCAnaUIModuleVisualizations"/> class with a given main interface.
        /// </summary>
        public NZCAnaUIModuleVisualizations(NZIBaseUIMainInterface mainInterface) : base(mainInterface)
        {
	        // This must run first, because every later step reads, relabels or removes controls
	        // that it creates.
	        InitializeComponent();

            moduleTitleLabel.Text = NZCTxtStrings.ModuleVisualizations;

            //add all tabs that need to be shown
            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Activity)
                 && Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Activity))
            {
                //tab for Activity visualizations
                activityTabPage.Text = NZCTxtStrings.ModuleActivity;
                // Setup runs only for a kept tab, so a removed tab never gets a renderer or a grid
                // controller.
                SetupActivityVisualizations();
            }
            else
            {
                // Removing the page only detaches it from the tab control; the page object and its
                // grid are still held by the designer fields.
                visualizationsTabControl.TabPages.Remove(activityTabPage);
            }

            // Both checks must pass: a type selected in the experiment but not in the active
            // profile still loses its tab.
            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Cardiology) &&
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Cardiology))
            {
                //tab for cardiology visualizations
                cardiologyTabPage.Text = NZCTxtStrings.ModuleCardiology;
                SetupCardiologyVisualizations();
            }
            else
            {
                visualizationsTabControl.TabPages.Remove(cardiologyTabPage);
            }

            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Flow) &&
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Flow))
            {
                //tab for flow visualizations
                flowTabPage.Text = NZCTxtStrings.ModuleFlow;
                SetupFlowVisualizations();
            }
            else
            {
                visualizationsTabControl.TabPages.Remove(flowTabPage);
            }

            // Morphology is removed no matter what is selected, so this tab never appears.
            visualizationsTabControl.TabPages.Remove(morphologyTabPage);            
        }

        private void SetupActivityVisualizations()
        {
            toolStripActivity.Renderer = new NZCBaseUIToolStripRenderer();
            m_gridControllerActivity = new NZCAnaUIGridControllerVisualizationsActivity(dgvActivity, MainInterface);            
        }

        private void SetupCardiologyVisualizations()
        {
            toolStripCardiology.Renderer = new NZCBaseUIToolStripRenderer();

            // A CheckBox cannot go straight into a ToolStrip, so it is wrapped in a
            // ToolStripControlHost; the left padding of 6 sets it off from the toolstrip's edge.
            CheckBox activityPlotBox = new CheckBox();
            activityPlotBox.Checked = true;
            activityPlotBox.Padding = new Padding(6, 0, 0, 0);
            activityPlotBox.Text = NZCTxtStrings.ActivityPlot;
            toolStripCardiology.Items.Add(new ToolStripControlHost(activityPlotBox));

            CheckBox powerSpectrumPlotBox = new CheckBox();
            // Both boxes start checked, so both plot types are on when the controller is first
            // created.
            powerSpectrumPlotBox.Checked = true;
            powerSpectrumPlotBox.Text = NZCTxtStrings.PowerSpectrumPlot;
            toolStripCardiology.Items.Add(new ToolStripControlHost(powerSpectrumPlotBox));

            // The controller gets the checkbox objects themselves, so it reads their live state;
            // they must be created before this call.
            m_gridControllerCardiology = new NZCAnaUIGridControllerVisualizationsCardiology(dgvCardiology, MainInterface, activityPlotBox, powerSpectrumPlotBox);
        }

        private void SetupFlowVisualizations()
        {
            toolStripFlow.Renderer = new NZCBaseUIToolStripRenderer();
            m_gridControllerFlow = new NZCAnaUIGridControllerVisualizationsFlow(dgvFlow, MainInterface);
        }

        private void SetupMorphologyVisualizations()
        {
            toolStripMorphology.Renderer = new NZCBaseUIToolStripRenderer();            
        }

        #endregion
    }
}
