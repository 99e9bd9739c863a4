/*
 * Drives the three analysis modules through the main window opened on the test experiment, finding
 * controls by name, clicking buttons, tool strip items and grid cells, and answering modal dialogs
 * through the test UI helpers. Each test opens its own window in a using block, so tests share
 * only the experiment files on disk and the clipboard. The assertions read grid cells by their
 * displayed text, dialog titles, chart series and the files written by the exports, so they fix
 * the formatting as well as the values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melbelor.ZAF.Analysis.UI;
using Melbelor.ZAF.App;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Export.UI;
using Melbelor.ZAF.VariableList.Service.DataClasses;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Xunit;

namespace Melbelor.ZAF.Tests
{
    /// <summary>
    /// The jobs of the three analysis modules, run through the main window on the test
    /// experiment as a user runs them.
    /// </summary>
    public class NZCAnalysisModuleTests
    {
        /// <summary>
        /// Reads FormattedValue rather than Value, so the assertions see the grid's display text:
        /// three decimals such as "30.000", and empty text where a statistic has no value.
        /// </summary>
        private static string Text(DataGridView grid, int iRow, string strColumnName)
        {
            return Convert.ToString(grid.Rows[iRow].Cells[strColumnName].FormattedValue);
        }

        /// <summary>
        /// The title is the chart control's second label, at index 1; the cast fails for any
        /// control that is not a chart control.
        /// </summary>
        private static string GetChartTitle(Control chartControl)
        {
            return ((NChartControl)chartControl).Labels[1].Text;
        }

        [Fact]
        public void EachTrialStatisticsTabFillsFromTheExperiment()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                // The window opens on the trial statistics module, so no module button is clicked
                // first.
                Assert.IsType<NZCAnaUIModuleTrialStatistics>(window.CurrentModule);
                DataGridView activity = NZCTestUI.Find<DataGridView>(window, "activityDataGridView");
                // Two header rows, then S1, S2 and S3.
                Assert.Equal(5, activity.Rows.Count);
                // Header rows hold plain strings, so Value is compared directly; the statistic's
                // title sits in the header above its N column.
                Assert.Equal("Burst Activity (%)", activity.Rows[0].Cells["BAPNColumn"].Value);
                Assert.Equal("S1", Text(activity, 2, "SubjectColumn"));
                Assert.Equal("WT", Text(activity, 2, "GenotypeColumn"));
                // S1 has two acquired measurements with 20 % and 40 % of their frames in bursts,
                // which gives N 2 and a mean of (20 + 40) / 2 = 30.
                Assert.Equal("2", Text(activity, 2, "BAPNColumn"));
                Assert.Equal("30.000", Text(activity, 2, "BAPMeanColumn"));
                // Row 3 is S2, which has one acquired measurement; the SEM of a single value is
                // NaN, and the grid shows it as empty text.
                Assert.Equal("", Text(activity, 3, "BAPSEMColumn"));

                DataGridView cardiology = NZCTestUI.Find<DataGridView>(window, "cardiologyDataGridView");
                Assert.Equal("120.000", Text(cardiology, 2, "BPMMeanColumn"));
                DataGridView flow = NZCTestUI.Find<DataGridView>(window, "flowDataGridView");
                Assert.Equal("50.000", Text(flow, 2, "FlowActivityMeanColumn"));

                // One header row, then L1, L2 and L3, whose trial has no valid calibration.
                DataGridView morphology = NZCTestUI.Find<DataGridView>(window, "morphologyDataGridView");
                Assert.Equal(4, morphology.Rows.Count);
                // The morphology column names carry the variable IDs 10, 11 and 12; row 1 is L1.
                Assert.Equal("3000.000", Text(morphology, 1, "10Column"));
                // For L3, variable 10 shows <Undefined> while variables 11 and 12 keep their
                // values.
                Assert.Equal("<Undefined>", Text(morphology, 3, "10Column"));
                Assert.Equal("34.000", Text(morphology, 3, "11Column"));
                Assert.Equal("No", Text(morphology, 3, "12Column"));
            }
        }

        [Fact]
        public void TheStatisticsAndRawDataExportsWriteTheirFiles()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                // The export dialog starts in the experiment's folder, and that folder must
                // already be in its folder box before the file name is typed.
                string strFolder = Path.GetDirectoryName(window.Experiment.FilePath);
                // One handler answers both export dialogs, so both exports write export.txt and
                // the second overwrites the first; each file is read right after its own export.
                Action<NZCEpoUIDlgExportSettings> accept = dialog =>
                {
                    Assert.Equal(strFolder, NZCTestUI.Find<TextBox>(dialog, "folderTextBox").Text);
                    NZCTestUI.Find<TextBox>(dialog, "fileNameTextBox").Text = "export";
                    NZCTestUI.Find<Button>(dialog, "okButton").PerformClick();
                };

                NZCTestUI.WithDialog(() => NZCTestUI.Click(window, "toolStrip1", "btnExportStatistics"), accept);
                string[] astrStatistics = File.ReadAllLines(Path.Combine(strFolder, "export.txt"));
                // The export has the grid's layout: two header lines and one line per subject.
                Assert.Equal(5, astrStatistics.Length);
                // The statistic's title is followed by empty fields, so it spans its N, mean and
                // SEM columns.
                Assert.StartsWith("Video File\tSubject\tGenotype\tDose\tBurst Activity (%)\t\t\tInactivity (%)", astrStatistics[0]);
                Assert.StartsWith("a1.avi\tS1\tWT\tLow\t2\t30.000\t10.000\t", astrStatistics[2]);

                NZCTestUI.WithDialog(() => NZCTestUI.Click(window, "toolStrip1", "btnExportRawData"), accept);
                string[] astrRawData = File.ReadAllLines(Path.Combine(strFolder, "export.txt"));
                // A header, then 10 frames of each acquired measurement: S1 has two, S2 and S3 one.
                Assert.Equal(41, astrRawData.Length);
                Assert.Equal("a1\tS1\tM2\t19\t0", astrRawData[20]);
            }
        }

        [Fact]
        public void EachVisualizationsTabMakesItsRowsAndImages()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                // Switches to the visualizations module by clicking its button.
                NZCTestUI.ShowModule(window, "visualizationsButton");

                // S1's two acquired measurements take two rows under one spanned subject cell;
                // the measurement that was not acquired takes none.
                DataGridView activity = NZCTestUI.Find<DataGridView>(window, "dgvActivity");
                Assert.Equal(4, activity.Rows.Count);
                // The subject cell of the first row spans both of S1's rows; the cast fails if the
                // column uses another cell type.
                Assert.Equal(2, ((Melbelor.ZAF.Base.UI.NZCBaseUISpannedDataGridViewTextBoxCell)activity.Rows[0].Cells["SubjectColumn"]).RowSpan);
                // Every row carries a frame picture in the measurement column and a plot 600
                // pixels wide.
                Assert.All(activity.Rows.Cast<DataGridViewRow>(), row =>
                {
                    Assert.IsType<Bitmap>(row.Cells["MeasurementColumn"].Value);
                    Assert.Equal(600, ((Bitmap)row.Cells["ActivityPlotColumn"].Value).Width);
                });

                DataGridView flow = NZCTestUI.Find<DataGridView>(window, "dgvFlow");
                Assert.IsType<Bitmap>(flow.Rows[0].Cells["ActivityPlotColumn"].Value);

                DataGridView cardiology = NZCTestUI.Find<DataGridView>(window, "dgvCardiology");
                Assert.IsType<Bitmap>(cardiology.Rows[0].Cells["PowerSpectrumPlotColumn"].Value);
                List<CheckBox> lstCheckBoxes = NZCTestUI.Find<ToolStrip>(window, "toolStripCardiology").Items
                    .OfType<ToolStripControlHost>().Select(h => (CheckBox)h.Control).ToList();
                // The first check box on the cardiology tool strip shows the activity plot column
                // and the second shows the power spectrum column; clearing one hides only its own
                // column.
                lstCheckBoxes[1].Checked = false;
                Assert.False(cardiology.Columns["PowerSpectrumPlotColumn"].Visible);
                Assert.True(cardiology.Columns["ActivityPlotColumn"].Visible);
                lstCheckBoxes[0].Checked = false;
                Assert.False(cardiology.Columns["ActivityPlotColumn"].Visible);
            }
        }

        [Fact]
        public void ThePlotMenuCopiesThePlotItWasOpenedOn()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                NZCTestUI.ShowModule(window, "visualizationsButton");
                // Makes the window large enough that the plot cells the menu is opened on are on
                // screen.
                window.Size = new Size(1000, 700);

                // The copy item is clicked with the cursor over the menu, away from the plot.
                foreach (string strGridName in new[] { "dgvActivity", "dgvCardiology", "dgvFlow" })
                {
                    DataGridView grid = NZCTestUI.Find<DataGridView>(window, strGridName);
                    ((TabControl)grid.Parent.Parent).SelectedTab = (TabPage)grid.Parent;
                    // A grid on an unselected tab is not shown, so its tab is selected and the
                    // pending messages are handled before the click.
                    Application.DoEvents();
                    // Clears the clipboard so that only a copy made by this click can pass the
                    // check.
                    Clipboard.Clear();
                    // Opens the menu on row 0's plot cell and clicks item 1, the copy item.
                    NZCTestUI.ClickCellMenuItem(grid, "ActivityPlotColumn", 0, 1);
                    // The grid name is the failure message, so a failure tells which of the three
                    // grids lost its copy.
                    Assert.True(Clipboard.ContainsImage(), strGridName);
                }
            }
        }

        [Fact]
        public void EachDetailDialogOpensForItsMeasurement()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                int iSubjectCount;
                // Marks S2's only activity measurement as not acquired on the window's own
                // experiment, before the module is shown, so the grid is built with that change.
                window.Experiment.GetDataSelectedSubjects(MeasurementType.Activity, out iSubjectCount).Single(s => s.Name == "S2")
                    .Measurements[0].AcquisitionStatus = MeasurementAcquisitionStatus.NotAcquired;
                NZCTestUI.ShowModule(window, "visualizationsButton");

                // Row 1 is S1's second measurement, which starts at frame 10.
                DataGridView activity = NZCTestUI.Find<DataGridView>(window, "dgvActivity");
                // Clicking a plot cell opens the activity detail dialog; the handler does nothing
                // with it, and WithDialog returns the dialog for the checks below.
                Form dialog = NZCTestUI.WithDialog(() => NZCTestUI.ClickCell(activity, "ActivityPlotColumn", 1), (NZCAnaUIDlgActivityMeasurementDetail d) => { });
                // The dialog title is the video file, subject and measurement, joined by " - ".
                Assert.Equal("a1.avi - S1 - M2", dialog.Text);
                Assert.EndsWith("a1.avi", window.VideoFileSource.VideoFilePath);
                // Opening the dialog loads the measurement's video and moves it to the
                // measurement's first frame, 10.
                Assert.Equal(10, window.VideoFileSource.CurrentFrameNumber);
                // Row 2 is S2's, with no acquired measurement: a click on it opens nothing.
                NZCTestUI.ClickCell(activity, "MeasurementColumn", 2);
                // Only S2's row is checked here, since the click is expected to open no dialog.
                Assert.Equal("S2", activity.Rows[2].Cells["SubjectColumn"].Value);

                DataGridView cardiology = NZCTestUI.Find<DataGridView>(window, "dgvCardiology");
                // On the cardiology and flow grids, a click on the measurement cell opens the
                // dialog.
                dialog = NZCTestUI.WithDialog(() => NZCTestUI.ClickCell(cardiology, "MeasurementColumn", 0), (NZCAnaUIDlgCardiologyMeasurementDetail d) => { });
                Assert.Equal("c1.avi - H1 - M1", dialog.Text);
                Assert.EndsWith("c1.avi", window.VideoFileSource.VideoFilePath);

                DataGridView flow = NZCTestUI.Find<DataGridView>(window, "dgvFlow");
                dialog = NZCTestUI.WithDialog(() => NZCTestUI.ClickCell(flow, "MeasurementColumn", 0), (NZCAnaUIDlgFlowMeasurementDetail d) => { });
                Assert.Equal("f1.avi - F1 - M1", dialog.Text);
                Assert.EndsWith("f1.avi", window.VideoFileSource.VideoFilePath);
            }
        }

        [Fact]
        public void TheGroupGridsAndChartsShowTheGroups()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                // Switches to the group statistics and charts module by clicking its button.
                NZCTestUI.ShowModule(window, "groupStatisticsAndChartsButton");

                DataGridView activity = NZCTestUI.Find<DataGridView>(window, "dgvGroupStatisticsActivity");
                // Two header rows, then four groups, one for each genotype and dose pair.
                Assert.Equal(6, activity.Rows.Count);
                // The first four cells of a group row are genotype, dose, N and the mean.
                Assert.Equal(new[] { "WT", "Low", "2", "65.000" }, new[] { 0, 1, 2, 3 }.Select(i => Convert.ToString(activity.Rows[2].Cells[i].FormattedValue)));
                // Row 3's group holds no subjects, so its N is 0.
                Assert.Equal("0", Text(activity, 3, "BAPNColumnName"));
                Assert.Equal("120.000", Text(NZCTestUI.Find<DataGridView>(window, "dgvGroupStatisticsCardiology"), 2, "BPMMeanColumnName"));
                Assert.Equal("50.000", Text(NZCTestUI.Find<DataGridView>(window, "dgvGroupStatisticsFlow"), 5, "FAPMeanColumnName"));
                DataGridView morphology = NZCTestUI.Find<DataGridView>(window, "dgvGroupStatisticsMorphology");
                Assert.Equal("3250.000", Text(morphology, 2, "LengthMeanColumnName"));
                Assert.Equal("1", Text(morphology, 2, "EdemaYesFreqColumnName"));

                Control[] charts = NZCTestUI.Find<TableLayoutPanel>(window, "activityTableLayoutPanel").Controls.Cast<Control>().ToArray();
                // One chart for each of the seven activity parameters.
                Assert.Equal(7, charts.Length);
                Assert.Equal("Burst Activity (%)", GetChartTitle(charts[0]));
                NChart chart = ((NChartControl)charts[0]).Charts[0];
                // The series are the doses, Low before High.
                Assert.Equal(new[] { "Low", "High" }, chart.Series.Select(s => s.Name));
                // The Low series holds 65.0 for the first group and 0.0 for the second.
                Assert.Equal(new object[] { 65.0, 0.0 }, chart.Series[0].Values);
                // The cardiology charts take the same width as the activity charts.
                Assert.All(NZCTestUI.Find<TableLayoutPanel>(window, "cardiologyTableLayoutPanel").Controls.Cast<Control>(), c => Assert.Equal(charts[0].Width, c.Width));
                // Two comparison charts, one for each parameter that is checked by default: items
                // 0 and 9 of the comparison settings.
                Assert.Equal(2, NZCTestUI.Find<TableLayoutPanel>(window, "comparisonTableLayoutPanel").Controls.Count);
            }
        }

        [Fact]
        public void TheGroupSettingsDialogRegroupsAndSwaps()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                NZCTestUI.ShowModule(window, "groupStatisticsAndChartsButton");
                DataGridView activity = NZCTestUI.Find<DataGridView>(window, "dgvGroupStatisticsActivity");
                Button groupSettings = NZCTestUI.Find<Button>(window, "btnGroupSettings");

                // Swaps the two independent variables in the dialog and accepts it.
                NZCTestUI.WithDialog(groupSettings.PerformClick, (NZCAnaUIDlgGroupSettings dialog) =>
                {
                    NZCTestUI.Find<Button>(dialog, "btnSwapIVs").PerformClick();
                    NZCTestUI.Find<Button>(dialog, "okButton").PerformClick();
                });
                // After the swap the first grouping variable is ID 2, Dose, so Dose heads the
                // first column and each group row begins with its dose.
                Assert.Equal(2, window.Experiment.GroupIndependentVariableID1);
                Assert.Equal("Dose", activity.Rows[0].Cells[0].Value);
                Assert.Equal(new[] { "Low", "WT" }, new[] { 0, 1 }.Select(i => Convert.ToString(activity.Rows[2].Cells[i].Value)));

                // Grouping over the dose alone: one group per dose, and a single chart series.
                NZCTestUI.WithDialog(groupSettings.PerformClick, (NZCAnaUIDlgGroupSettings dialog) =>
                {
                    // Setting the second variable to none leaves the dose as the only grouping
                    // variable.
                    NZCTestUI.Find<ComboBox>(dialog, "comboBox2").SelectedValue = NZCVlstSVariable.IDNone;
                    NZCTestUI.Find<Button>(dialog, "okButton").PerformClick();
                });
                Assert.Equal(NZCVlstSVariable.IDNone, window.Experiment.GroupIndependentVariableID2);
                // Two header rows, then one row for each of the two doses.
                Assert.Equal(4, activity.Rows.Count);
                Assert.Equal("High", activity.Rows[3].Cells[0].Value);
                NChartControl chartControl = (NChartControl)NZCTestUI.Find<TableLayoutPanel>(window, "activityTableLayoutPanel").Controls[0];
                // With no second variable, the chart has a single series.
                Assert.Single(chartControl.Charts[0].Series);
            }
        }

        [Fact]
        public void TheComparisonSettingsChangeTheComparisonGridAndCharts()
        {
            using (NZCAppUIMainWindow window = NZCTestUI.OpenMainWindow())
            {
                NZCTestUI.ShowModule(window, "groupStatisticsAndChartsButton");

                // Keeps the charts of the first build so the test can check later that they were
                // disposed.
                Control[] comparisonCharts = NZCTestUI.Find<TableLayoutPanel>(window, "comparisonTableLayoutPanel").Controls.Cast<Control>().ToArray();
                // Items: activity parameters 0 to 6, BPS, BPM, flow activity, then the morphology variables.
                NZCTestUI.WithDialog(NZCTestUI.Find<Button>(window, "btnComparisonSettings").PerformClick, (NZCAnaUIDlgComparisonSettings dialog) =>
                {
                    CheckedListBox parameters = NZCTestUI.Find<CheckedListBox>(dialog, "parametersCheckedListBox");
                    // 7 activity parameters, BPS, BPM, flow activity and 3 morphology variables
                    // make 13 items; item 9, flow activity, is checked by default.
                    Assert.Equal(13, parameters.Items.Count);
                    Assert.True(parameters.GetItemChecked(9));
                    // Checking item 5 adds the burst count and clearing item 9 removes flow
                    // activity, which the grid columns and chart titles checked below reflect.
                    parameters.SetItemChecked(5, true);
                    parameters.SetItemChecked(9, false);
                    NZCTestUI.Find<Button>(dialog, "okButton").PerformClick();
                });

                // The comparison charts of the first build were replaced and are disposed.
                Assert.All(comparisonCharts, c => Assert.True(c.IsDisposed));
                DataGridView comparison = NZCTestUI.Find<DataGridView>(window, "dgvGroupStatisticsComparison");
                Assert.True(comparison.Columns.Contains("BCNColumnName"));
                Assert.False(comparison.Columns.Contains("FAPNColumnName"));
                Control[] charts = NZCTestUI.Find<TableLayoutPanel>(window, "comparisonTableLayoutPanel").Controls.Cast<Control>().ToArray();
                // Item 0's chart comes before item 5's chart.
                Assert.Equal(new[] { "Burst Activity (%)", "Burst Count" }, charts.Select(GetChartTitle));
            }
        }

        [Fact]
        public void TheDataSelectionGridShowsRowsAndItsFooter()
        {
            using (Form form = new Form())
            {
                // The grid is used on its own, in a bare form, outside any module.
                NZCAnaUICtrlDataSelectionGrid grid = new NZCAnaUICtrlDataSelectionGrid();
                form.Controls.Add(grid);
                grid.DataGridView.Columns.Add("Subject", "Subject");
                grid.DataGridView.Rows.Add("S1");
                grid.SetFooterText("1 subject selected");
                // Visible reports true only once the control and its parents are shown, so the
                // form is shown and its messages are handled before the checks.
                form.Show();
                Application.DoEvents();

                Assert.Equal("S1", grid.DataGridView.Rows[0].Cells[0].Value);
                Label footer = NZCTestUI.Find<Label>(grid, "lblResults");
                Assert.Equal("1 subject selected", footer.Text);
                Assert.True(footer.Visible);
            }
        }
    }
}
