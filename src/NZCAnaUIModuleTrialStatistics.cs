/*
 * Builds the trial statistics module view, with one read-only grid per measurement type, and
 * exports either the visible grid or the underlying raw measurement data to a file. The
 * constructor keeps a tab only when its measurement type is both selected in the experiment and
 * enabled in the active data selection profile, and binds a grid controller to that tab's grid.
 * Other tabs are removed, and their controller field stays null. Both toolbar buttons act on the
 * currently selected tab: one calls ExportDataGridView and the other calls ExportRawData. Each
 * export first asks for file settings through a dialog and does nothing if it is cancelled. The
 * tab change handler disables raw export while the Morphology tab is shown, which matches the raw
 * export click handler having no Morphology branch.
 */
using System.Collections.Generic;
using System.Text;
using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
using Melbelor.ZAF.Export.Service;
using Melbelor.ZAF.Export.UI;
using Melbelor.ZAF.Flow.Service.DataClasses;
using Melbelor.ZAF.Morphology.Service.DataClasses;
using Melbelor.ZAF.Text;
using Melbelor.ZAF.Base.UI;
using System;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    public partial class NZCAnaUIModuleTrialStatistics : NZCBaseUIModuleBase
    {
        #region Object Lifecycle

        /// <summary>Creates a new instance of NZCAnaUIModuleTrialStatistics</summary>
        public NZCAnaUIModuleTrialStatistics(NZIBaseUIMainInterface mainInterface)
            : base(mainInterface)
        {
            // This must run first, because it creates the tab pages, grids and toolbar used below,
            // and the removals below expect all four pages to already be in the tab control.
            this.InitializeComponent();

            // Replaces the designer placeholder title with the localized module name.
            moduleTitleLabel.Text = NZCTxtStrings.ModuleTrialStatistics;

            // Swaps the toolbar's default renderer for the application's own renderer.
            this.toolStrip1.Renderer = new NZCBaseUIToolStripRenderer();

            //Activity tab
            // Options Activity : based on selected measurement type.
            if(Experiment.IsMeasurementTypeSelected(MeasurementType.Activity) && 
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Activity))
            {
                activityTabPage.Text = NZCTxtStrings.ModuleActivity;
                // The controller receives this tab's grid and the main interface. The same
                // keep-and-bind or remove pattern repeats for the other three tabs below.
                m_gridControllerActivity = new NZCAnaUIGridControllerTrialStatisticsActivity(
                    this.activityDataGridView, 
                    mainInterface);
            }
            else
            {
                // Once the page is removed, SelectedTab can never equal it, so both export click
                // handlers skip this type, and m_gridControllerActivity stays null.
                this.trialStatisticsTabControl.TabPages.Remove(this.activityTabPage);
            }

            //Cardiology tab
            if(Experiment.IsMeasurementTypeSelected(MeasurementType.Cardiology) && 
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Cardiology))
            {
                cardiologyTabPage.Text = NZCTxtStrings.ModuleCardiology;
                m_gridControllerCardiology = new NZCAnaUIGridControllerTrialStatisticsCardiology(
                    this.cardiologyDataGridView, 
                    mainInterface);
            }
            else
            {
                this.trialStatisticsTabControl.TabPages.Remove(this.cardiologyTabPage);
            }

            //Flow tab
            if(Experiment.IsMeasurementTypeSelected(MeasurementType.Flow) && 
                 Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Flow))
            {
                flowTabPage.Text = NZCTxtStrings.ModuleFlow;
                m_gridControllerFlow = new NZCAnaUIGridControllerTrialStatisticsFlow(
                    this.flowDataGridView, 
                    mainInterface);
            }
            else
            {
                this.trialStatisticsTabControl.TabPages.Remove(this.flowTabPage);
            }

            //Morphology tab
            if(Experiment.IsMeasurementTypeSelected(MeasurementType.Morphology) && 
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected(MeasurementType.Morphology))
            {
                morphologyTabPage.Text = NZCTxtStrings.ModuleMorphology;
                m_gridControllerMorphology = new NZCAnaUIGridControllerTrialStatisticsMorphology(
                    this.morphologyDataGridView, 
                    mainInterface);
            }
            else
            {
                this.trialStatisticsTabControl.TabPages.Remove(this.morphologyTabPage);
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-managed components, and it is disposed on the
            // explicit Dispose path, not during finalization.
            if (disposing && (components != null))
            {
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Exports the given grid as it is displayed. For example, for an experiment named Exp1 on
        /// the Flow tab, the suggested file name is Exp1 + SpacedHyphen + TrialStatistics +
        /// SpacedHyphen + the Flow module text, concatenated in that order.
        /// </summary>
        private void ExportDataGridView(DataGridView dgv, string strModule)
        {
            StringBuilder sbTitle = new StringBuilder(NZCTxtStrings.Export);
            sbTitle.Append(NZCTxtStrings.Space);
            sbTitle.Append(NZCTxtStrings.TrialStatistics);

            StringBuilder sbFileName = new StringBuilder(this.Experiment.Name);
            sbFileName.Append(NZCTxtStrings.SpacedHyphen);
            sbFileName.Append(NZCTxtStrings.TrialStatistics);
            sbFileName.Append(NZCTxtStrings.SpacedHyphen);
            sbFileName.Append(strModule);

            // TXT is only the initial choice. The exporter below uses whatever format the user
            // picked in the dialog, together with the main interface's field delimiter.
            NZCEpoUIDlgExportSettings settings = new NZCEpoUIDlgExportSettings(sbTitle.ToString(), sbFileName.ToString(),
                ExportFormat.TXT, this.MainInterface.ExportFolder);
            if (settings.ShowDialog() == DialogResult.OK)
            {
                NZCEpoSDataGridViewExporter exporter = new NZCEpoSDataGridViewExporter(settings.ExportFormat, this.MainInterface.TextExportFieldDelimiter);
                // Any result other than NZResult.True is reported only through this message box;
                // nothing is returned to the caller.
                if (exporter.Export(dgv, settings.FilePath) != NZResult.True)
                {
                    MessageBox.Show(NZCTxtMessages.ErrorExportingStatistics, NZCTxtStrings.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Exports the raw measurement data of the data-selected subjects for one measurement type.
        /// The suggested file name ends with the enum name, such as Flow, rather than the localized
        /// module text that ExportDataGridView uses.
        /// </summary>
        private void ExportRawData(MeasurementType eMeasurementType)
        {
            StringBuilder sbTitle = new StringBuilder(NZCTxtStrings.Export);
            sbTitle.Append(NZCTxtStrings.Space);
            sbTitle.Append(NZCTxtStrings.RawData);

            StringBuilder sbFileName = new StringBuilder(this.Experiment.Name);
            sbFileName.Append(NZCTxtStrings.SpacedHyphen);
            sbFileName.Append(NZCTxtStrings.RawData);
            sbFileName.Append(NZCTxtStrings.SpacedHyphen);
            sbFileName.Append(eMeasurementType.ToString());

            NZCEpoUIDlgExportSettings settings = new NZCEpoUIDlgExportSettings(sbTitle.ToString(), sbFileName.ToString(),
                ExportFormat.TXT, this.MainInterface.ExportFolder);
            if (settings.ShowDialog() == DialogResult.OK)
            {
                // GetDataSelectedSubjects reports the subject count through this out argument, and
                // that count, not the list, decides whether anything is exported.
                int iSubjectCount = 0;
                List<NZCBaseSSubjectBase> lstSubjects = this.Experiment.GetDataSelectedSubjects(eMeasurementType, out iSubjectCount);
                // When the count is zero, the dialog has already closed normally, but nothing is
                // written and no message appears.
                if (iSubjectCount>0 )
                {
                    // The progress indicator opened here is closed by ShowInProgressDone after the
                    // exporter returns.
                    EventMediator.Send(ApplicationEvent.ShowInProgress, new NZCBaseSEventHint<Tuple<string, bool>>(
                        new Tuple<string, bool>(NZCTxtMessages.ExportingRawData, false)));

                    //Read measurement data.
                    Dictionary<NZCBaseSVideoTrialBase, List<NZCBaseSSubjectBase>> dicTrials =
                        new Dictionary<NZCBaseSVideoTrialBase, List<NZCBaseSSubjectBase>>();
                    // Groups subjects by their trial, so the exporter receives each trial once
                    // along with all its subjects. For example, subjects A and B of trial T1 and
                    // subject C of T2 give {T1: [A, B], T2: [C]}. The cast requires each subject's
                    // trial to derive from NZCBaseSVideoTrialBase.
                    foreach (NZCBaseSSubjectBase objSubject in lstSubjects)
                    {
                        NZCBaseSVideoTrialBase trial = (NZCBaseSVideoTrialBase) objSubject.Trial;
                        if (!dicTrials.ContainsKey(trial))
                        {
                            dicTrials[trial] = new List<NZCBaseSSubjectBase>();
                        }
                        dicTrials[trial].Add(objSubject);

                        //Don't read measurement data in parallel
                        //since the measurement data is read via a shared SampleProvider instance.
                        //we do read each loaded measurement again here if it is not loaded, because
                        //they might have been closed after calculating trial statistics.
                        switch (eMeasurementType)
                        {
                            case MeasurementType.Activity:
                                {
                                    NZCActSActivityTrial trialActivity = objSubject.Trial as NZCActSActivityTrial;
                                    // Loading is checked once per subject, so a trial shared by
                                    // several subjects is loaded for the first of them only, and
                                    // the flag check skips it for the rest.
                                    if (!trialActivity.IsMeasurementDataLoaded)
                                    {
                                        trialActivity.LoadMeasurementData(Experiment.GetTrialMeasurementDataFolder(eMeasurementType));
                                    }
                                }
                                break;
                            case MeasurementType.Cardiology:
                                {
                                    NZCCrdSCardiologyTrial trialCardiology = objSubject.Trial as NZCCrdSCardiologyTrial;
                                    if (!trialCardiology.IsMeasurementDataLoaded)
                                    {
                                        trialCardiology.LoadMeasurementData(Experiment.GetTrialMeasurementDataFolder(eMeasurementType));
                                    }
                                }
                                break;
                            case MeasurementType.Flow:
                                {
                                    NZCFlwSFlowTrial trialFlow = objSubject.Trial as NZCFlwSFlowTrial;
                                    if (!trialFlow.IsMeasurementDataLoaded)
                                    {
                                        trialFlow.LoadMeasurementData(Experiment.GetTrialMeasurementDataFolder(eMeasurementType));
                                    }
                                }
                                break;
                            case MeasurementType.Morphology:
                                {
                                    NZCMphSMorphologyTrial trialMorphology = objSubject.Trial as NZCMphSMorphologyTrial;
                                    //we read the Morphology measurement data of a trial again because the 
                                    //measurement data objects were disposed after calculating the trial statistics.
                                    if (trialMorphology.MeasurementDataFinal==null)
                                    {
                                        trialMorphology.LoadMeasurementData(Experiment.GetTrialMeasurementDataFolder(eMeasurementType), null);
                                    }
                                }
                                break;
                            default:
                                return;
                        }
                    }

                    NZCEpoSRawDataExporter exporter = new NZCEpoSRawDataExporter(settings.ExportFormat, this.MainInterface.TextExportFieldDelimiter);
                    // The exporter receives the experiment and the trial-to-subjects map built
                    // above, and by this point every trial in the map has had its data loaded.
                    NZResult eResult = exporter.Export(Experiment, dicTrials, settings.FilePath);

                    EventMediator.Send(ApplicationEvent.ShowInProgressDone);

                    if (eResult != NZResult.True)
                    {
                        MessageBox.Show(NZCTxtMessages.ErrorExportingRawData, NZCTxtStrings.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Compares the selected tab by reference. If no tab remains, SelectedTab is null and
        /// nothing is exported. Unlike raw export, Morphology is handled here.
        /// </summary>
        private void btnExportStatistics_Click(object sender, EventArgs e)
        {
            if (trialStatisticsTabControl.SelectedTab == activityTabPage)
            {
                ExportDataGridView(activityDataGridView, NZCTxtStrings.ModuleActivity);
            }
            else if (trialStatisticsTabControl.SelectedTab == cardiologyTabPage)
            {
                ExportDataGridView(cardiologyDataGridView, NZCTxtStrings.ModuleCardiology);
            }
            else if (trialStatisticsTabControl.SelectedTab == flowTabPage)
            {
                ExportDataGridView(flowDataGridView, NZCTxtStrings.ModuleFlow);
            }
            else if (trialStatisticsTabControl.SelectedTab == morphologyTabPage)
            {
                ExportDataGridView(morphologyDataGridView, NZCTxtStrings.ModuleMorphology);
            }
          
        }

     
        /// <summary>
        /// There is no Morphology branch, so a click on that tab does nothing, and the tab change
        /// handler also disables the button there.
        /// </summary>
        private void btnExportRawData_Click(object sender, EventArgs e)
        {
            if (trialStatisticsTabControl.SelectedTab == activityTabPage)
            {
                ExportRawData(MeasurementType.Activity);
            }
            else if (trialStatisticsTabControl.SelectedTab == cardiologyTabPage)
            {
                ExportRawData(MeasurementType.Cardiology);
            }
            else if (trialStatisticsTabControl.SelectedTab == flowTabPage)
            {
                ExportRawData(MeasurementType.Flow);
            }
        }

        private void trialStatisticsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only when the selection changes, and recomputes the button state from the newly
            // selected tab.
            btnExportRawData.Enabled = (trialStatisticsTabControl.SelectedTab != this.morphologyTabPage);
        }
        #endregion
    }
}
