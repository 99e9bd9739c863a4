using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Base.UI.Properties;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// Grid controller of the grid for the analysis UI of the Cardiology mode.
    /// </summary>
    internal class NZCAnaUIGridControllerVisualizationsCardiology : NZCBaseUIGridControllerBase
    {
        /// <summary>
        /// Checkbox to display or not the activity plot.
        /// </summary>
        private CheckBox m_cbxActivityPlot = null;
        /// <summary>
        /// Checkbox to display or not the power spectrum plot.
        /// </summary>
        private CheckBox m_cbxPowerSpectrumPlot = null;

        /// <summary>
        /// Video file column name.
        /// </summary>
        private const String m_strVideoFileColumnName = "VideoFileColumn";
        /// <summary>
        /// Subject column name.
        /// </summary>
        private const String m_strSubjectColumnName = "SubjectColumn";
        /// <summary>
        /// Measurement column name.
        /// </summary>
        private const String m_strMeasurementColumnName = "MeasurementColumn";
        /// <summary>
        /// Activity plot column.
        /// </summary>
        private const string m_strActivityPlotColumnName = "ActivityPlotColumn";
        /// <summary>
        /// Power spectrum plot column.
        /// </summary>
        private const string m_strPowerSpectrumPlotColumnName = "PowerSpectrumPlotColumn";

        /// <summary>
        /// The chart control.
        /// </summary>
        private NChartControl m_chartControl;

        /// <summary>
        /// The chart header label.
        /// </summary>
        private NLabel m_chartHeaderLabel;

        /// <summary>
        /// The chart control width.
        /// </summary>
        private const int m_iChartControlWidth = 600;
        /// <summary>
        /// The chart control height.
        /// </summary>
        private const int m_iChartcontrolHeight = 200;

        /// <summary>
        /// The context menu for the cells contaning image data.
        /// </summary>
        private ContextMenuStrip m_contextMenu = null;

        /// <summary>
        /// Where the context menu was opened, in grid coordinates.
        /// </summary>
        private Point m_ptContextMenuOpened;

        /// <summary>
        /// Creates an instance of NZCAnaUIGridControllerVisualizationsCardiology.
        /// </summary>
        /// <param name="dataGridView">DataGridView to bind to.</param>
        /// <param name="mainInterface">Main interface object.</param>
        public NZCAnaUIGridControllerVisualizationsCardiology(DataGridView dataGridView,
            NZIBaseUIMainInterface mainInterface,
            CheckBox cbxActivityPlot,
            CheckBox cbxPowerSpectrumPlot) :
            base(dataGridView, mainInterface, Color.White)
        {
            // The checkboxes must not be null, because their events are subscribed further down.
            m_cbxActivityPlot = cbxActivityPlot;
            m_cbxPowerSpectrumPlot = cbxPowerSpectrumPlot;

            // The chart control and context menu are created before FillGrid, which draws plots
            // with the chart and attaches the menu to cells.
            this.CreateChartControl();
            this.GenerateContextMenu();

            this.Grid.SelectionChanged += new EventHandler(Grid_SelectionChanged);
            this.Grid.CellMouseEnter += new DataGridViewCellEventHandler(Grid_CellMouseEnter);
            this.Grid.CellMouseLeave += new DataGridViewCellEventHandler(Grid_CellMouseLeave);
            this.Grid.CellClick += new DataGridViewCellEventHandler(Grid_CellClick);

            m_cbxActivityPlot.CheckedChanged += new EventHandler(m_cbxActivityPlot_CheckedChanged);
            m_cbxPowerSpectrumPlot.CheckedChanged += new EventHandler(m_cbxPowerSpectrumPlot_CheckedChanged);

            // Filling the grid renders two chart bitmaps for every acquired measurement, so
            // construction grows with the data.
            this.FillGrid();
        }

        /// <summary>
        /// Handles the cell click event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means the header was clicked, which has no measurement in its
            // Tag, nor has the row of a subject with no acquired measurement.
            if (e.RowIndex >= 0 && this.Grid.Rows[e.RowIndex].Tag != null)
            {
                if (e.ColumnIndex == this.Grid.Columns[m_strMeasurementColumnName].Index ||
                    e.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index ||
                    e.ColumnIndex == this.Grid.Columns[m_strPowerSpectrumPlotColumnName].Index)
                {
                    // Each row Tag holds the measurement set in AddSubjectToGrid.
                    NZCCrdSCardiologyMeasurement measurement = (NZCCrdSCardiologyMeasurement)this.Grid.Rows[e.RowIndex].Tag;

                    NZCAnaUIDlgCardiologyMeasurementDetail measurementDetailDialog = new NZCAnaUIDlgCardiologyMeasurementDetail(this.MainInterface,
                        measurement);
                    measurementDetailDialog.ShowDialog();
                    measurementDetailDialog.Dispose();
                }
            }
        }

        #region Overriden methods

        /// <summary>
        /// Setup the grid.
        /// </summary>
        protected override void SetupGrid()
        {
            base.SetupGrid();

            // Rows size to fit their content so the chart images (600 by 200) are shown at full
            // height.
            this.Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        }

        /// <summary>
        /// Create the grid columns.
        /// </summary>
        protected override void CreateColumns()
        {
            this.AddTextBoxColumn(NZCTxtStrings.VideoFile, m_strVideoFileColumnName, true, true, DataGridViewAutoSizeColumnMode.None).Width = 100;

            DataGridViewColumn subjectColumn = this.AddTextBoxColumn(NZCTxtStrings.Subject, m_strSubjectColumnName, true, true);
            subjectColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            subjectColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewImageColumn measurementColumn = this.AddImageColumn(NZCTxtStrings.Measurement, m_strMeasurementColumnName);
            measurementColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            measurementColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewImageColumn activityPlotColumn = this.AddImageColumn(NZCTxtStrings.ActivityPlot, m_strActivityPlotColumnName);
            activityPlotColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewImageColumn powerSpectrumPlotColumn = this.AddImageColumn(NZCTxtStrings.PowerSpectrumPlot, m_strPowerSpectrumPlotColumnName);
            powerSpectrumPlotColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Fill up the grid.
        /// </summary>
        protected override void FillGrid()
        {
            this.Grid.Rows.Clear();

            Int32 iSubjectCount = 0;
            List<NZCCrdSCardiologySubject> listCardiologySubjects = this.Experiment.GetDataSelectedSubjects(MeasurementType.Cardiology, out iSubjectCount).Cast<NZCCrdSCardiologySubject>().ToList();
            foreach (NZCCrdSCardiologySubject cardiologySubject in listCardiologySubjects)
            {
                // Make sure that the trial's measurement data is loaded
                if (!cardiologySubject.Trial.IsMeasurementDataLoaded)
                {
                    // The measurement data is loaded before the row is built, because thumbnails
                    // and plots read the measurement values.
                    cardiologySubject.Trial.LoadMeasurementData(this.Experiment.GetTrialMeasurementDataFolder(MeasurementType.Cardiology));
                }

                this.AddSubjectToGrid(cardiologySubject);
            }
        }

        #endregion //Overriden methods

        /// <summary>
        /// Adds a subject to the grid.
        /// </summary>
        /// <param name="subject">Source subject.</param>
        private void AddSubjectToGrid(NZCCrdSCardiologySubject subject)
        {
            // Add a row
            Int32 iRowIndex = this.Grid.Rows.Add();

            // These casts expect the base class to create spanned text box cells for text columns.
            NZCBaseUISpannedDataGridViewTextBoxCell videoFileCell = (NZCBaseUISpannedDataGridViewTextBoxCell)this.Grid.Rows[iRowIndex].Cells[m_strVideoFileColumnName];
            NZCBaseUISpannedDataGridViewTextBoxCell subjectCell = (NZCBaseUISpannedDataGridViewTextBoxCell)this.Grid.Rows[iRowIndex].Cells[m_strSubjectColumnName];
            videoFileCell.Value = System.IO.Path.GetFileName(subject.Trial.VideoFilePath);
            subjectCell.Value = subject.Name;

            // iSpan counts the rows for this subject. A subject with no acquired measurements
            // still keeps its one row, with empty image cells.
            Int32 iSpan = 1;
            Boolean bFirstRow = true;
            foreach (NZCCrdSCardiologyMeasurement measurement in subject.Measurements)
            {
                // Only acquired measurements get a row; the others are skipped and add nothing to
                // the span.
                if (measurement.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired)
                {
                    if (bFirstRow == false)
                    {
                        // Increment span
                        iSpan++;

                        // Add a spanned row
                        iRowIndex = this.Grid.Rows.Add();
                    }
                    else
                    {
                        // The first acquired measurement reuses the subject row, and each later
                        // one adds a new row under it.
                        bFirstRow = false;
                    }
                    // The Tag lets the click handler open the detail dialog for the measurement in
                    // this row.
                    this.Grid.Rows[iRowIndex].Tag = measurement;

                    this.Grid.Rows[iRowIndex].Cells[m_strMeasurementColumnName].Value = NZCAnaUIUtils.GenerateMeasurementThumbnail(measurement, subject.Trial.VideoWidth);

                    this.Grid.Rows[iRowIndex].Cells[m_strActivityPlotColumnName].Value = this.GenerateActivityPlotBitmap(measurement);
                    this.Grid.Rows[iRowIndex].Cells[m_strActivityPlotColumnName].ContextMenuStrip = m_contextMenu;

                    this.Grid.Rows[iRowIndex].Cells[m_strPowerSpectrumPlotColumnName].Value = this.GeneratePowerSpectrumPlotBitmap(measurement);
                    this.Grid.Rows[iRowIndex].Cells[m_strPowerSpectrumPlotColumnName].ContextMenuStrip = m_contextMenu;
                }
            }

            // Set the row spans
            videoFileCell.RowSpan = iSpan;
            // The file and subject cells span all measurement rows, for example three acquired
            // measurements give RowSpan 3.
            subjectCell.RowSpan = iSpan;
        }

        /// <summary>
        /// Create and initializes the chart control.
        /// </summary>
        private void CreateChartControl()
        {
            // One off-screen chart control is reused for every plot; each bitmap is taken before
            // the next plot is set up.
            m_chartControl = new NChartControl();
            m_chartControl.Size = new Size(m_iChartControlWidth, m_iChartcontrolHeight);
            m_chartControl.BackgroundStyle.FrameStyle.Visible = false;

            // Charts[0] and Series[0] are read by the plot methods, so the chart and its single
            // line series must stay first.
            NCartesianChart chart = (NCartesianChart)m_chartControl.Charts[0];
            // No need for legend, no border
            chart.BoundsMode = BoundsMode.Stretch;
            // Placed 2% from the left and 12% from the top, leaving room for the header label
            // above it.
            chart.Location = new NPointL(
                new NLength(2, NRelativeUnit.ParentPercentage),
                new NLength(12, NRelativeUnit.ParentPercentage));
            chart.Size = new NSizeL(
                new NLength(90, NRelativeUnit.ParentPercentage),
                new NLength(86, NRelativeUnit.ParentPercentage));

            m_chartHeaderLabel = m_chartControl.Labels.AddHeader(string.Empty);
            m_chartHeaderLabel.TextStyle.FontStyle = new NFontStyle("Arial", new NLength(9));
            m_chartHeaderLabel.Location = new NPointL(2, 2);
            m_chartHeaderLabel.ContentAlignment = ContentAlignment.BottomRight;

            // Add a line series
            NLineSeries lineSeries = (NLineSeries)chart.Series.Add(SeriesType.Line);
            lineSeries.DataLabelStyle.Visible = false;
            lineSeries.Legend.Mode = SeriesLegendMode.None;
        }

        /// <summary>
        /// Setups the chart control.
        /// </summary>
        /// <param name="strTitle">The title.</param>
        /// <param name="strXAxisTitle">The x axis title.</param>
        /// <param name="strYAxisTitle">The y axis title.</param>
        private void SetupChartControl(String strTitle, String strXAxisTitle, String strYAxisTitle)
        {
            // A new scale configurator is assigned on every call, so custom labels from an earlier
            // activity plot do not carry over.
            m_chartHeaderLabel.Text = strTitle;

            NCartesianChart chart = (NCartesianChart)m_chartControl.Charts[0];

            NLinearScaleConfigurator xAxisCalibration = new NLinearScaleConfigurator();
            chart.Axis(StandardAxis.PrimaryX).ScaleConfigurator = xAxisCalibration;
            xAxisCalibration.Title.Text = strXAxisTitle;

            NLinearScaleConfigurator yAxisCalibration = new NLinearScaleConfigurator();
            chart.Axis(StandardAxis.PrimaryY).ScaleConfigurator = yAxisCalibration;
            yAxisCalibration.Title.Text = strYAxisTitle;
        }

        /// <summary>
        /// Generates the activity plot bitmap.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        /// <returns>The activity plot bitmap.</returns>
        private Bitmap GenerateActivityPlotBitmap(NZCCrdSCardiologyMeasurement measurement)
        {
            // The title is left empty, so the header label shows nothing on these bitmaps.
            this.SetupChartControl(String.Empty, NZCTxtStrings.ActivityPlotXAxisTitle, NZCTxtStrings.ActivityPlotYAxisTitle);

            // Activity value graph
            NLineSeries lineSeriesValue = (NLineSeries)m_chartControl.Charts[0].Series[0];
            // Old points are cleared because the series is shared between both plot types.
            lineSeriesValue.ClearDataPoints();
            // With no X values, points fall at index positions, which get the timestamp labels
            // below.
            lineSeriesValue.UseXValues = false;

            // Get the x axis calibration
            NLinearScaleConfigurator xAxisCalibration = (NLinearScaleConfigurator)m_chartControl.Charts[0].Axis(StandardAxis.PrimaryX).ScaleConfigurator;
            xAxisCalibration.AutoLabels = false;
            xAxisCalibration.LabelGenerationMode = LabelGenerationMode.Custom;

            for (int iActivityMeasurementIndex = 0; iActivityMeasurementIndex < measurement.ActivityValues.Count; iActivityMeasurementIndex++)
            {
                // Timestamps
                xAxisCalibration.Labels.Add(NZCBaseUIUtils.ConvertFrameNumberToTimeStampString(measurement.StartFrame + iActivityMeasurementIndex,
                    measurement.Subject.Trial.VideoFrameRate));

                // Account for the fact that activity measurements are one frame late
                if (measurement.StartFrame == 0 && iActivityMeasurementIndex == 0)
                {
                    // The first activity value for start frame 0 is plotted as a gap, not as a
                    // value.
                    lineSeriesValue.Values.Add(System.DBNull.Value);
                }
                else
                {
                    lineSeriesValue.Values.Add(measurement.ActivityValues[iActivityMeasurementIndex]);
                }
            }

            return this.GenerateChartControlBitmap();
        }

        /// <summary>
        /// Gererates the power spectrum plot bitmap.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        /// <returns>The power spectrum plot bimap.</returns>
        private Bitmap GeneratePowerSpectrumPlotBitmap(NZCCrdSCardiologyMeasurement measurement)
        {
            this.SetupChartControl(String.Empty, NZCTxtStrings.PowerSpectrumPlotXAxisTitle, NZCTxtStrings.PowerSpectrumPlotYAxisTitle);

            // Power spectrum graph
            NLineSeries lineSeriesValue = (NLineSeries)m_chartControl.Charts[0].Series[0];
            lineSeriesValue.ClearDataPoints();
            // X values are used here because the frequencies come from the data, and they are not
            // at even index steps.
            lineSeriesValue.UseXValues = true;

            // This loop counts through Frequencies and also indexes Powers with the same index, so
            // Powers needs at least as many entries.
            for (int iFrequencyIndex = 0; iFrequencyIndex < measurement.Frequencies.Count; iFrequencyIndex++)
            {
                // Frequencies
                lineSeriesValue.XValues.Add(measurement.Frequencies[iFrequencyIndex] * NZCBaseUISharedConstants.SecondsPerMinute);

                // Powers
                lineSeriesValue.Values.Add(measurement.Powers[iFrequencyIndex]);
            }

            // The value is frequency times SecondsPerMinute; if that constant is 60, then 2 per
            // second becomes 120 per minute.
            return this.GenerateChartControlBitmap();
        }

        /// <summary>
        /// Generates the chart control bitmap.
        /// </summary>
        /// <returns>The chart control bitmap.</returns>
        private Bitmap GenerateChartControlBitmap()
        {
            // Refresh the chart control
            m_chartControl.Refresh();
            // The bitmap size matches the control (600 by 200), and the grid cell takes ownership
            // of the new bitmap.
            var bitmap = new Bitmap(m_chartControl.Width, m_chartControl.Height);
            m_chartControl.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>
        /// Generates the context menu.
        /// </summary>
        private void GenerateContextMenu()
        {
            // One menu is shared by every plot cell; the handlers find the target cell again from
            // the cursor position at which it was opened.
            m_contextMenu = new ContextMenuStrip();
            m_contextMenu.Opening += (sender, e) => m_ptContextMenuOpened = this.Grid.PointToClient(Cursor.Position);

            ToolStripMenuItem toolStripSaveToFile = new ToolStripMenuItem(NZCTxtMessages.ContextMenuSaveToFile);
            toolStripSaveToFile.Image = (Image)Resources.ContextMenuSaveToFile;
            toolStripSaveToFile.Click += ContextMenu_SaveToFile;
            m_contextMenu.Items.Add(toolStripSaveToFile);

            ToolStripMenuItem toolStripCopyToClipboard = new ToolStripMenuItem(NZCTxtMessages.ContextMenuCopyToClipboard);
            toolStripCopyToClipboard.Image = (Image)Resources.ContextMenuCopyToClipboard;
            toolStripCopyToClipboard.Click += ContextMenu_CopyToClipboard;
            m_contextMenu.Items.Add(toolStripCopyToClipboard);
        }

        #region Event handling

        /// <summary>
        /// Grid selection changed event handler.
        /// Clears the selection to avoid selected cells.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            this.Grid.ClearSelection();
        }

        /// <summary>
        /// Handles the cell mouse enter event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void Grid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == this.Grid.Columns[m_strMeasurementColumnName].Index ||
                    e.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index ||
                    e.ColumnIndex == this.Grid.Columns[m_strPowerSpectrumPlotColumnName].Index)
            {
                this.Grid.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Handles the cell mouse leave event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void Grid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == this.Grid.Columns[m_strMeasurementColumnName].Index ||
                    e.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index ||
                    e.ColumnIndex == this.Grid.Columns[m_strPowerSpectrumPlotColumnName].Index)
            {
                this.Grid.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the activity plot cehckbox checked status changed event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void m_cbxActivityPlot_CheckedChanged(object sender, EventArgs e)
        {
            this.Grid.Columns[m_strActivityPlotColumnName].Visible = m_cbxActivityPlot.Checked;
        }

        /// <summary>
        /// Handles the power spectrum plot cehckbox checked status changed event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void m_cbxPowerSpectrumPlot_CheckedChanged(object sender, EventArgs e)
        {
            this.Grid.Columns[m_strPowerSpectrumPlotColumnName].Visible = m_cbxPowerSpectrumPlot.Checked;
        }

        /// <summary>
        /// Handles the copy to clipboard click event in the contect menu.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void ContextMenu_CopyToClipboard(object sender, EventArgs e)
        {
            // The cell is found again from the cursor position at which the menu was opened.
            Point p = m_ptContextMenuOpened;
            DataGridView.HitTestInfo hit = this.Grid.HitTest(p.X, p.Y);
            DataGridViewImageCell cell = null;
            if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
            {
                cell = this.Grid[hit.ColumnIndex, hit.RowIndex] as DataGridViewImageCell;
            }

            if (cell != null)
            {
                // The thumbnail column holds image cells too, but it gets no menu, so only plot
                // cells reach this point.
                Clipboard.SetImage((Bitmap)cell.Value);
            }
        }

        /// <summary>
        /// Handles the save to file click event in the contect menu.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void ContextMenu_SaveToFile(object sender, EventArgs e)
        {
            Point p = m_ptContextMenuOpened;
            DataGridView.HitTestInfo hit = this.Grid.HitTest(p.X, p.Y);
            DataGridViewImageCell cell = null;
            if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
            {
                cell = this.Grid[hit.ColumnIndex, hit.RowIndex] as DataGridViewImageCell;
            }

            if (cell != null)
            {
                SaveFileDialog dlg = new SaveFileDialog();

                String strName = String.Empty;
                // Any image column other than the activity plot is named as the power spectrum
                // plot.
                if (hit.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index)
                {
                    strName = NZCTxtStrings.ActivityPlot;
                }
                else
                {
                    strName = NZCTxtStrings.PowerSpectrumPlot;
                }

                dlg.FileName = String.Format("{0}.png", strName);
                dlg.Filter = NZCTxtStrings.FilterPNGImageFiles;
                dlg.CheckPathExists = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Save is passed only the file name, so the image format comes from the file
                    // name and not from the filter.
                    Bitmap imageToSave = new Bitmap((Bitmap)cell.Value);
                    imageToSave.Save(dlg.FileName);
                    imageToSave.Dispose();
                }
                dlg.Dispose();
            }
        }

        #endregion //Event handling
    }
}
