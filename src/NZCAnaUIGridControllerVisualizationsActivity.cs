/*
 * Shows a grid of activity measurements for the selected subjects, with one row per acquired
 * measurement. The video file and subject cells span all of a subject's rows, and each row holds a
 * measurement thumbnail and a rendered activity plot image. A single chart control, never placed
 * on a form here, renders every plot: GenerateActivityPlotBitmap sets up its axes and line series,
 * then raises a flag so OnAfterPaint overlays that measurement's bursts, draws the control into a
 * bitmap, and lowers the flag. Clicking an image cell opens a detail dialog. Plot cells carry a
 * context menu that saves or copies the image, and the menu finds its cell by hit-testing the
 * point where it opened.
 */
#region Using directives

using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Base.UI.Properties;
using Melbelor.ZAF.Text;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

#endregion // Using directives

namespace Melbelor.ZAF.Analysis.UI
{
	// ---------------------------------------------------------------

	internal class NZCAnaUIGridControllerVisualizationsActivity : NZCBaseUIGridControllerBase, INPaintCallback
	{
		#region Embedded declarations
		#endregion Embedded declarations

		#region Constants

		/// <summary>
		/// These names serve both to create the columns and to look up cells and column indexes
		/// later, so the two uses must match.
		/// </summary>
		private const string m_strVideoFileColumnName = "VideoFileColumn";
		private const string m_strSubjectColumnName = "SubjectColumn";
		private const string m_strMeasurementColumnName = "MeasurementColumn";
		private const string m_strActivityPlotColumnName = "ActivityPlotColumn";

		#endregion // Constants

		#region Attributes
        private NChartControl m_chartControl;
	    private NLabel m_chartHeaderLabel;
	    /// <summary>
	    /// Pixel size of the chart control, and therefore of every generated plot bitmap.
	    /// </summary>
	    private const int m_iChartControlWidth = 600;
	    private const int m_iChartcontrolHeight = 200;

        /// <summary>
        /// True only while GenerateActivityPlotBitmap is rendering, so burst overlays are painted
        /// only into generated bitmaps and only for m_measurement.
        /// </summary>
        private bool m_bDrawActivityBurstsForMeasurement;
	    private NZCActSActivityMeasurement m_measurement;
		private ContextMenuStrip m_contextMenu;
		/// <summary>
		/// Cursor position in grid client coordinates at the moment the context menu opened; both
		/// menu handlers read it.
		/// </summary>
		private Point m_ptContextMenuOpened;
		#endregion // Attributes

		#region Properties
		#endregion Properties

		#region Construction and destruction
        public NZCAnaUIGridControllerVisualizationsActivity(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface)
			: base(dataGridView, mainInterface, Color.White)
		{
            // The chart must exist before its paint callback is assigned, and the menu before
            // FillGrid, because FillGrid renders plots and attaches the menu to their cells.
            CreateChartControl();
			GenerateContextMenu();

			m_bDrawActivityBurstsForMeasurement = false;
            m_chartControl.Charts[0].OverlayPaintCallback = this;

			Grid.SelectionChanged += new EventHandler(Grid_SelectionChanged);
			Grid.CellMouseEnter += new DataGridViewCellEventHandler(Grid_CellMouseEnter);
			Grid.CellMouseLeave += new DataGridViewCellEventHandler(Grid_CellMouseLeave);
			Grid.CellClick += new DataGridViewCellEventHandler(Grid_CellClick);
            FillGrid();
		}

		private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
            // The row of a subject with no acquired measurement has no Tag and opens nothing.
            if (e.RowIndex >= 0 && Grid.Rows[e.RowIndex].Tag != null)
            {
                // Only the two image columns open the dialog; clicks on the text columns do
                // nothing.
                if (e.ColumnIndex == Grid.Columns[m_strMeasurementColumnName].Index
                        || e.ColumnIndex == Grid.Columns[m_strActivityPlotColumnName].Index)
                {
                    // Each row's Tag holds its measurement, set when the row is filled;
                    // continuation rows of a subject also carry a Tag.
                    NZCActSActivityMeasurement measurement = (NZCActSActivityMeasurement)(Grid.Rows[e.RowIndex].Tag);

                    NZCAnaUIDlgActivityMeasurementDetail dlgActivityMeasurementDetails =
                        new NZCAnaUIDlgActivityMeasurementDetail(MainInterface, measurement);

                    dlgActivityMeasurementDetails.ShowDialog();
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed explicitly here.
                    dlgActivityMeasurementDetails.Dispose();
                }
            }
		}
		#endregion // Construction and destruction

		#region Methods
		protected override void SetupGrid()
		{
			base.SetupGrid();
			// AllCells lets each row grow tall enough for the 200-pixel plot image.
			Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		}

        /// <summary>
        /// Columns appear in this order: video file (fixed width 100), subject, measurement
        /// thumbnail, activity plot.
        /// </summary>
        protected override void CreateColumns()
		{
			// Video file
			AddTextBoxColumn
                (
                    NZCTxtStrings.VideoFile,
                    m_strVideoFileColumnName,
                    true,
                    true,
                    DataGridViewAutoSizeColumnMode.None
                ).Width = 100;

			// Subject
			DataGridViewColumn dgvColumnSubject =
                AddTextBoxColumn
                    (
                        NZCTxtStrings.Subject,
                        m_strSubjectColumnName,
                        true,
                        true
                    );
            dgvColumnSubject.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvColumnSubject.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

			// Measurement
			DataGridViewImageColumn dgvColumnMeasurement =
                AddImageColumn
                    (
                        NZCTxtStrings.Measurement,
                        m_strMeasurementColumnName
                    );
            dgvColumnMeasurement.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvColumnMeasurement.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

			// Activity plot
			DataGridViewImageColumn dgvColumnActivityPlot =
                AddImageColumn
                    (
                        NZCTxtStrings.ActivityPlot,
                        m_strActivityPlotColumnName
                    );
            dgvColumnActivityPlot.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        protected override void FillGrid()
		{
			// Existing rows are cleared so a refill does not duplicate subjects.
			Grid.Rows.Clear();
			int nrOfSubjects;

            // Cast throws InvalidCastException if any selected subject is not an activity subject.
            List<NZCActSActivitySubject> subjectList =
                Experiment.GetDataSelectedSubjects(MeasurementType.Activity, out nrOfSubjects)
                        .Cast<NZCActSActivitySubject>()
                        .ToList<NZCActSActivitySubject>();

			// Load if needed
            foreach (NZCActSActivitySubject subject in subjectList)
			{
                // Measurement data is loaded only for trials that have not loaded it yet, reading
                // from the experiment's activity data folder.
                if (!subject.Trial.IsMeasurementDataLoaded)
				{
					subject.Trial.LoadMeasurementData
						(Experiment.GetTrialMeasurementDataFolder(MeasurementType.Activity));
				}
                AddSubjectToGrid(subject);
			}
		}

        private void AddSubjectToGrid(NZCActSActivitySubject subject)
        {
			// The first row is added unconditionally, so a subject with no acquired measurement
			// still gets one row showing its file and name, with no Tag and no images.
			int iGridIndex = Grid.Rows.Add();
			// The casts require the text columns to hold spanned text cells; otherwise they throw
			// InvalidCastException.
			NZCBaseUISpannedDataGridViewTextBoxCell cellVideoFileName =
				(NZCBaseUISpannedDataGridViewTextBoxCell)Grid.Rows[iGridIndex].Cells[m_strVideoFileColumnName];

			NZCBaseUISpannedDataGridViewTextBoxCell cellSubjectName =
				(NZCBaseUISpannedDataGridViewTextBoxCell)Grid.Rows[iGridIndex].Cells[m_strSubjectColumnName];

            cellVideoFileName.Value = Path.GetFileName(subject.Trial.VideoFilePath);
            cellSubjectName.Value = subject.Name;

			// Counts the rows this subject occupies. The first acquired measurement reuses the
			// first row and each later one adds a row; three measurements with the second not
			// acquired give 2.
			int nRows = 1;
			bool firstMeasurement = true;
			foreach(NZCActSActivityMeasurement measurement in subject.Measurements)
			{
				// Measurements in any other acquisition status are skipped entirely.
				if (measurement.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired)
				{
					if (!firstMeasurement)
					{
						nRows++;
						iGridIndex = Grid.Rows.Add();
					}
					else
					{
						firstMeasurement = false;
					}
					Grid.Rows[iGridIndex].Tag = measurement;

					Grid.Rows[iGridIndex].Cells[m_strMeasurementColumnName].Value =
                        NZCAnaUIUtils.GenerateMeasurementThumbnail(measurement, subject.Trial.VideoWidth);

					Grid.Rows[iGridIndex].Cells[m_strActivityPlotColumnName].Value =
                        GenerateActivityPlotBitmap(measurement);
					// The menu goes only on plot cells that received an image, which the menu
					// handlers rely on.
					Grid.Rows[iGridIndex].Cells[m_strActivityPlotColumnName].ContextMenuStrip = m_contextMenu;
				}
			}
			// Spans are set after the loop, once the row count is known; only the first row's
			// cells carry the span.
			cellVideoFileName.RowSpan = nRows;
			cellSubjectName.RowSpan = nRows;
        }

        private void CreateChartControl()
        {
            m_chartControl = new NChartControl();
            m_chartControl.Size = new System.Drawing.Size(m_iChartControlWidth, m_iChartcontrolHeight);
            m_chartControl.BackgroundStyle.FrameStyle.Visible = false;

            NCartesianChart chart = (NCartesianChart)m_chartControl.Charts[0];
            chart.BoundsMode = BoundsMode.Stretch;
            // The plot area starts 2% from the left and 12% from the top and fills 90% by 86%,
            // leaving room at the top for the header label.
            chart.Location = new NPointL(new NLength(2, NRelativeUnit.ParentPercentage), new NLength(12, NRelativeUnit.ParentPercentage));
            chart.Size = new NSizeL(new NLength(90, NRelativeUnit.ParentPercentage), new NLength(86, NRelativeUnit.ParentPercentage));

            m_chartHeaderLabel = m_chartControl.Labels.AddHeader(string.Empty);
            m_chartHeaderLabel.TextStyle.FontStyle = new NFontStyle("Arial", new NLength(9));
            m_chartHeaderLabel.Location = new NPointL(2, 2);
            m_chartHeaderLabel.ContentAlignment = ContentAlignment.BottomRight;

            // The only series, reused for every plot; GenerateActivityPlotBitmap fetches it as
            // Series[0].
            NLineSeries lineSeries = (NLineSeries)chart.Series.Add(SeriesType.Line);
            lineSeries.DataLabelStyle.Visible = false;
            lineSeries.Legend.Mode = SeriesLegendMode.None;
        }

        /// <summary>
        /// Each call installs fresh scale configurators on both axes, which also discards the fixed
        /// labels added for the previous measurement.
        /// </summary>
        private void SetupChartControl(string strTitle, string strXAxisTitle, string strYAxisTitle)
        {
            m_chartHeaderLabel.Text = strTitle;

            NCartesianChart chart = (NCartesianChart)m_chartControl.Charts[0];
            NLinearScaleConfigurator linearScaleConfigurator = new NLinearScaleConfigurator();
            chart.Axis(StandardAxis.PrimaryX).ScaleConfigurator = linearScaleConfigurator;
            linearScaleConfigurator.Title.Text = strXAxisTitle;

            linearScaleConfigurator = new NLinearScaleConfigurator();
            chart.Axis(StandardAxis.PrimaryY).ScaleConfigurator = linearScaleConfigurator;
            linearScaleConfigurator.Title.Text = strYAxisTitle;
        }

        private Bitmap GenerateActivityPlotBitmap(NZCActSActivityMeasurement measurement)
        {
            SetupChartControl(string.Empty, NZCTxtStrings.ActivityPlotXAxisTitle, NZCTxtStrings.ActivityPlotYAxisTitle);

            NLineSeries lineSeries = (NLineSeries)m_chartControl.Charts[0].Series[0];
            lineSeries.ClearDataPoints();
            // Without X values, points are placed at indexes 0, 1, 2 and so on, so an X position
            // is a frame offset from StartFrame; OnAfterPaint depends on this.
            lineSeries.UseXValues = false;

            NLinearScaleConfigurator scaleConfigurator = (NLinearScaleConfigurator)m_chartControl.Charts[0].Axis(StandardAxis.PrimaryX).ScaleConfigurator;
            scaleConfigurator.AutoLabels = false;
            // With fixed labels, label i names index i, so one label is added per value below.
            scaleConfigurator.LabelGenerationMode = LabelGenerationMode.FixedValues;

            for (int valueIndex = 0; valueIndex < measurement.ActivityValues.Count; valueIndex++)
            {
                // Each label is the timestamp of frame StartFrame + index at the trial's video
                // frame rate.
                scaleConfigurator.Labels.Add(
                    NZCBaseUIUtils.ConvertFrameNumberToTimeStampString(
                        measurement.StartFrame + valueIndex,
                        measurement.Subject.Trial.VideoFrameRate
                    )
                );

                // When the measurement starts at frame 0, index 0 gets DBNull.Value and no point
                // is drawn there, though its label is still added.
                if ((measurement.StartFrame == 0) && (valueIndex == 0))
                {
                    lineSeries.Values.Add(DBNull.Value);
                }
                else
                {
                    lineSeries.Values.Add(measurement.ActivityValues[valueIndex]);
                }
            }

            // Onset and offset threshold lines come from the experiment's activity settings.
            NZCBaseUIPlotUtils.SetActivityPlotThresholdValue
                (m_chartControl, ThresholdLineType.OnsetThreshold, MainInterface.Experiment.ActivitySettings.ActivityOnsetThreshold);
            NZCBaseUIPlotUtils.SetActivityPlotThresholdValue
                (m_chartControl, ThresholdLineType.OffsetThreshold, MainInterface.Experiment.ActivitySettings.ActivityOffsetThreshold);

            // Both fields must be set before rendering, because OnAfterPaint reads them during the
            // paint triggered inside GenerateChartControlBitmap.
            m_bDrawActivityBurstsForMeasurement = true;
            m_measurement = measurement;

            Bitmap result = GenerateChartControlBitmap();

            // Resetting the flag keeps later paints free of burst overlays.
            m_bDrawActivityBurstsForMeasurement = false;

            return result;
        }

        private Bitmap GenerateChartControlBitmap()
        {
            // DrawToBitmap copies the control at its fixed size into a new bitmap of the same
            // size. The caller owns the returned bitmap, and here it is stored in a grid cell.
            m_chartControl.Refresh();

            Bitmap result = new Bitmap(m_chartControl.Width, m_chartControl.Height);
            m_chartControl.DrawToBitmap(result, new Rectangle(0, 0, result.Width, result.Height));

            return result;
        }

		private void GenerateContextMenu()
		{
			m_contextMenu = new ContextMenuStrip();
			// Converts the screen cursor position to grid coordinates when the menu opens, before
			// either item is clicked.
			m_contextMenu.Opening += (sender, e) => m_ptContextMenuOpened = Grid.PointToClient(Cursor.Position);

			ToolStripMenuItem saveToFileMenuItem = new ToolStripMenuItem(NZCTxtMessages.ContextMenuSaveToFile);
            saveToFileMenuItem.Image = global::Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuSaveToFile;
			saveToFileMenuItem.Click += new EventHandler(ContextMenu_SaveToFile);
			m_contextMenu.Items.Add(saveToFileMenuItem);

			ToolStripMenuItem copyToClipboardMenuItem = new ToolStripMenuItem(NZCTxtMessages.ContextMenuCopyToClipboard);
            copyToClipboardMenuItem.Image = global::Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuCopyToClipboard;
			copyToClipboardMenuItem.Click += new EventHandler(ContextMenu_CopyToClipboard);
			m_contextMenu.Items.Add(copyToClipboardMenuItem);
		}
		#endregion // Methods

		#region Event handlers
		private void Grid_SelectionChanged(object sender, EventArgs e)
		{
			// Selection is cleared on every change, so the grid never shows a selection.
			Grid.ClearSelection();
		}

		private void Grid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			// The hand cursor marks the clickable image columns; Grid_CellMouseLeave restores the
			// default for the same columns.
			if((e.ColumnIndex == Grid.Columns[m_strMeasurementColumnName].Index) ||
				(e.ColumnIndex == Grid.Columns[m_strActivityPlotColumnName].Index)
				)
			{
				Grid.Cursor = Cursors.Hand;
			}
		}

		private void Grid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			if ((e.ColumnIndex == Grid.Columns[m_strMeasurementColumnName].Index) ||
				(e.ColumnIndex == Grid.Columns[m_strActivityPlotColumnName].Index)
				)
			{
				Grid.Cursor = Cursors.Default;
			}
		}

		private void ContextMenu_CopyToClipboard(object sender, EventArgs e)
		{
			// The menu has no direct link to its cell, so the target cell is found by hit-testing
			// the cursor position at which the menu was opened.
			Point gridPt = m_ptContextMenuOpened;
			// The menu hangs only on plot cells, so the opening point normally hits an image cell,
			// as the cast on the next line requires.
			DataGridView.HitTestInfo hitInfo = Grid.HitTest(gridPt.X, gridPt.Y);
			DataGridViewImageCell plotImageCell = (DataGridViewImageCell)Grid[hitInfo.ColumnIndex, hitInfo.RowIndex];
			if (plotImageCell != null)
			{
				Clipboard.SetImage((Bitmap)plotImageCell.Value);
			}
		}

		private void ContextMenu_SaveToFile(object sender, EventArgs e)
		{
			Point gridPt = m_ptContextMenuOpened;
			DataGridView.HitTestInfo hitInfo = Grid.HitTest(gridPt.X, gridPt.Y);
			DataGridViewImageCell plotImageCell = (DataGridViewImageCell)Grid[hitInfo.ColumnIndex, hitInfo.RowIndex];
			
            if (plotImageCell != null)
			{
                SaveFileDialog sfd = new SaveFileDialog();
                // The suggested file name is the localized activity-plot text with a .png
                // extension.
                sfd.FileName = string.Format("{0}.png", NZCTxtStrings.ActivityPlot);
                sfd.Filter = NZCTxtStrings.FilterPNGImageFiles;
                sfd.CheckPathExists = true;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // A copy is saved and then disposed, leaving the cell's own bitmap untouched.
                    Bitmap bmp = new Bitmap((Bitmap)plotImageCell.Value);
                    bmp.Save(sfd.FileName);
                    bmp.Dispose();
                }
                sfd.Dispose();
			}
		}
		#endregion // Event handlers

        #region INPaintCallback implementation
        public void OnBeforePaint(NPanel panel, NPanelPaintEventArgs eventArgs)
        {
        }

        /// <summary>
        /// For each burst of m_measurement, paints a translucent red band over the full plot
        /// height, spanning the burst's frames.
        /// </summary>
        public void OnAfterPaint(NPanel panel, NPanelPaintEventArgs eventArgs)
        {
            if (m_bDrawActivityBurstsForMeasurement)
            {
                NChart chart = m_chartControl.Charts[0];
                NScale2DToViewTransformation t = new NScale2DToViewTransformation(m_chartControl.View.Context, chart,
                    (int)StandardAxis.PrimaryX, (int)StandardAxis.PrimaryY);

                if (m_measurement != null)
                {
                    foreach (Tuple<long, long> burstTuple in m_measurement.Bursts)
                    {
                        NPointF ptBurstStart = new NPointF();
                        NPointF ptBurstEnd = new NPointF();

                        // Item1 is the burst's first frame and Item2 is treated as its frame
                        // count. With StartFrame 100 and burst (130, 5), the band runs from index
                        // 30 to index 34.
                        long lBurstStartFrameNr = burstTuple.Item1 - m_measurement.StartFrame;
                        long lBurstEndFrameNr = lBurstStartFrameNr + burstTuple.Item2 - 1;

                        // Converts scale coordinates to view pixels; only X is used, so the Y
                        // value of 0 has no effect.
                        t.Transform(
                            new NVector2DD(lBurstStartFrameNr, 0),
                            ref ptBurstStart
                        );
                        t.Transform(
                            new NVector2DD(lBurstEndFrameNr, 0),
                            ref ptBurstEnd
                        );

                        // The rectangle starts at the plot area's top and is as tall as the plot
                        // area; its width is end minus start, so a one-frame burst has zero width.
                        eventArgs.Graphics.PaintRectangle(
                            new NColorFillStyle(Color.FromArgb(60, Color.Red)),
                            new NStrokeStyle(Color.Transparent),
                            new NRectangleF(
                                ptBurstStart.X,
                                chart.PlotArea.RightTop.Y,
                                ptBurstEnd.X - ptBurstStart.X,
                                chart.PlotArea.Height
                            )
                        );
                    }
                }
            }
        }
        #endregion INPaintCallback implementation
    }
}
