/*
 * Builds the group statistics and charts view: five data grids, each driven by a grid controller,
 * and tabs of Nevron charts, each paired with a chart controller. The constructor keeps a grid tab
 * and a chart tab for a measurement type only when that type is selected in the experiment and in
 * the active data selection profile. It keeps a comparison tab only when more than one type is
 * selected. Chart controls and their controllers live in two index-aligned lists filled by
 * CreateChartControl, and the comparison charts are torn down and rebuilt from those lists
 * whenever a GroupStatisticsValueChanged event arrives. Closing the module unsubscribes every
 * controller from the event mediator. Toolbar buttons open settings dialogs or export the grid on
 * the selected tab, and one context menu shared by all charts saves a chart as PNG or copies it to
 * the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Export.Service;
using Melbelor.ZAF.Export.UI;
using Melbelor.ZAF.Text;
using Melbelor.ZAF.VariableList.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// User interface module for group statistics and charts
    /// </summary>
    public class NZCAnaUIModuleGroupStatisticsAndCharts : NZCBaseUIModuleBase
    {
        #region Member Variables

        //The grid controllers displaying the group statistics
        private NZCAnaUIGridControllerGroupStatisticsActivity m_gridControllerGroupStatisticsActivity;
        private NZCAnaUIGridControllerGroupStatisticsCardiology m_gridControllerGroupStatisticsCardiology;
        private NZCAnaUIGridControllerGroupStatisticsFlow m_gridControllerGroupStatisticsFlow;
        private NZCAnaUIGridControllerGroupStatisticsMorphology m_gridControllerGroupStatisticsMorphology;
        private NZCAnaUIGridControllerGroupStatisticsComparison m_gridControllerGroupStatisticsComparison;

        //Chart controls: containing the controls to display the charts
        private List<NChartControl> m_lstChartControls;

        //Chart controllers: controlling the charts together with the charts controls
        private List<NZCAnaUIChartController> m_lstChartControllers;

        //Context menu for charts
        private ContextMenuStrip m_contextMenu;
        
        #endregion


        #region Constructor
        #region visual studio generated code
        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer-created controls. The constructor removes the tab pages of unselected
        /// measurement types from their tab controls, but the fields keep referring to them, so
        /// code comparing against a page still compiles and simply never matches.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label moduleTitleLabel;
        private Nevron.UI.WinForm.Controls.NLineControl nLineControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip groupStatisticsToolStrip;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip chartToolStrip;
        private System.Windows.Forms.ToolStripButton editChartSetingsToolStripButton;
        private System.Windows.Forms.TabControl chartTabControl;
        private System.Windows.Forms.ToolStripButton exportChartToolStripButton;
        private System.Windows.Forms.ToolStripButton btnExportStatistics;
        private System.Windows.Forms.TabPage cardiologyChartsTabPage;
        private System.Windows.Forms.TabPage flowChartsTabPage;
        private System.Windows.Forms.TabPage morphologyChartsTabPage;
        private System.Windows.Forms.TableLayoutPanel cardiologyTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel flowTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel morphologyTableLayoutPanel;
        private System.Windows.Forms.TabPage activityChartsTabPage;
        private System.Windows.Forms.TableLayoutPanel activityTableLayoutPanel;
        private Panel panel3;
        private Button btnGroupSettings;
        private TabControl groupStatisticsTabControl;
        private TabPage activityGroupStatisticsTabPage;
        private DataGridView dgvGroupStatisticsActivity;
        private TabPage cardiologyGroupStatisticsTabPage;
        private DataGridView dgvGroupStatisticsCardiology;
        private TabPage flowGroupStatisticsTabPage;
        private DataGridView dgvGroupStatisticsFlow;
        private TabPage morphologyGroupStatisticsTabPage;
        private DataGridView dgvGroupStatisticsMorphology;
        private Button btnComparisonSettings;
        private TabPage comparisionGroupStatisticsTabPage;
        private TabPage comparisonChartTabPage;
        private DataGridView dgvGroupStatisticsComparison;
        private TableLayoutPanel comparisonTableLayoutPanel;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public NZCAnaUIModuleGroupStatisticsAndCharts( NZIBaseUIMainInterface mainInterface )
            : base( mainInterface )
        {
            // InitializeComponent must run first because every later step touches designer fields.
            // GenerateContextMenu must run before any CreateChartControl call, which assigns
            // m_contextMenu to each chart; reversing them would leave the charts with a null
            // context menu.
            InitializeComponent();
            GenerateContextMenu();


            // Make sure the group statistics are dirty
            Experiment.SetGroupStatisticsDirty();
            // Access group statistics object so it gets initialized
            Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics> groupStatistics = Experiment.GroupStatistics;

            //Use our own render, so the theming has not influence on the look of the toolstrip
            groupStatisticsToolStrip.Renderer = new NZCBaseUIToolStripRenderer();
            // Both tool strips get their own renderer instance.
            chartToolStrip.Renderer = new NZCBaseUIToolStripRenderer();

            //Set the module title
            moduleTitleLabel.Text = NZCTxtStrings.ModuleGroupStatisticsAndCharts;

            // All five grid controllers are created even for tabs that are removed below.
            // OnModuleClose unsubscribes each of them unconditionally, which depends on none of
            // these fields being null.
            m_gridControllerGroupStatisticsActivity = new NZCAnaUIGridControllerGroupStatisticsActivity( dgvGroupStatisticsActivity, MainInterface );
            m_gridControllerGroupStatisticsCardiology = new NZCAnaUIGridControllerGroupStatisticsCardiology( dgvGroupStatisticsCardiology, MainInterface );
            m_gridControllerGroupStatisticsFlow = new NZCAnaUIGridControllerGroupStatisticsFlow( dgvGroupStatisticsFlow, MainInterface );
            m_gridControllerGroupStatisticsMorphology = new NZCAnaUIGridControllerGroupStatisticsMorphology( dgvGroupStatisticsMorphology, MainInterface );
            m_gridControllerGroupStatisticsComparison = new NZCAnaUIGridControllerGroupStatisticsComparison( dgvGroupStatisticsComparison, MainInterface );

            // Both lists must exist before the first CreateChartControl call, which appends to
            // them; they are filled in lockstep so index i of one matches index i of the other.
            m_lstChartControls = new List<NChartControl>();
            m_lstChartControllers = new List<NZCAnaUIChartController>();

            //Activity group statistics grid and charts
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Activity ) &&
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected( MeasurementType.Activity ) )
            {
                // The localized titles replace the placeholder texts set by the designer.
                activityGroupStatisticsTabPage.Text = NZCTxtStrings.ModuleActivity;
                activityChartsTabPage.Text = NZCTxtStrings.ModuleActivity;

                // The chart table starts with one row and one column. With AddColumns, every chart
                // after the first adds a column, so the charts line up side by side in a single
                // row. AutoScroll scrolls them horizontally: seven 500-pixel activity charts need
                // about 3500 pixels against a panel of about 734.
                activityTableLayoutPanel.AutoScroll = true;
                activityTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;

                //create activity chart controls
                CreateChartControl( 0,
                                    NZCTxtStrings.BurstActivityPercentage,
                                    activityTableLayoutPanel );
                // Activity charts use fixed parameter IDs 0 to 6, in the same order as in
                // CreateComparisionChartControls.
                CreateChartControl( 1,
                                    NZCTxtStrings.InactivityPercentage,
                                    activityTableLayoutPanel );
                CreateChartControl( 2,
                                    NZCTxtStrings.TotalBurstDurationInSeconds,
                                    activityTableLayoutPanel );
                CreateChartControl( 3,
                                    NZCTxtStrings.MeanBurstDurationInSeconds,
                                    activityTableLayoutPanel );
                CreateChartControl( 4,
                                    NZCTxtStrings.InactivityDurationInSeconds,
                                    activityTableLayoutPanel );
                CreateChartControl( 5,
                                    NZCTxtStrings.BurstCount,
                                    activityTableLayoutPanel );
                CreateChartControl( 6,
                                    NZCTxtStrings.BurstCountPerMinute,
                                    activityTableLayoutPanel );
            }
            else
            {
                // Removing the pages from both tab controls hides the type entirely; its grid
                // controller still exists and no chart controls are created for it.
                groupStatisticsTabControl.TabPages.Remove( activityGroupStatisticsTabPage );
                chartTabControl.TabPages.Remove( activityChartsTabPage );
            }

            //Cardiology
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Cardiology ) &&
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected( MeasurementType.Cardiology ) )
            {
                cardiologyGroupStatisticsTabPage.Text = NZCTxtStrings.ModuleCardiology;
                cardiologyChartsTabPage.Text = NZCTxtStrings.ModuleCardiology;

                cardiologyTableLayoutPanel.AutoScroll = true;
                cardiologyTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;

                //create cardiology chart controls
                CreateChartControl( 7,
                    NZCTxtStrings.BPS,
                    cardiologyTableLayoutPanel );
                // Cardiology charts use parameter IDs 7 and 8.
                CreateChartControl( 8,
                    NZCTxtStrings.BPM,
                    cardiologyTableLayoutPanel );
            }
            else
            {
                groupStatisticsTabControl.TabPages.Remove( cardiologyGroupStatisticsTabPage );
                chartTabControl.TabPages.Remove( cardiologyChartsTabPage );
            }

            //Flow
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Flow ) &&
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected( MeasurementType.Flow ) )
            {
                flowGroupStatisticsTabPage.Text = NZCTxtStrings.ModuleFlow;
                flowChartsTabPage.Text = NZCTxtStrings.ModuleFlow;

                flowTableLayoutPanel.AutoScroll = true;
                flowTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;

                //create flow chart controls
                CreateChartControl( 9,
                    NZCTxtStrings.FlowActivityPercentage,
                    flowTableLayoutPanel );
            }
            else
            {
                // Flow, with its single chart of parameter ID 9, is handled like the other types:
                // both pages are removed when the type or its profile selection is off.
                groupStatisticsTabControl.TabPages.Remove( flowGroupStatisticsTabPage );
                chartTabControl.TabPages.Remove( flowChartsTabPage );
            }

            //Morphology
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Morphology ) &&
                Experiment.ActiveDataSelectionProfile.GetMeasurementIsSelected( MeasurementType.Morphology ) )
            {
                morphologyGroupStatisticsTabPage.Text = NZCTxtStrings.ModuleMorphology;
                morphologyChartsTabPage.Text = NZCTxtStrings.ModuleMorphology;

                morphologyTableLayoutPanel.AutoScroll = true;
                morphologyTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;

                //create morphology chart controls
                NZCVlstClVariableList variableList = Experiment.GetVariablesSelectedForMeasurementType( VariableType.DepVariable, MeasurementType.Morphology );
                // Morphology charts are driven by the selected dependent variables rather than
                // fixed IDs; each chart uses the variable's own ID as its parameter ID.
                foreach( NZCVlstSVariable variable in variableList )
                {
                    // Only variables with numeric values get a chart; variables of other value types
                    // still show in the grid but have no chart.
                    if( variable.ValueType == VariableValueType.Value )
                    {
                        // The axis title is the variable name, with a unit suffix only for Area
                        // and Length tags. An Area variable named N gets N plus " (" plus the
                        // square micrometre abbreviation plus ")"; any other tag leaves the name
                        // alone. The casts unbox Tag, so it must hold a boxed
                        // MorphologyVariableType or they throw.
                        string yAxisUnit = variable.Name;
                        if( (MorphologyVariableType)variable.Tag == MorphologyVariableType.Area )
                        {
                            yAxisUnit += " (" + NZCTxtStrings.MicrometerSquareAbbreviation + ")";
                        }
                        else if( (MorphologyVariableType)variable.Tag == MorphologyVariableType.Length )
                        {
                            yAxisUnit += " (" + NZCTxtStrings.MicrometerAbbreviation + ")";
                        }
                        // Adding these charts to morphologyTableLayoutPanel grows it by columns,
                        // just like the fixed-ID panels.
                        CreateChartControl( variable.ID,
                                            yAxisUnit,
                                            morphologyTableLayoutPanel );
                    }
                }
            }
            else
            {
                // With morphology unselected, no variable list is queried and no morphology charts
                // exist.
                groupStatisticsTabControl.TabPages.Remove( morphologyGroupStatisticsTabPage );
                chartTabControl.TabPages.Remove( morphologyChartsTabPage );
            }

            //Comparison
            if( Experiment.GetNumberOfSelectedMeasurementTypes() > 1 )
            {
                // This branch runs when GetNumberOfSelectedMeasurementTypes returns more than one,
                // for example 2 for Activity plus Flow. That count does not involve the active
                // data selection profile that the per-type branches also check.
                comparisionGroupStatisticsTabPage.Text = NZCTxtStrings.Comparison;
                comparisonChartTabPage.Text = NZCTxtStrings.Comparison;

                // Same horizontal, scrolling single-row layout as the per-type chart tables.
                comparisonTableLayoutPanel.AutoScroll = true;
                comparisonTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;

                //create comparison chart controls
                CreateComparisionChartControls();
            }
            else
            {
                // With one or no selected type, both comparison pages are removed, though the
                // comparison grid controller is still created above.
                groupStatisticsTabControl.TabPages.Remove( comparisionGroupStatisticsTabPage );
                chartTabControl.TabPages.Remove( comparisonChartTabPage );
            }
        }
        #endregion


        #region Module Life Cycle
        /// <summary>
        /// Called when the module will become visible.
        /// </summary>
        public override void OnModuleOpen()
        {
            // Nothing is set up on open; all controllers and charts are built once in the
            // constructor.
            base.OnModuleOpen();

        }

    
        /// <summary>
        /// Called when the module will become invisible.
        /// </summary>
        public override void OnModuleClose()
        {
            // Every grid controller and every chart controller in the list is unsubscribed here;
            // the controllers of comparison charts that a rebuild replaced were unsubscribed then.
            m_gridControllerGroupStatisticsActivity.UnsubscribeFromEventMediator();
            // These calls assume the constructor completed, since each grid controller field is
            // dereferenced without a null check.
            m_gridControllerGroupStatisticsCardiology.UnsubscribeFromEventMediator();
            m_gridControllerGroupStatisticsFlow.UnsubscribeFromEventMediator();
            m_gridControllerGroupStatisticsMorphology.UnsubscribeFromEventMediator();
            m_gridControllerGroupStatisticsComparison.UnsubscribeFromEventMediator();

            // The list holds the controllers of all charts this module instance shows.
            foreach( NZCAnaUIChartController controller in m_lstChartControllers )
            {
                // Closing does not dispose the controllers or clear the list; it only detaches
                // them from the event mediator.
                controller.UnsubscribeFromEventMediator();
            }

            // The base call comes after the unsubscriptions.
            base.OnModuleClose();
        }
        #endregion


        #region Event Handling
        /// <summary>
        /// Receives application events; only GroupStatisticsValueChanged is acted on and all others
        /// are ignored.
        /// </summary>
        protected override void OnApplicationEvent( ApplicationEvent e, NZCBaseSEventHintBase hint )
        {
            switch( e )
            {
                case ApplicationEvent.GroupStatisticsValueChanged:
                    // Rebuilds the comparison charts from the current comparison flags. The call
                    // does not check whether the comparison tab was kept, so with a single
                    // selected type the charts go into a panel whose tab page was removed.
                    CreateComparisionChartControls();
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region Private and Protected
        /// <summary>
        /// Creates and initializes a chart control
        /// </summary>
        private void CreateChartControl(long lParameterID, string strYAxisTitle, TableLayoutPanel tableLayoutPanel )
        {
            // Builds one chart control and pairs it with an NZCAnaUIChartController that receives
            // the parameter ID and the y-axis title. The control is appended to m_lstChartControls
            // and the controller to m_lstChartControllers at the same moment, keeping the two
            // lists aligned.
            NChartControl chartControl = new NChartControl();
            // Panels is emptied so the panel set is built only from what this method adds: the
            // header, the legend and the chart.
            chartControl.Panels.Clear();

            // Add the header
            NLabel chartHeader = chartControl.Labels.AddHeader(string.Empty);
            // The header starts with empty text, docked at the top with 10-unit top and bottom
            // margins; any text it shows is set elsewhere.
            chartHeader.Dock = DockStyle.Top;
            chartHeader.Margins = new NMarginsL(0, 10, 0, 10);

            // Create a legend for Nevron chart control
            NLegend chartLegend = new NLegend();
            chartLegend.ContentAlignment = ContentAlignment.TopRight;
            chartLegend.Mode = LegendMode.Automatic;
            chartLegend.Data.ExpandMode = LegendExpandMode.RowsFixed;
            chartLegend.Margins = new NMarginsL(5, 10, 5, 10);
            chartLegend.Dock = DockStyle.Right;
            chartLegend.BoundsMode = BoundsMode.Fit;
            // Inserting at index 1 needs an element already at index 0 in Panels.
            chartControl.Panels.Insert(1, chartLegend);

            // Fixed chart size: in the column-growing tables each chart takes one 500 by 350 cell,
            // and the panel scrolls when they overflow.
            chartControl.Width = 500;
            chartControl.Height = 350;

            // Create a chart
            NCartesianChart chart = new NCartesianChart();
            chart.BoundsMode = BoundsMode.Stretch;
            chart.Dock = DockStyle.Fill;
            chart.ContentAlignment = ContentAlignment.MiddleCenter;
            // The chart fills 100 percent of its parent area in both directions, with a 5-unit
            // margin on every side.
            chart.Size = new NSizeL(new NLength(100, NRelativeUnit.ParentPercentage),
                                    new NLength(100, NRelativeUnit.ParentPercentage));
            chart.Margins = new NMarginsL(5, 5, 5, 5);

            // Assign the legend to the chart
            chart.DisplayOnLegend = chartLegend;

            // Add the chart to the chart control
            chartControl.Panels.Add(chart);

            // The control and controller are added at matching positions.
            // CreateComparisionChartControls finds a controller by the index of its control, so
            // these two Adds must stay paired.
            m_lstChartControls.Add( chartControl );

            NZCAnaUIChartController chartController = new NZCAnaUIChartController( chartControl,
                                                                                    MainInterface,
                                                                                    lParameterID,
                                                                                    strYAxisTitle );
            m_lstChartControllers.Add( chartController );

            // With one row and the AddColumns grow style, the first chart fills the initial cell
            // and each later one opens a new column.
            tableLayoutPanel.Controls.Add( chartControl );
            // Every chart shares the same menu instance; its handlers tell the charts apart
            // through SourceControl.
            chartControl.ContextMenuStrip = m_contextMenu;
        }


        /// <summary>
        /// Creates the chart controls for Comparison charts.
        /// </summary>
        private void CreateComparisionChartControls()
        {
            // Clearing first keeps a rebuild from stacking duplicate charts, and resetting
            // ColumnCount to 1 undoes the columns added by the AddColumns grow style on the
            // previous build. The charts of the previous build are disposed, and their
            // controllers unsubscribed and dropped.
            foreach( NChartControl oldChartControl in m_lstChartControls.FindAll( c => c.Parent == comparisonTableLayoutPanel ) )
            {
                // FindAll returns a separate list, so removing entries from the originals during
                // this loop is allowed. The index is looked up afresh each time because RemoveAt
                // shifts later entries: with comparison charts at 9 and 10, removing 9 moves the
                // next one to 9. Unsubscribing comes before removal so the dropped controller
                // stops receiving events.
                int iIndex = m_lstChartControls.IndexOf( oldChartControl );
                m_lstChartControllers[iIndex].UnsubscribeFromEventMediator();
                m_lstChartControllers.RemoveAt( iIndex );
                m_lstChartControls.RemoveAt( iIndex );
                oldChartControl.Dispose();
            }
            comparisonTableLayoutPanel.Controls.Clear();
            // Without this reset the column count left by the previous build would remain, and the
            // new charts would not start again from a single column.
            comparisonTableLayoutPanel.ColumnCount = 1;

            //create activity chart controls
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Activity ) )
            {
                // Comparison charts reuse the per-type parameter IDs and titles, but each is
                // created only when GetShowParameterInComparison is true for its ID. Here only
                // IsMeasurementTypeSelected gates each type; the data selection profile is not
                // checked.
                if( Experiment.GetShowParameterInComparison( 0 ) )
                {
                    CreateChartControl( 0,
                                        NZCTxtStrings.BurstActivityPercentage,
                                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 1 ) )
                {
                    CreateChartControl( 1,
                                        NZCTxtStrings.InactivityPercentage,
                                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 2 ) )
                {
                    CreateChartControl( 2,
                                        NZCTxtStrings.TotalBurstDurationInSeconds,
                                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 3 ) )
                {
                    CreateChartControl( 3,
                                        NZCTxtStrings.MeanBurstDurationInSeconds,
                                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 4 ) )
                {
                    CreateChartControl( 4,
                                        NZCTxtStrings.InactivityDurationInSeconds,
                                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 5 ) )
                {
                    CreateChartControl( 5,
                                        NZCTxtStrings.BurstCount,
                                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 6 ) )
                {
                    CreateChartControl( 6,
                                         NZCTxtStrings.BurstCountPerMinute,
                                        comparisonTableLayoutPanel );
                }
            }

            //Cardiology
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Cardiology ) )
            {
                // The cardiology IDs 7 and 8 are checked individually, so either chart can appear
                // without the other.
                if( Experiment.GetShowParameterInComparison( 7 ) )
                {
                    CreateChartControl( 7,
                        NZCTxtStrings.BPS,
                        comparisonTableLayoutPanel );
                }
                if( Experiment.GetShowParameterInComparison( 8 ) )
                {
                    CreateChartControl( 8,
                        NZCTxtStrings.BPM,
                        comparisonTableLayoutPanel );
                }
            }

            //Flow
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Flow ) &&
                Experiment.GetShowParameterInComparison( 9 ) )
            {
                    // Flow has one parameter, so its type check and flag check are combined into
                    // one condition.
                    CreateChartControl( 9,
                                        NZCTxtStrings.FlowActivityPercentage,
                                        comparisonTableLayoutPanel );
            }

            //Morphology
            if( Experiment.IsMeasurementTypeSelected( MeasurementType.Morphology ) )
            {
                //create morphology chart controls
                NZCVlstClVariableList variableList = Experiment.GetVariablesSelectedForMeasurementType( VariableType.DepVariable, MeasurementType.Morphology );
                // The morphology variables are read again on each rebuild, so a changed selection
                // is picked up on the next GroupStatisticsValueChanged event.
                foreach( NZCVlstSVariable variable in variableList )
                {
                    // The comparison flag is checked before the value type, and only numeric
                    // variables qualify, as in the morphology tab.
                    if( Experiment.GetShowParameterInComparison( variable.ID ) &&
                        variable.ValueType == VariableValueType.Value )
                    {
                        // Same axis-title rule as in the constructor: Area and Length tags get a
                        // micrometre unit suffix, and other tags leave the bare name.
                        string yAxisUnit = variable.Name;
                        if( (MorphologyVariableType)variable.Tag == MorphologyVariableType.Area )
                        {
                            yAxisUnit += " (" + NZCTxtStrings.MicrometerSquareAbbreviation + ")";
                        }
                        else if( (MorphologyVariableType)variable.Tag == MorphologyVariableType.Length )
                        {
                            yAxisUnit += " (" + NZCTxtStrings.MicrometerAbbreviation + ")";
                        }
                        CreateChartControl( variable.ID,
                                            yAxisUnit,
                                            comparisonTableLayoutPanel );
                    }
                }
            }
        }


        /// <summary>
        /// Exports a data grid view to a file
        /// </summary>
        /// <param name="dgv">Data grid view to export</param>
        private void ExportDataGridView( DataGridView dgv, string strModule )
        {
            // Construct file dialog title
            StringBuilder fileTitleBuilder = new StringBuilder( NZCTxtStrings.Export );
            // The dialog title is Export, a space, then TrialStatistics. The suggested file name
            // is the experiment name, a spaced hyphen, GroupStatistics, another spaced hyphen, and
            // the module text passed in, for example the activity module name.
            fileTitleBuilder.Append( NZCTxtStrings.Space );
            fileTitleBuilder.Append( NZCTxtStrings.TrialStatistics );
            // Construct file name
            StringBuilder fileNameBuilder = new StringBuilder( Experiment.Name );
            fileNameBuilder.Append( NZCTxtStrings.SpacedHyphen );
            fileNameBuilder.Append( NZCTxtStrings.GroupStatistics );
            fileNameBuilder.Append( NZCTxtStrings.SpacedHyphen );
            fileNameBuilder.Append( strModule );

            // Show the file dialog
            NZCEpoUIDlgExportSettings exportSettings = new NZCEpoUIDlgExportSettings( fileTitleBuilder.ToString(),
                                                                    fileNameBuilder.ToString(),
                                                                    ExportFormat.TXT,
                                                                    MainInterface.ExportFolder );

            // The dialog starts with TXT as the format and MainInterface.ExportFolder as the
            // folder. Cancelling exports nothing and shows no message.
            if( exportSettings.ShowDialog() == DialogResult.OK )
            {
                // The exporter uses the format chosen in the dialog and the text field delimiter
                // configured on the main interface.
                NZCEpoSDataGridViewExporter export = new NZCEpoSDataGridViewExporter( exportSettings.ExportFormat, MainInterface.TextExportFieldDelimiter );
                // Any result other than NZResult.True counts as a failure and shows one error box;
                // no retry is offered.
                if( export.Export( dgv, exportSettings.FilePath ) != NZResult.True )
                {
                    MessageBox.Show( NZCTxtMessages.ErrorExportingStatistics, NZCTxtStrings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }


        /// <summary>
        /// Generate the context menu for the chart
        /// </summary>
        void GenerateContextMenu()
        {
            //context menu
            m_contextMenu = new ContextMenuStrip();

            // Both items belong to the single shared menu that CreateChartControl attaches to
            // every chart.
            ToolStripMenuItem menuItem = new ToolStripMenuItem( NZCTxtMessages.ContextMenuSaveToFile );
            menuItem.Image = global::Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuSaveToFile;
            menuItem.Click += new EventHandler( ContextMenu_SaveToFile );
            m_contextMenu.Items.Add( menuItem );

            menuItem = new ToolStripMenuItem( NZCTxtMessages.ContextMenuCopyToClipboard );
            menuItem.Image = global::Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuCopyToClipboard;
            menuItem.Click += new EventHandler( ContextMenu_CopyToClipboard );
            m_contextMenu.Items.Add( menuItem );
        }
        #endregion


        #region Control Event Handling

        /// <summary>
        /// Opens the group settings dialog preloaded with the experiment's two current grouping
        /// variable IDs and all its independent variables.
        /// </summary>
        private void btnGroupSettings_Click(object sender, EventArgs e)
        {
            NZCAnaUIDlgGroupSettings dlgGroupSettings = new NZCAnaUIDlgGroupSettings(
                Experiment.GroupIndependentVariableID1,
                Experiment.GroupIndependentVariableID2,
                Experiment.GetVariablesOfType( VariableType.Independent ) );

            if( dlgGroupSettings.ShowDialog() == DialogResult.OK )
            {
                // SetGroupIndependentVariables is called only when OK is pressed and at least one
                // of the two IDs differs; pressing OK with unchanged IDs leaves the experiment
                // untouched.
                if( Experiment.GroupIndependentVariableID1 != dlgGroupSettings.GroupIndependentVariableID1 ||
                    Experiment.GroupIndependentVariableID2 != dlgGroupSettings.GroupIndependentVariableID2 )
                {
                    Experiment.SetGroupIndependentVariables( dlgGroupSettings.GroupIndependentVariableID1,
                                                               dlgGroupSettings.GroupIndependentVariableID2 );
                }
            }
        }


        private void btnComparisonSettings_Click(object sender, EventArgs e)
        {
            // The dialog result is not read here; changes made in it reach this view only if they
            // raise GroupStatisticsValueChanged, which rebuilds the comparison charts.
            NZCAnaUIDlgComparisonSettings dlgComparisonSettings = new NZCAnaUIDlgComparisonSettings( MainInterface );
            dlgComparisonSettings.ShowDialog();
        }


        private void btnExportStatistics_Click(object sender, EventArgs e)
        {
            // Tabs are matched by reference to the designer pages. Removed pages can never be the
            // selected tab, and if none matches nothing is exported.
            if( groupStatisticsTabControl.SelectedTab == activityGroupStatisticsTabPage )
            {
                ExportDataGridView( dgvGroupStatisticsActivity, NZCTxtStrings.ModuleActivity );
                return;
            }
            if( groupStatisticsTabControl.SelectedTab == cardiologyGroupStatisticsTabPage )
            {
                ExportDataGridView( dgvGroupStatisticsCardiology, NZCTxtStrings.ModuleCardiology );
                return;
            }
            if( groupStatisticsTabControl.SelectedTab == flowGroupStatisticsTabPage )
            {
                ExportDataGridView( dgvGroupStatisticsFlow, NZCTxtStrings.ModuleFlow );
                return;
            }
            if( groupStatisticsTabControl.SelectedTab == morphologyGroupStatisticsTabPage )
            {
                ExportDataGridView( dgvGroupStatisticsMorphology, NZCTxtStrings.ModuleMorphology );
                return;
            }
            if( groupStatisticsTabControl.SelectedTab == comparisionGroupStatisticsTabPage )
            {
                ExportDataGridView( dgvGroupStatisticsComparison, NZCTxtStrings.Comparison );
                return;
            }
        }


        /// <summary>
        /// Opens the chart settings dialog modally and ignores its result; the designer sets this
        /// button's Visible to false.
        /// </summary>
        private void editChartSettingsToolStripButton_Click(object sender, EventArgs e)
        {
            NZCAnaUIDlgChartSettings dlgChartSettings = new NZCAnaUIDlgChartSettings();
            dlgChartSettings.ShowDialog();
        }


        private void exportChartToolStripButton_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Save to file click in context menu
        /// </summary>
        private void ContextMenu_SaveToFile( object sender, EventArgs e )
        {
            // SourceControl is the chart the shared menu was opened on. The cast holds because
            // this file assigns the menu only to NChartControl instances.
            NChartControl chartControl = (NChartControl)m_contextMenu.SourceControl;

            // Save the chart control image to file
            SaveFileDialog dlg = new SaveFileDialog();
            string fileName = string.Empty;
            // CreateChartControl adds only the header label, at index 0. The label at index 1 is
            // used only when more than one label exists; if there is none or its text is empty,
            // the name falls back to NZCTxtStrings.Chart, giving that text plus ".png".
            if( chartControl.Labels.Count > 1 )
            {
                fileName = chartControl.Labels[1].Text;
            }
            if( string.IsNullOrEmpty( fileName ) )
            {
                fileName = NZCTxtStrings.Chart;
            }

            dlg.FileName = string.Format( "{0}.png", fileName );
            dlg.Filter = NZCTxtStrings.FilterPNGImageFiles;
            dlg.CheckPathExists = true;

            if( dlg.ShowDialog() == DialogResult.OK )
            {
                // The image is written only when the dialog returns OK. The dialog is disposed in
                // both cases, though not if SaveToFile throws.
                chartControl.ImageExporter.SaveToFile( dlg.FileName, new NPngImageFormat() );
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Copy to clipboard click in context menu
        /// </summary>
        private void ContextMenu_CopyToClipboard( object sender, EventArgs e )
        {
            // The clipboard copy uses a bitmap format, while saving to file uses PNG.
            NChartControl chartControl = (NChartControl)m_contextMenu.SourceControl;

            // Copy to clipboard
            chartControl.ImageExporter.CopyToClipboard(new NBitmapImageFormat());
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; everything else is left to the base
            // Dispose.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.moduleTitleLabel = new System.Windows.Forms.Label();
            this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupStatisticsTabControl = new System.Windows.Forms.TabControl();
            this.activityGroupStatisticsTabPage = new System.Windows.Forms.TabPage();
            this.dgvGroupStatisticsActivity = new System.Windows.Forms.DataGridView();
            this.cardiologyGroupStatisticsTabPage = new System.Windows.Forms.TabPage();
            this.dgvGroupStatisticsCardiology = new System.Windows.Forms.DataGridView();
            this.flowGroupStatisticsTabPage = new System.Windows.Forms.TabPage();
            this.dgvGroupStatisticsFlow = new System.Windows.Forms.DataGridView();
            this.morphologyGroupStatisticsTabPage = new System.Windows.Forms.TabPage();
            this.dgvGroupStatisticsMorphology = new System.Windows.Forms.DataGridView();
            this.comparisionGroupStatisticsTabPage = new System.Windows.Forms.TabPage();
            this.dgvGroupStatisticsComparison = new System.Windows.Forms.DataGridView();
            this.groupStatisticsToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnExportStatistics = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chartTabControl = new System.Windows.Forms.TabControl();
            this.activityChartsTabPage = new System.Windows.Forms.TabPage();
            this.activityTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cardiologyChartsTabPage = new System.Windows.Forms.TabPage();
            this.cardiologyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flowChartsTabPage = new System.Windows.Forms.TabPage();
            this.flowTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.morphologyChartsTabPage = new System.Windows.Forms.TabPage();
            this.morphologyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.comparisonChartTabPage = new System.Windows.Forms.TabPage();
            this.comparisonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.chartToolStrip = new System.Windows.Forms.ToolStrip();
            this.editChartSetingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exportChartToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnComparisonSettings = new System.Windows.Forms.Button();
            this.btnGroupSettings = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupStatisticsTabControl.SuspendLayout();
            this.activityGroupStatisticsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsActivity)).BeginInit();
            this.cardiologyGroupStatisticsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsCardiology)).BeginInit();
            this.flowGroupStatisticsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsFlow)).BeginInit();
            this.morphologyGroupStatisticsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsMorphology)).BeginInit();
            this.comparisionGroupStatisticsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsComparison)).BeginInit();
            this.groupStatisticsToolStrip.SuspendLayout();
            this.panel2.SuspendLayout();
            this.chartTabControl.SuspendLayout();
            this.activityChartsTabPage.SuspendLayout();
            this.cardiologyChartsTabPage.SuspendLayout();
            this.flowChartsTabPage.SuspendLayout();
            this.morphologyChartsTabPage.SuspendLayout();
            this.comparisonChartTabPage.SuspendLayout();
            this.chartToolStrip.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.moduleTitleLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nLineControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.06776F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.93224F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(762, 477);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // moduleTitleLabel
            // 
            this.moduleTitleLabel.AutoSize = true;
            this.moduleTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleTitleLabel.Location = new System.Drawing.Point(3, 0);
            this.moduleTitleLabel.Name = "moduleTitleLabel";
            this.moduleTitleLabel.Size = new System.Drawing.Size(236, 24);
            this.moduleTitleLabel.TabIndex = 0;
            this.moduleTitleLabel.Text = "-group statistics and charts-";
            this.moduleTitleLabel.UseMnemonic = false;
            // 
            // nLineControl1
            // 
            this.nLineControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nLineControl1.Location = new System.Drawing.Point(3, 27);
            this.nLineControl1.Name = "nLineControl1";
            this.nLineControl1.Size = new System.Drawing.Size(756, 2);
            this.nLineControl1.Text = "nLineControl1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupStatisticsTabControl);
            this.panel1.Controls.Add(this.groupStatisticsToolStrip);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 78);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(756, 168);
            this.panel1.TabIndex = 2;
            // 
            // groupStatisticsTabControl
            // 
            this.groupStatisticsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupStatisticsTabControl.Controls.Add(this.activityGroupStatisticsTabPage);
            this.groupStatisticsTabControl.Controls.Add(this.cardiologyGroupStatisticsTabPage);
            this.groupStatisticsTabControl.Controls.Add(this.flowGroupStatisticsTabPage);
            this.groupStatisticsTabControl.Controls.Add(this.morphologyGroupStatisticsTabPage);
            this.groupStatisticsTabControl.Controls.Add(this.comparisionGroupStatisticsTabPage);
            this.groupStatisticsTabControl.Location = new System.Drawing.Point(3, 28);
            this.groupStatisticsTabControl.Name = "groupStatisticsTabControl";
            this.groupStatisticsTabControl.SelectedIndex = 0;
            this.groupStatisticsTabControl.Size = new System.Drawing.Size(748, 135);
            this.groupStatisticsTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.groupStatisticsTabControl.TabIndex = 1;
            // 
            // activityGroupStatisticsTabPage
            // 
            this.activityGroupStatisticsTabPage.Controls.Add(this.dgvGroupStatisticsActivity);
            this.activityGroupStatisticsTabPage.Location = new System.Drawing.Point(4, 22);
            this.activityGroupStatisticsTabPage.Name = "activityGroupStatisticsTabPage";
            this.activityGroupStatisticsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.activityGroupStatisticsTabPage.Size = new System.Drawing.Size(740, 109);
            this.activityGroupStatisticsTabPage.TabIndex = 0;
            this.activityGroupStatisticsTabPage.Text = "-activity-";
            this.activityGroupStatisticsTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvGroupStatisticsActivity
            // 
            this.dgvGroupStatisticsActivity.AllowUserToAddRows = false;
            this.dgvGroupStatisticsActivity.AllowUserToDeleteRows = false;
            this.dgvGroupStatisticsActivity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupStatisticsActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGroupStatisticsActivity.Location = new System.Drawing.Point(3, 3);
            this.dgvGroupStatisticsActivity.Name = "dgvGroupStatisticsActivity";
            this.dgvGroupStatisticsActivity.ReadOnly = true;
            this.dgvGroupStatisticsActivity.Size = new System.Drawing.Size(734, 103);
            this.dgvGroupStatisticsActivity.TabIndex = 0;
            // 
            // cardiologyGroupStatisticsTabPage
            // 
            this.cardiologyGroupStatisticsTabPage.Controls.Add(this.dgvGroupStatisticsCardiology);
            this.cardiologyGroupStatisticsTabPage.Location = new System.Drawing.Point(4, 22);
            this.cardiologyGroupStatisticsTabPage.Name = "cardiologyGroupStatisticsTabPage";
            this.cardiologyGroupStatisticsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.cardiologyGroupStatisticsTabPage.Size = new System.Drawing.Size(740, 109);
            this.cardiologyGroupStatisticsTabPage.TabIndex = 1;
            this.cardiologyGroupStatisticsTabPage.Text = "-cardiology-";
            this.cardiologyGroupStatisticsTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvGroupStatisticsCardiology
            // 
            this.dgvGroupStatisticsCardiology.AllowUserToAddRows = false;
            this.dgvGroupStatisticsCardiology.AllowUserToDeleteRows = false;
            this.dgvGroupStatisticsCardiology.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupStatisticsCardiology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGroupStatisticsCardiology.Location = new System.Drawing.Point(3, 3);
            this.dgvGroupStatisticsCardiology.Name = "dgvGroupStatisticsCardiology";
            this.dgvGroupStatisticsCardiology.ReadOnly = true;
            this.dgvGroupStatisticsCardiology.Size = new System.Drawing.Size(734, 103);
            this.dgvGroupStatisticsCardiology.TabIndex = 0;
            // 
            // flowGroupStatisticsTabPage
            // 
            this.flowGroupStatisticsTabPage.Controls.Add(this.dgvGroupStatisticsFlow);
            this.flowGroupStatisticsTabPage.Location = new System.Drawing.Point(4, 22);
            this.flowGroupStatisticsTabPage.Name = "flowGroupStatisticsTabPage";
            this.flowGroupStatisticsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.flowGroupStatisticsTabPage.Size = new System.Drawing.Size(740, 109);
            this.flowGroupStatisticsTabPage.TabIndex = 2;
            this.flowGroupStatisticsTabPage.Text = "-flow-";
            this.flowGroupStatisticsTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvGroupStatisticsFlow
            // 
            this.dgvGroupStatisticsFlow.AllowUserToAddRows = false;
            this.dgvGroupStatisticsFlow.AllowUserToDeleteRows = false;
            this.dgvGroupStatisticsFlow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupStatisticsFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGroupStatisticsFlow.Location = new System.Drawing.Point(3, 3);
            this.dgvGroupStatisticsFlow.Name = "dgvGroupStatisticsFlow";
            this.dgvGroupStatisticsFlow.ReadOnly = true;
            this.dgvGroupStatisticsFlow.Size = new System.Drawing.Size(734, 103);
            this.dgvGroupStatisticsFlow.TabIndex = 0;
            // 
            // morphologyGroupStatisticsTabPage
            // 
            this.morphologyGroupStatisticsTabPage.Controls.Add(this.dgvGroupStatisticsMorphology);
            this.morphologyGroupStatisticsTabPage.Location = new System.Drawing.Point(4, 22);
            this.morphologyGroupStatisticsTabPage.Name = "morphologyGroupStatisticsTabPage";
            this.morphologyGroupStatisticsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.morphologyGroupStatisticsTabPage.Size = new System.Drawing.Size(740, 109);
            this.morphologyGroupStatisticsTabPage.TabIndex = 3;
            this.morphologyGroupStatisticsTabPage.Text = "-morphology-";
            this.morphologyGroupStatisticsTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvGroupStatisticsMorphology
            // 
            this.dgvGroupStatisticsMorphology.AllowUserToAddRows = false;
            this.dgvGroupStatisticsMorphology.AllowUserToDeleteRows = false;
            this.dgvGroupStatisticsMorphology.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupStatisticsMorphology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGroupStatisticsMorphology.Location = new System.Drawing.Point(3, 3);
            this.dgvGroupStatisticsMorphology.Name = "dgvGroupStatisticsMorphology";
            this.dgvGroupStatisticsMorphology.ReadOnly = true;
            this.dgvGroupStatisticsMorphology.Size = new System.Drawing.Size(734, 103);
            this.dgvGroupStatisticsMorphology.TabIndex = 0;
            // 
            // comparisionGroupStatisticsTabPage
            // 
            this.comparisionGroupStatisticsTabPage.Controls.Add(this.dgvGroupStatisticsComparison);
            this.comparisionGroupStatisticsTabPage.Location = new System.Drawing.Point(4, 22);
            this.comparisionGroupStatisticsTabPage.Name = "comparisionGroupStatisticsTabPage";
            this.comparisionGroupStatisticsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.comparisionGroupStatisticsTabPage.Size = new System.Drawing.Size(740, 109);
            this.comparisionGroupStatisticsTabPage.TabIndex = 4;
            this.comparisionGroupStatisticsTabPage.Text = "-comparison-";
            this.comparisionGroupStatisticsTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvGroupStatisticsComparison
            // 
            this.dgvGroupStatisticsComparison.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupStatisticsComparison.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGroupStatisticsComparison.Location = new System.Drawing.Point(3, 3);
            this.dgvGroupStatisticsComparison.Name = "dgvGroupStatisticsComparison";
            this.dgvGroupStatisticsComparison.Size = new System.Drawing.Size(734, 103);
            this.dgvGroupStatisticsComparison.TabIndex = 0;
            // 
            // groupStatisticsToolStrip
            // 
            this.groupStatisticsToolStrip.BackgroundImage = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.groupStatisticsToolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupStatisticsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.groupStatisticsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExportStatistics});
            this.groupStatisticsToolStrip.Location = new System.Drawing.Point(0, 0);
            this.groupStatisticsToolStrip.Name = "groupStatisticsToolStrip";
            this.groupStatisticsToolStrip.Size = new System.Drawing.Size(754, 25);
            this.groupStatisticsToolStrip.TabIndex = 0;
            this.groupStatisticsToolStrip.Text = "toolStrip1";
            // 
            // btnExportStatistics
            // 
            this.btnExportStatistics.Image = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.StatisticsExport;
            this.btnExportStatistics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportStatistics.Name = "btnExportStatistics";
            this.btnExportStatistics.Size = new System.Drawing.Size(118, 22);
            this.btnExportStatistics.Text = "Export Statistics...";
            this.btnExportStatistics.Click += new System.EventHandler(this.btnExportStatistics_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.chartTabControl);
            this.panel2.Controls.Add(this.chartToolStrip);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 257);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(756, 217);
            this.panel2.TabIndex = 3;
            // 
            // chartTabControl
            // 
            this.chartTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartTabControl.Controls.Add(this.activityChartsTabPage);
            this.chartTabControl.Controls.Add(this.cardiologyChartsTabPage);
            this.chartTabControl.Controls.Add(this.flowChartsTabPage);
            this.chartTabControl.Controls.Add(this.morphologyChartsTabPage);
            this.chartTabControl.Controls.Add(this.comparisonChartTabPage);
            this.chartTabControl.Location = new System.Drawing.Point(3, 28);
            this.chartTabControl.Name = "chartTabControl";
            this.chartTabControl.SelectedIndex = 0;
            this.chartTabControl.Size = new System.Drawing.Size(748, 184);
            this.chartTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.chartTabControl.TabIndex = 1;
            // 
            // activityChartsTabPage
            // 
            this.activityChartsTabPage.Controls.Add(this.activityTableLayoutPanel);
            this.activityChartsTabPage.Location = new System.Drawing.Point(4, 22);
            this.activityChartsTabPage.Name = "activityChartsTabPage";
            this.activityChartsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.activityChartsTabPage.Size = new System.Drawing.Size(740, 158);
            this.activityChartsTabPage.TabIndex = 4;
            this.activityChartsTabPage.Text = "-activity-";
            this.activityChartsTabPage.UseVisualStyleBackColor = true;
            // 
            // activityTableLayoutPanel
            // 
            this.activityTableLayoutPanel.ColumnCount = 1;
            this.activityTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.activityTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.activityTableLayoutPanel.Name = "activityTableLayoutPanel";
            this.activityTableLayoutPanel.RowCount = 1;
            this.activityTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTableLayoutPanel.Size = new System.Drawing.Size(734, 152);
            this.activityTableLayoutPanel.TabIndex = 2;
            // 
            // cardiologyChartsTabPage
            // 
            this.cardiologyChartsTabPage.Controls.Add(this.cardiologyTableLayoutPanel);
            this.cardiologyChartsTabPage.Location = new System.Drawing.Point(4, 22);
            this.cardiologyChartsTabPage.Name = "cardiologyChartsTabPage";
            this.cardiologyChartsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.cardiologyChartsTabPage.Size = new System.Drawing.Size(740, 158);
            this.cardiologyChartsTabPage.TabIndex = 1;
            this.cardiologyChartsTabPage.Text = "-cardiology-";
            this.cardiologyChartsTabPage.UseVisualStyleBackColor = true;
            // 
            // cardiologyTableLayoutPanel
            // 
            this.cardiologyTableLayoutPanel.ColumnCount = 1;
            this.cardiologyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.cardiologyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardiologyTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.cardiologyTableLayoutPanel.Name = "cardiologyTableLayoutPanel";
            this.cardiologyTableLayoutPanel.RowCount = 1;
            this.cardiologyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.cardiologyTableLayoutPanel.Size = new System.Drawing.Size(734, 152);
            this.cardiologyTableLayoutPanel.TabIndex = 1;
            // 
            // flowChartsTabPage
            // 
            this.flowChartsTabPage.Controls.Add(this.flowTableLayoutPanel);
            this.flowChartsTabPage.Location = new System.Drawing.Point(4, 22);
            this.flowChartsTabPage.Name = "flowChartsTabPage";
            this.flowChartsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.flowChartsTabPage.Size = new System.Drawing.Size(740, 158);
            this.flowChartsTabPage.TabIndex = 2;
            this.flowChartsTabPage.Text = "-flow-";
            this.flowChartsTabPage.UseVisualStyleBackColor = true;
            // 
            // flowTableLayoutPanel
            // 
            this.flowTableLayoutPanel.ColumnCount = 1;
            this.flowTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.flowTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.flowTableLayoutPanel.Name = "flowTableLayoutPanel";
            this.flowTableLayoutPanel.RowCount = 1;
            this.flowTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowTableLayoutPanel.Size = new System.Drawing.Size(734, 152);
            this.flowTableLayoutPanel.TabIndex = 1;
            // 
            // morphologyChartsTabPage
            // 
            this.morphologyChartsTabPage.Controls.Add(this.morphologyTableLayoutPanel);
            this.morphologyChartsTabPage.Location = new System.Drawing.Point(4, 22);
            this.morphologyChartsTabPage.Name = "morphologyChartsTabPage";
            this.morphologyChartsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.morphologyChartsTabPage.Size = new System.Drawing.Size(740, 158);
            this.morphologyChartsTabPage.TabIndex = 3;
            this.morphologyChartsTabPage.Text = "-morphology-";
            this.morphologyChartsTabPage.UseVisualStyleBackColor = true;
            // 
            // morphologyTableLayoutPanel
            // 
            this.morphologyTableLayoutPanel.ColumnCount = 1;
            this.morphologyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.morphologyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.morphologyTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.morphologyTableLayoutPanel.Name = "morphologyTableLayoutPanel";
            this.morphologyTableLayoutPanel.RowCount = 1;
            this.morphologyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.morphologyTableLayoutPanel.Size = new System.Drawing.Size(734, 152);
            this.morphologyTableLayoutPanel.TabIndex = 1;
            // 
            // comparisonChartTabPage
            // 
            this.comparisonChartTabPage.Controls.Add(this.comparisonTableLayoutPanel);
            this.comparisonChartTabPage.Location = new System.Drawing.Point(4, 22);
            this.comparisonChartTabPage.Name = "comparisonChartTabPage";
            this.comparisonChartTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.comparisonChartTabPage.Size = new System.Drawing.Size(740, 158);
            this.comparisonChartTabPage.TabIndex = 5;
            this.comparisonChartTabPage.Text = "-comparison-";
            this.comparisonChartTabPage.UseVisualStyleBackColor = true;
            // 
            // comparisonTableLayoutPanel
            // 
            this.comparisonTableLayoutPanel.ColumnCount = 1;
            this.comparisonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.comparisonTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comparisonTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.comparisonTableLayoutPanel.Name = "comparisonTableLayoutPanel";
            this.comparisonTableLayoutPanel.RowCount = 1;
            this.comparisonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.comparisonTableLayoutPanel.Size = new System.Drawing.Size(734, 152);
            this.comparisonTableLayoutPanel.TabIndex = 0;
            // 
            // chartToolStrip
            // 
            this.chartToolStrip.BackgroundImage = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.chartToolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chartToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.chartToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editChartSetingsToolStripButton,
            this.exportChartToolStripButton});
            this.chartToolStrip.Location = new System.Drawing.Point(0, 0);
            this.chartToolStrip.Name = "chartToolStrip";
            this.chartToolStrip.Size = new System.Drawing.Size(754, 25);
            this.chartToolStrip.TabIndex = 0;
            this.chartToolStrip.Text = "toolStrip2";
            // 
            // editChartSetingsToolStripButton
            // 
            this.editChartSetingsToolStripButton.Image = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ChartSettings;
            this.editChartSetingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editChartSetingsToolStripButton.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.editChartSetingsToolStripButton.Name = "editChartSetingsToolStripButton";
            this.editChartSetingsToolStripButton.Size = new System.Drawing.Size(133, 22);
            this.editChartSetingsToolStripButton.Text = "Edit Chart Settings...";
            this.editChartSetingsToolStripButton.Visible = false;
            this.editChartSetingsToolStripButton.Click += new System.EventHandler(this.editChartSettingsToolStripButton_Click);
            // 
            // exportChartToolStripButton
            // 
            this.exportChartToolStripButton.Image = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ChartExport;
            this.exportChartToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportChartToolStripButton.Name = "exportChartToolStripButton";
            this.exportChartToolStripButton.Size = new System.Drawing.Size(101, 22);
            this.exportChartToolStripButton.Text = "Export Chart...";
            this.exportChartToolStripButton.Visible = false;
            this.exportChartToolStripButton.Click += new System.EventHandler(this.exportChartToolStripButton_Click);
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.btnComparisonSettings);
            this.panel3.Controls.Add(this.btnGroupSettings);
            this.panel3.Location = new System.Drawing.Point(1, 45);
            this.panel3.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(231, 27);
            this.panel3.TabIndex = 4;
            // 
            // btnComparisonSettings
            // 
            this.btnComparisonSettings.AutoSize = true;
            this.btnComparisonSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnComparisonSettings.Location = new System.Drawing.Point(106, 1);
            this.btnComparisonSettings.Name = "btnComparisonSettings";
            this.btnComparisonSettings.Size = new System.Drawing.Size(122, 23);
            this.btnComparisonSettings.TabIndex = 1;
            this.btnComparisonSettings.Text = "Comparison Settings...";
            this.btnComparisonSettings.UseVisualStyleBackColor = true;
            this.btnComparisonSettings.Click += new System.EventHandler(this.btnComparisonSettings_Click);
            // 
            // btnGroupSettings
            // 
            this.btnGroupSettings.AutoSize = true;
            this.btnGroupSettings.Location = new System.Drawing.Point(1, 1);
            this.btnGroupSettings.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnGroupSettings.Name = "btnGroupSettings";
            this.btnGroupSettings.Size = new System.Drawing.Size(99, 23);
            this.btnGroupSettings.TabIndex = 0;
            this.btnGroupSettings.Text = "Group Settings...";
            this.btnGroupSettings.UseVisualStyleBackColor = true;
            this.btnGroupSettings.Click += new System.EventHandler(this.btnGroupSettings_Click);
            // 
            // NZCAnaUIModuleGroupStatisticsAndCharts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NZCAnaUIModuleGroupStatisticsAndCharts";
            this.Size = new System.Drawing.Size(777, 492);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupStatisticsTabControl.ResumeLayout(false);
            this.activityGroupStatisticsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsActivity)).EndInit();
            this.cardiologyGroupStatisticsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsCardiology)).EndInit();
            this.flowGroupStatisticsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsFlow)).EndInit();
            this.morphologyGroupStatisticsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsMorphology)).EndInit();
            this.comparisionGroupStatisticsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupStatisticsComparison)).EndInit();
            this.groupStatisticsToolStrip.ResumeLayout(false);
            this.groupStatisticsToolStrip.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.chartTabControl.ResumeLayout(false);
            this.activityChartsTabPage.ResumeLayout(false);
            this.cardiologyChartsTabPage.ResumeLayout(false);
            this.flowChartsTabPage.ResumeLayout(false);
            this.morphologyChartsTabPage.ResumeLayout(false);
            this.comparisonChartTabPage.ResumeLayout(false);
            this.chartToolStrip.ResumeLayout(false);
            this.chartToolStrip.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
