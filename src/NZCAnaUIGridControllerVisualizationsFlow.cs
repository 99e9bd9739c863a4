using System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Flow.Service.DataClasses;
using Melbelor.ZAF.Text;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

namespace Melbelor.ZAF.Analysis.UI
{
	/// <summary>
	/// Controls the grid view on the Visualization view in Analysis for Flow experiments
	/// </summary>
	class NZCAnaUIGridControllerVisualizationsFlow : NZCBaseUIGridControllerBase
	{
		#region Private constants

		/// <summary>
		/// Columns and cells are looked up by these names, so they must match the names used in
		/// CreateColumns.
		/// </summary>
		private const string	m_strVideoFileColumnName   = "VideoFileColumn";
		private const string	m_strSubjectColumnName     = "SubjectColumn";
		private const string	m_strMeasurementColumnName = "MeasurementColumn";
		private const string	m_strActivityPlotColumnName = "ActivityPlotColumn";

		#endregion Private constants

		#region Private attributes

		/// <summary>
		/// The chart control that is necessary to generate the activity plot bitmap.
		/// </summary>
		private NChartControl	m_chartControl;

		/// <summary>
		/// Reference to the header label at the top of the chart control. This is here to avoid unnecessary
		/// casting every time the header of the chart control changes (which happens for every measurement
		/// in general).
		/// </summary>
		private NLabel			m_chartHeaderLabel;

		/// <summary>
		/// Every activity plot bitmap is this size. Rows size to their content, so each measurement
		/// row is at least this tall.
		/// </summary>
		private const int		m_iChartControlWidth  = 600;
		private const int		m_iChartcontrolHeight = 200;

		/// <summary>
		/// The context menu for the activity plot column
		/// </summary>
		private ContextMenuStrip	m_contextMenu;

		/// <summary>
		/// Where the context menu was opened, in grid coordinates: the menu handlers hit-test it
		/// to find the plot cell.
		/// </summary>
		private Point				m_ptContextMenuOpened;

		#endregion Private attributes

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataGridView">Reference to the grid view to initialize</param>
		/// <param name="mainInterface">Reference to the main interface</param>
		public NZCAnaUIGridControllerVisualizationsFlow( DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) : 
					base( dataGridView, mainInterface, Color.White)
		{
			// Create the chart control needed to create the activity plot bitmap
			CreateChartControl();

			// Must run before FillGrid, since AddSubjectToGrid attaches m_contextMenu to each
			// activity plot cell.
			GenerateContextMenu();

			// Hook in to grid events
			this.Grid.SelectionChanged += new EventHandler( Grid_SelectionChanged);
			this.Grid.CellMouseEnter += new DataGridViewCellEventHandler( Grid_CellMouseEnter);
			this.Grid.CellMouseLeave += new DataGridViewCellEventHandler( Grid_CellMouseLeave);
			this.Grid.CellClick += new DataGridViewCellEventHandler(Grid_CellClick);

			// Do the initial fill of the grid
			FillGrid();
		}

		#region Grid event handlers

		private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{ 
			// Row index -1 is the column header row, so header clicks open nothing, and neither
			// does the row of a subject with no valid measurement, which has no Tag.
			if(e.RowIndex >= 0 && this.Grid.Rows[e.RowIndex].Tag != null)
			{
				// Only the thumbnail and plot columns open the modal details dialog, the same
				// columns that show the hand cursor.
				if(e.ColumnIndex == this.Grid.Columns[m_strMeasurementColumnName].Index 
					|| e.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index)
				{
					NZCFlwSFlowMeasurement flowMeasurment = 
						(NZCFlwSFlowMeasurement)this.Grid.Rows[e.RowIndex].Tag;
					NZCAnaUIDlgFlowMeasurementDetail flowMeasurementDetailDlg = 
						new NZCAnaUIDlgFlowMeasurementDetail(this.MainInterface, flowMeasurment);
					flowMeasurementDetailDlg.ShowDialog();
					flowMeasurementDetailDlg.Dispose();
				}
			}
		}

		/// <summary>
		/// Setup the grid layout
		/// </summary>
		protected override void SetupGrid()
		{
			base.SetupGrid ();
			// Rows grow to fit the thumbnail and plot images.
			this.Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		}

		/// <summary>
		/// Create the columns in the grid
		/// </summary>
		protected override void CreateColumns()
		{
			// Fixed 100 px width, not auto-sized.
			DataGridViewColumn column = AddTextBoxColumn( NZCTxtStrings.VideoFile, m_strVideoFileColumnName, true, true, DataGridViewAutoSizeColumnMode.None);
			// Set the correct width
			column.Width = 100;

			DataGridViewColumn subjectColumn = AddTextBoxColumn( NZCTxtStrings.Subject, m_strSubjectColumnName, true, true);
			subjectColumn.HeaderCell.Style.Alignment =	DataGridViewContentAlignment.MiddleCenter;
			subjectColumn.DefaultCellStyle.Alignment =	DataGridViewContentAlignment.MiddleCenter;
			DataGridViewImageColumn measurementColumn = AddImageColumn( NZCTxtStrings.Measurement, m_strMeasurementColumnName);
			measurementColumn.HeaderCell.Style.Alignment =	DataGridViewContentAlignment.MiddleCenter;
			measurementColumn.DefaultCellStyle.Alignment =	DataGridViewContentAlignment.MiddleCenter;
			DataGridViewColumn activityPlot = AddImageColumn( NZCTxtStrings.ActivityPlot, m_strActivityPlotColumnName);
			activityPlot.HeaderCell.Style.Alignment =	DataGridViewContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Fill the grid
		/// </summary>
		protected override void FillGrid()
		{
			// First clear the grid
			this.Grid.Rows.Clear();

			int iDummy = 0;
			// The out value is not used. Every subject returned for the flow measurement must be
			// a flow subject, or the cast throws while the loop enumerates.
			IEnumerable<NZCFlwSFlowSubject> subjects = this.Experiment.GetDataSelectedSubjects(MeasurementType.Flow, out iDummy)
				.Cast<NZCFlwSFlowSubject>();
			foreach (NZCFlwSFlowSubject subject in subjects)
			{
				// Make sure to load the measurement data for the trial
				if (subject.Trial.IsMeasurementDataLoaded == false)
				{
					// Loaded only when not yet loaded, so filling the grid again does not reload a
					// trial.
					subject.Trial.LoadMeasurementData(
						Experiment.GetTrialMeasurementDataFolder(MeasurementType.Flow));
				}

				// Add the subject to the grid
				AddSubjectToGrid(subject);
			}
		}

		#endregion Grid event handlers

		#region Private helper methods

		/// <summary>
		/// Add the given subject to the grid
		/// </summary>
		/// <param name="subject">The subject to add</param>
		private void AddSubjectToGrid(NZCFlwSFlowSubject subject)
		{
			// Add a grid row for this subject
			int iRow = this.Grid.Rows.Add();

			// Get references to the Video file and Subject cells
			NZCBaseUISpannedDataGridViewTextBoxCell cellVideoFile = 
				(NZCBaseUISpannedDataGridViewTextBoxCell) this.Grid.Rows[iRow].Cells[m_strVideoFileColumnName];
			// The cast assumes these columns hold spanned text box cells, which is what makes
			// RowSpan available.
			NZCBaseUISpannedDataGridViewTextBoxCell cellSubject = 
				(NZCBaseUISpannedDataGridViewTextBoxCell) this.Grid.Rows[iRow].Cells[m_strSubjectColumnName];

			// Set the Video file and subject name
			cellVideoFile.Value = Path.GetFileName( subject.Trial.VideoFilePath);
			cellSubject.Value	= subject.Name;

			// Next, add the measurements, but first set the row span to 1
			int iRowSpan = 1;
			bool bFirstRun = true;
			foreach (NZCFlwSFlowMeasurement measurement in subject.Measurements)
			{
				// Only include valid measurements
				if( measurement.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired)
				{
					// The first valid measurement reuses the row made for the subject, and each
					// further one adds a row and widens the span. Three valid measurements give
					// three rows and a span of 3. With none valid, the single row keeps a null
					// Tag, empty image cells and a span of 1.
					if ( bFirstRun == false)
					{
						// Increase the rowspan
						++iRowSpan;

						// Add a new row for every measurement in this experiment but the first
						iRow = this.Grid.Rows.Add();
					}
					else
					{
						bFirstRun = false;
					}

					// Put the measurement in the tag field so we can refer to it easily later
					this.Grid.Rows[iRow].Tag = measurement;
	
					// Create a thumbnail for the measurement
					this.Grid.Rows[iRow].Cells[m_strMeasurementColumnName].Value = 
						NZCAnaUIUtils.GenerateMeasurementThumbnail( measurement, subject.Trial.VideoWidth);

					// Create the bitmap for the activity plot
					this.Grid.Rows[iRow].Cells[m_strActivityPlotColumnName].Value = 
						GenerateActivityPlotBitmap( measurement);
					// Only plot cells get the menu, so both menu handlers expect an image cell
					// where the menu was opened.
					this.Grid.Rows[iRow].Cells[m_strActivityPlotColumnName].ContextMenuStrip = this.m_contextMenu;
				}
			}

			// Set the rowspan on the video file and subject cell
			cellVideoFile.RowSpan = iRowSpan;
			// The span is known only after counting the valid measurements, so it is set last. The
			// video file and subject cells then cover all of the subject's rows.
			cellSubject.RowSpan   = iRowSpan;
		}

		/// <summary>
		/// Create the chart control to display the activity plots
		/// </summary>
		private void CreateChartControl()
		{
			// Create the chart control
			m_chartControl = new NChartControl();

			// Give it a size
			m_chartControl.Size = new Size( m_iChartControlWidth, m_iChartcontrolHeight);

			// We don't want a frame around it
			m_chartControl.BackgroundStyle.FrameStyle.Visible = false;

			// Get the cartesian chart that is available by default
			NCartesianChart chart = (NCartesianChart) m_chartControl.Charts[0];

			// Setup the position and size of the chart
			chart.BoundsMode = BoundsMode.Stretch;
			// Sizes are in percent of the control. At 600 x 200 the chart starts 12 px from the
			// left and 24 px from the top, leaving room for the header.
			chart.Location = new NPointL( new NLength( 2, NRelativeUnit.ParentPercentage), 
				new NLength( 12, NRelativeUnit.ParentPercentage));
			// At 600 x 200 this is 540 x 172 px.
			chart.Size = new NSizeL( new NLength( 90, NRelativeUnit.ParentPercentage), 
				new NLength( 86, NRelativeUnit.ParentPercentage));

			// Setup the header label
			m_chartHeaderLabel = m_chartControl.Labels.AddHeader( string.Empty);
			// Font must be 9 points Arial
			m_chartHeaderLabel.TextStyle.FontStyle = new NFontStyle( "Arial", new NLength(9));
			m_chartHeaderLabel.Location = new NPointL(2,2);
			m_chartHeaderLabel.ContentAlignment = ContentAlignment.BottomRight;

			// Create lineseries with the default options
			NLineSeries lineseries1 = (NLineSeries)chart.Series.Add( SeriesType.Line);
			lineseries1.DataLabelStyle.Visible = false;
			lineseries1.Legend.Mode = SeriesLegendMode.None;
		}

		/// <summary>
		/// This method sets up the chart control settings that change per bitmap that is to be generated. It
		/// is in a separate method so you don't need to destroy and instantiate the chartcontrol before
		/// every generation.
		/// </summary>
		/// <param name="strTitle">The title of the chart</param>
		/// <param name="strXAxisTitle">The title of the X-axis</param>
		/// <param name="strYAxisTitle">The title of the Y-axis</param>
		private void SetupChartControl( string strTitle, string strXAxisTitle, string strYAxisTitle)
		{
			// Set the header of the chart
			m_chartHeaderLabel.Text = strTitle;

			// Get a reference to the chart
			NCartesianChart chart = (NCartesianChart) m_chartControl.Charts[0];

			// Get reference to the X- and Yaxis and set their titles
			NLinearScaleConfigurator scaleConfigurator = new NLinearScaleConfigurator();
			// A new configurator replaces the previous one, which drops the custom labels of the
			// last measurement. GenerateActivityPlotBitmap relies on this: it casts the X-axis
			// configurator to NLinearScaleConfigurator and appends labels to an empty list, so it
			// must call this method first.
			chart.Axis(StandardAxis.PrimaryX).ScaleConfigurator = scaleConfigurator;
			scaleConfigurator.Title.Text = strXAxisTitle;

			scaleConfigurator = new NLinearScaleConfigurator();
			chart.Axis(StandardAxis.PrimaryY).ScaleConfigurator = scaleConfigurator;
			scaleConfigurator.Title.Text = strYAxisTitle;
		}

		/// <summary>
		/// Generate a bitmap that contains a ctivity plot for the given measurement
		/// </summary>
		/// <param name="measurement">The measurement to plot</param>
		private Bitmap GenerateActivityPlotBitmap( NZCFlwSFlowMeasurement measurement)
		{
			// Setup the chartcontrol according to the measurement
			SetupChartControl( string.Empty, NZCTxtStrings.ActivityPlotXAxisTitle, NZCTxtStrings.ActivityPlotYAxisTitle);

			// Get reference to the line series
			NLineSeries lineSeries = (NLineSeries) m_chartControl.Charts[0].Series[0];
			// Clear the old datapoints
			lineSeries.ClearDataPoints();

			// Make sure the X-values are generated by the control, not read from the data
			lineSeries.UseXValues = false;

			// Get a reference to the scaleconfigurator of the X-axis
			NLinearScaleConfigurator xAxisScaleConfigurator = (NLinearScaleConfigurator) 
				m_chartControl.Charts[0].Axis(StandardAxis.PrimaryX).ScaleConfigurator;
			// Set the autolabels to false
			xAxisScaleConfigurator.AutoLabels = false;
			// Use custom labels
			xAxisScaleConfigurator.LabelGenerationMode = LabelGenerationMode.Custom;

			// One X label and one value per activity sample. Label i is the time of frame
			// StartFrame + i at the trial frame rate: StartFrame 50 and i = 3 gives the time stamp
			// of frame 53. No activity values gives a plot with no points.
			for (int i=0; i<measurement.ActivityValues.Count; i++)
			{
				// Add the label to the labelscale
				xAxisScaleConfigurator.Labels.Add( NZCBaseUIUtils.ConvertFrameNumberToTimeStampString( 
					measurement.StartFrame + i, measurement.Subject.Trial.VideoFrameRate));

				// Hack: make sure the line series starts at zero (smallest possible value)
				if ( measurement.StartFrame == 0 && i == 0)
				{
					// The first point is left empty rather than skipped, so the series still holds
					// one entry per X label and labels stay aligned with values by index.
					lineSeries.Values.Add( DBNull.Value);
				}
				else
				{
					// Add the activity values to the lineseries
					lineSeries.Values.Add( measurement.ActivityValues[i]);
				}
			}

			// Generate the bitmap and return it
			return GenerateChartControlBitmap();
		}

		/// <summary>
		/// Generate a bitmap from the chart control
		/// </summary>
		/// <returns>The bitmap</returns>
		private Bitmap GenerateChartControlBitmap()
		{
			// Redraw with the series and labels just set before copying the control into the
			// bitmap.
			m_chartControl.Refresh();

			// Create a canvas (Bitmap) big enough to contain the chart control
			Bitmap imgCanvas = new Bitmap( m_chartControl.Width, m_chartControl.Height);

			// Draw the control to the bitmap
			m_chartControl.DrawToBitmap( imgCanvas, new Rectangle(0, 0, imgCanvas.Width, imgCanvas.Height));

			// A new bitmap every call. The one chart control is reused for all rows, so each cell
			// keeps its own snapshot.
			return imgCanvas;
		}

		#endregion Private helper methods

		#region Context menu related code

		/// <summary>
		/// One menu, save to file and then copy to clipboard, shared by every activity plot cell.
		/// </summary>
		private void GenerateContextMenu()
		{
			this.m_contextMenu = new ContextMenuStrip();
			this.m_contextMenu.Opening += (sender, e) => m_ptContextMenuOpened = this.Grid.PointToClient(Cursor.Position);
			ToolStripMenuItem copyToClipboard = new ToolStripMenuItem(NZCTxtMessages.ContextMenuSaveToFile);
			copyToClipboard.Image = Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuSaveToFile;
			copyToClipboard.Click +=new EventHandler(ContextMenu_SaveToFile);
			this.m_contextMenu.Items.Add(copyToClipboard);

			copyToClipboard = new ToolStripMenuItem(NZCTxtMessages.ContextMenuCopyToClipboard);
			copyToClipboard.Image = Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuCopyToClipboard;
			copyToClipboard.Click +=new EventHandler(ContextMenu_CopyToClipboard);
			this.m_contextMenu.Items.Add(copyToClipboard);
		}

		#endregion

		#region Overrides

		private void Grid_SelectionChanged( object sender, EventArgs e)
		{
			// Clearing on every change means no row ever shows as selected.
			this.Grid.ClearSelection();
		}

		private void Grid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			if(e.ColumnIndex == this.Grid.Columns[m_strMeasurementColumnName].Index 
				|| e.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index)
			{
				this.Grid.Cursor = Cursors.Hand;
			}
		}

		private void Grid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			// Restores the cursor only when leaving the two clickable columns set in
			// Grid_CellMouseEnter.
			if(e.ColumnIndex == this.Grid.Columns[m_strMeasurementColumnName].Index 
				|| e.ColumnIndex == this.Grid.Columns[m_strActivityPlotColumnName].Index)
			{
				this.Grid.Cursor = Cursors.Default;
			}
		}

		#endregion Overrides

		#region Context menu events

		private void ContextMenu_CopyToClipboard(object sender, EventArgs e)
		{
			// The cell is found by hit-testing the cursor position at which the menu was opened.
			Point p = m_ptContextMenuOpened;
			DataGridView.HitTestInfo hit = Grid.HitTest(p.X, p.Y);
			DataGridViewImageCell curCell = (DataGridViewImageCell) this.Grid[hit.ColumnIndex, hit.RowIndex];
			if(curCell !=null)
			{
				Clipboard.SetImage((Bitmap)curCell.Value);
			}
		}

		private void ContextMenu_SaveToFile(object sender, EventArgs e)
		{
			Point p = m_ptContextMenuOpened;
			DataGridView.HitTestInfo hit = Grid.HitTest(p.X, p.Y);
			DataGridViewImageCell curCell = (DataGridViewImageCell) this.Grid[hit.ColumnIndex, hit.RowIndex];
			if(curCell !=null)
			{
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.FileName = string.Format("{0}.png", NZCTxtStrings.ActivityPlot);
				sfd.Filter = NZCTxtStrings.FilterPNGImageFiles;
				sfd.CheckPathExists = true;

				if ( sfd.ShowDialog() == DialogResult.OK)
				{
					// Saves a copy, so the bitmap shown in the grid is left untouched.
					Bitmap b = new Bitmap((Bitmap)curCell.Value);
					b.Save( sfd.FileName);
					b.Dispose();
				}
				sfd.Dispose();
				
			}
		}

		#endregion Context menu events
	}
}
