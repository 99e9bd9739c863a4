/*
 * Opens an experiment through the form's own event mediator, titles the window with its name,
 * opens the active trial's video into one shared video source and shows the trial statistics
 * module. The three module buttons share one click handler that routes to ShowModule, which
 * closes, removes and disposes the current module before creating, docking and opening the next.
 * Each module gets the window itself as its main interface, which gives it the experiment, video
 * source, mediator and export settings. The constructor's mediator subscription reopens the video
 * when the active trial changes and drives the status label and cursor for in-progress events.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Melbelor.ZAF.Analysis.UI;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Experiment.Service;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.App
{
    /// <summary>
    /// The main window: it owns the open experiment, the event mediator and the video of the
    /// active trial, and hosts one analysis module at a time.
    /// </summary>
    public class NZCAppUIMainWindow : Form, NZIBaseUIMainInterface
    {
        #region Data Members

        /// <summary>
        /// Created with the form so that the subscription in the constructor and the experiment
        /// opened in OpenExperiment use the same instance.
        /// </summary>
        private readonly NZCBaseSEventMediator m_eventMediator = new NZCBaseSEventMediator();
        /// <summary>
        /// A single source kept for the form's lifetime; OpenVideo reopens it for each trial
        /// instead of replacing it.
        /// </summary>
        private readonly NZCBaseSVideoFileSource m_videoFileSource = new NZCBaseSVideoFileSource();
        /// <summary>
        /// Null until OpenExperiment succeeds; IsExperimentOpen tests it, and ExportFolder
        /// dereferences it, so that needs an open experiment.
        /// </summary>
        private NZCExpSExperiment m_experiment;
        private NZCBaseUIModuleBase m_currentModule;

        private ToolStrip moduleToolStrip;
        private ToolStripButton trialStatisticsButton;
        private ToolStripButton visualizationsButton;
        private ToolStripButton groupStatisticsAndChartsButton;
        private Panel modulePanel;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;

        #endregion // Data Members

        #region Construction

        public NZCAppUIMainWindow()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent because the handler writes to statusLabel and
            // statusStrip, which exist only from then on.
            m_eventMediator.Subscribe(OnApplicationEvent);
        }

        /// <summary>
        /// Opens an experiment file, opens the video of its active trial and shows the trial
        /// statistics. Throws when the file is missing or can't be read.
        /// </summary>
        public void OpenExperiment(string strFilePath)
        {
            // If Open throws, the rest of this method is skipped and the previous experiment,
            // title, video and module stay as they were.
            m_experiment = NZCExpSExperiment.Open(strFilePath, m_eventMediator);
            Text = m_experiment.Name + NZCTxtStrings.SpacedHyphen + NZCTxtStrings.ApplicationName;
            // A null active trial leaves the video source as it was.
            OpenVideo(m_experiment.ActiveTrial);
            // Replaces whichever module is shown, so every newly opened experiment starts on trial
            // statistics.
            ShowModule(trialStatisticsButton);
        }

        #endregion // Construction

        #region NZIBaseUIMainInterface

        public NZCExpSExperiment Experiment
        {
            get { return m_experiment; }
        }

        public bool IsExperimentOpen
        {
            get { return m_experiment != null; }
        }

        /// <summary>
        /// Exports go into the experiment's folder.
        /// </summary>
        public string ExportFolder
        {
            // For a FilePath of data\run\exp.zaf this gives data\run.
            get { return Path.GetDirectoryName(m_experiment.FilePath); }
        }

        public string TextExportFieldDelimiter
        {
            get { return "\t"; }
        }

        public NZCBaseSVideoFileSource VideoFileSource
        {
            get { return m_videoFileSource; }
        }

        public NZCBaseSEventMediator EventMediator
        {
            get { return m_eventMediator; }
        }

        #endregion // NZIBaseUIMainInterface

        #region Modules

        /// <summary>
        /// The module shown now.
        /// </summary>
        public NZCBaseUIModuleBase CurrentModule
        {
            get { return m_currentModule; }
        }

        /// <summary>
        /// Closes the module shown now and creates and opens the one of the given button.
        /// </summary>
        private void ShowModule(ToolStripButton button)
        {
            // OnModuleClose runs while the old module is still in the panel; it is removed and
            // only then disposed.
            if (m_currentModule != null)
            {
                m_currentModule.OnModuleClose();
                modulePanel.Controls.Remove(m_currentModule);
                m_currentModule.Dispose();
            }
            Cursor = Cursors.WaitCursor;
            // Any button other than the first two, including a null one, creates the group
            // statistics module.
            if (button == trialStatisticsButton)
            {
                m_currentModule = new NZCAnaUIModuleTrialStatistics(this);
            }
            else if (button == visualizationsButton)
            {
                m_currentModule = new NZCAnaUIModuleVisualizations(this);
            }
            else
            {
                m_currentModule = new NZCAnaUIModuleGroupStatisticsAndCharts(this);
            }
            // The foreach casts each item, so every item of the strip must be a ToolStripButton;
            // only the shown button ends up checked.
            foreach (ToolStripButton moduleButton in moduleToolStrip.Items)
            {
                moduleButton.Checked = moduleButton == button;
            }
            // Docked before it is added, so it fills the panel inside its 10-pixel padding.
            m_currentModule.Dock = DockStyle.Fill;
            modulePanel.Controls.Add(m_currentModule);
            // Opened only after it is part of the panel.
            m_currentModule.OnModuleOpen();
            Cursor = Cursors.Default;
        }

        private void moduleButton_Click(object sender, EventArgs e)
        {
            // All three buttons use this handler; the sender is the clicked button.
            ShowModule((ToolStripButton)sender);
        }

        #endregion // Modules

        #region Event Handling

        /// <summary>
        /// Opens the video of a newly active trial, and shows the in-progress message.
        /// </summary>
        private void OnApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint)
        {
            switch (e)
            {
                case ApplicationEvent.ActiveTrialChanged:
                    // The hint must be an NZCBaseSEventHint of a video trial, or the cast throws.
                    OpenVideo(((NZCBaseSEventHint<NZCBaseSVideoTrialBase>)hint).Value);
                    break;
                case ApplicationEvent.ShowInProgress:
                    // Item1 of the hint is the message; Item2 isn't used here.
                    statusLabel.Text = ((NZCBaseSEventHint<Tuple<string, bool>>)hint).Value.Item1;
                    Cursor = Cursors.WaitCursor;
                    // Repaints the strip at once, so the message shows even while the UI thread
                    // stays busy with the work that follows.
                    statusStrip.Refresh();
                    break;
                case ApplicationEvent.ShowInProgressDone:
                    statusLabel.Text = string.Empty;
                    Cursor = Cursors.Default;
                    break;
                // Other events are ignored by the window.
                default:
                    break;
            }
        }

        private void OpenVideo(NZCBaseSVideoTrialBase trial)
        {
            if (trial != null)
            {
                m_videoFileSource.Open(trial.VideoFilePath, trial.VideoWidth, trial.VideoHeight, trial.VideoFrameRate);
            }
        }

        #endregion // Event Handling

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.moduleToolStrip = new ToolStrip();
            this.trialStatisticsButton = new ToolStripButton();
            this.visualizationsButton = new ToolStripButton();
            this.groupStatisticsAndChartsButton = new ToolStripButton();
            this.modulePanel = new Panel();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.moduleToolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // moduleToolStrip
            // 
            this.moduleToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.moduleToolStrip.Items.AddRange(new ToolStripItem[] {
            this.trialStatisticsButton,
            this.visualizationsButton,
            this.groupStatisticsAndChartsButton});
            this.moduleToolStrip.Name = "moduleToolStrip";
            this.moduleToolStrip.Renderer = new NZCBaseUIToolStripRenderer();
            // 
            // trialStatisticsButton
            // 
            this.trialStatisticsButton.Name = "trialStatisticsButton";
            this.trialStatisticsButton.Text = NZCTxtStrings.ModuleTrialStatistics;
            this.trialStatisticsButton.Click += new EventHandler(this.moduleButton_Click);
            // 
            // visualizationsButton
            // 
            this.visualizationsButton.Name = "visualizationsButton";
            this.visualizationsButton.Text = NZCTxtStrings.ModuleVisualizations;
            this.visualizationsButton.Click += new EventHandler(this.moduleButton_Click);
            // 
            // groupStatisticsAndChartsButton
            // 
            this.groupStatisticsAndChartsButton.Name = "groupStatisticsAndChartsButton";
            this.groupStatisticsAndChartsButton.Text = NZCTxtStrings.ModuleGroupStatisticsAndCharts;
            this.groupStatisticsAndChartsButton.Click += new EventHandler(this.moduleButton_Click);
            // 
            // modulePanel
            // 
            this.modulePanel.Dock = DockStyle.Fill;
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Padding = new Padding(10);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.Add(this.statusLabel);
            this.statusStrip.Name = "statusStrip";
            // 
            // NZCAppUIMainWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1100, 750);
            this.Controls.Add(this.modulePanel);
            this.Controls.Add(this.moduleToolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "NZCAppUIMainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = NZCTxtStrings.ApplicationName;
            this.moduleToolStrip.ResumeLayout(false);
            this.moduleToolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Windows Form Designer generated code
    }
}
