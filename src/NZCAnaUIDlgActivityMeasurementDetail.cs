/*
 * Shows one activity measurement in a dialog: its video frame range with the measured region
 * outlined in yellow, and below it an activity chart with onset and offset threshold lines. The
 * constructor must run InitializeComponent first, since every control it configures is created
 * there, and GenerateContextMenu before the menu is attached to the chart. The measurement field
 * is set once in the constructor and later read by the video paint handler on every repaint. The
 * chart's context menu exports the chart as a PNG file or copies it to the clipboard as a bitmap.
 */
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Activity.UI;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
	public class NZCAnaUIDlgActivityMeasurementDetail : Form
	{
		/// <summary>
		/// Created in GenerateContextMenu rather than through the designer container, so Dispose
		/// releases it separately.
		/// </summary>
		private ContextMenuStrip m_contextMenu;

		/// <summary>
		/// Read by the paint handler on every repaint of the video picture, so it must be set
		/// before the first paint.
		/// </summary>
		private NZCActSActivityMeasurement m_measurement;

		private NZCActUIActivityPlotHairlineAndBurstsPaintCallback m_paintCallback;

		private Button closeButton;

		private TableLayoutPanel tableLayoutPanel1;

		private NZCBaseUICtrlVideo videoControl;

		private NChartControl activityChartControl;

		private IContainer components;

		/// <summary>
		/// Opens on the measurement's first frame, with its trial selected as the active activity
		/// trial.
		/// </summary>
		public NZCAnaUIDlgActivityMeasurementDetail(NZIBaseUIMainInterface mainInterface, NZCActSActivityMeasurement measurement)
		{
			// Creates the controls used by every later line.
			this.InitializeComponent();
			this.GenerateContextMenu();
			this.m_measurement = measurement;
			StringBuilder title = new StringBuilder();
			title.Append(Path.GetFileName(this.m_measurement.Subject.Trial.VideoFilePath));
			title.Append(NZCTxtStrings.SpacedHyphen);
			title.Append(this.m_measurement.Subject.Name);
			title.Append(NZCTxtStrings.SpacedHyphen);
			title.Append(this.m_measurement.Name);
			base.Text = title.ToString();
			// Changes the experiment-wide active trial on the main interface, not just this
			// dialog's state.
			mainInterface.Experiment.SelectActiveActivityTrial(this.m_measurement.Subject.Trial);
			this.videoControl.SetVideoFileSource(mainInterface.VideoFileSource);
			this.videoControl.MinimumControlWidth = 600;
			// Keeps the chart below the video exactly as wide as the video control.
			this.videoControl.SizeChanged += new EventHandler(videoControl_SizeChanged);
			// Scales the video to a 500-pixel display width, the chart's designer width; for
			// example, a 1000-pixel-wide video gives a zoom of 0.5.
			this.videoControl.ZoomFactor = 500.0 / Convert.ToDouble(mainInterface.VideoFileSource.VideoWidth);
			this.videoControl.PictureBox.Paint += new PaintEventHandler(videoControl_PictureBoxPaint);
			this.videoControl.SetRange(this.m_measurement.StartFrame, this.m_measurement.StopFrame);
			// The video source is shared through the main interface, so this moves its current
			// frame to the measurement's first frame.
			mainInterface.VideoFileSource.JumpFrame(this.m_measurement.StartFrame);
			NZCBaseUIPlotUtils.SetupActivityPlot(this.activityChartControl);
			NZCBaseUIPlotUtils.SetActivityPlotThresholdValue(this.activityChartControl, ThresholdLineType.OnsetThreshold, mainInterface.Experiment.ActivitySettings.ActivityOnsetThreshold);
			NZCBaseUIPlotUtils.SetActivityPlotThresholdValue(this.activityChartControl, ThresholdLineType.OffsetThreshold, mainInterface.Experiment.ActivitySettings.ActivityOffsetThreshold);
			NZCBaseUIPlotUtils.FillActivityPlot(this.activityChartControl, this.m_measurement, this.m_measurement.ActivityValues);
			// The overlay callback draws on top of the chart and is given both the chart and the
			// shared video source.
			this.m_paintCallback = new NZCActUIActivityPlotHairlineAndBurstsPaintCallback(this.activityChartControl, mainInterface.VideoFileSource);
			this.m_paintCallback.SetMeasurement(this.m_measurement);
			this.activityChartControl.Charts[0].OverlayPaintCallback = this.m_paintCallback;
			this.activityChartControl.ContextMenuStrip = this.m_contextMenu;
		}

		private void GenerateContextMenu()
		{
			this.m_contextMenu = new ContextMenuStrip();
			ToolStripMenuItem item = new ToolStripMenuItem(NZCTxtMessages.ContextMenuSaveToFile);
			item.Image = Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuSaveToFile;
			item.Click += new EventHandler(ContextMenu_SaveToFile);
			this.m_contextMenu.Items.Add(item);
			item = new ToolStripMenuItem(NZCTxtMessages.ContextMenuCopyToClipboard);
			item.Image = Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuCopyToClipboard;
			item.Click += new EventHandler(ContextMenu_CopyToClipboard);
			this.m_contextMenu.Items.Add(item);
		}

		private void videoControl_SizeChanged(object sender, EventArgs e)
		{
			this.activityChartControl.Width = this.videoControl.Width;
		}

		private void videoControl_PictureBoxPaint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn until the picture box has a frame image.
			if (this.videoControl.PictureBox.Image == null)
			{
				return;
			}
			switch (this.m_measurement.ShapeType)
			{
			case ShapeType.Rectangle:
			{
				// Both corners are translated from video to picture-box coordinates before width
				// and height are taken, so the outline follows the zoom.
				Point upperLeft = this.videoControl.TranslatePoint(new Point(this.m_measurement.ShapeBounds.Left, this.m_measurement.ShapeBounds.Top));
				Point lowerRight = this.videoControl.TranslatePoint(new Point(this.m_measurement.ShapeBounds.Right, this.m_measurement.ShapeBounds.Bottom));
				e.Graphics.DrawRectangle(Pens.Yellow, upperLeft.X, upperLeft.Y, lowerRight.X - upperLeft.X, lowerRight.Y - upperLeft.Y);
				break;
			}
			// Circles reuse the ellipse drawing, inscribed in the shape's bounds.
			case ShapeType.Circle:
			case ShapeType.Ellipse:
			{
				Point upperLeft = this.videoControl.TranslatePoint(new Point(this.m_measurement.ShapeBounds.Left, this.m_measurement.ShapeBounds.Top));
				Point lowerRight = this.videoControl.TranslatePoint(new Point(this.m_measurement.ShapeBounds.Right, this.m_measurement.ShapeBounds.Bottom));
				e.Graphics.DrawEllipse(Pens.Yellow, upperLeft.X, upperLeft.Y, lowerRight.X - upperLeft.X, lowerRight.Y - upperLeft.Y);
				break;
			}
			case ShapeType.Polygon:
			{
				// A polygon is drawn through its translated points; the path is disposed after
				// drawing.
				GraphicsPath graphicsPath = new GraphicsPath();
				List<Point> points = new List<Point>();
				foreach (Point shapePoint in this.m_measurement.ShapePoints)
				{
					points.Add(this.videoControl.TranslatePoint(shapePoint));
				}
				graphicsPath.AddPolygon(points.ToArray());
				e.Graphics.DrawPath(Pens.Yellow, graphicsPath);
				graphicsPath.Dispose();
				break;
			}
			// Any other shape type draws no outline.
			default:
				break;
			}
		}

		private void ContextMenu_SaveToFile(object sender, EventArgs e)
		{
			// The menu is attached only to the activity chart, so its source control can be cast
			// to a chart.
			NChartControl chart = (NChartControl)this.m_contextMenu.SourceControl;
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = $"{NZCTxtStrings.ActivityPlot}.png";
			saveFileDialog.Filter = NZCTxtStrings.FilterPNGImageFiles;
			saveFileDialog.CheckPathExists = true;
			// The file is written only on OK; the dialog is disposed either way.
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				chart.ImageExporter.SaveToFile(saveFileDialog.FileName, new NPngImageFormat());
			}
			saveFileDialog.Dispose();
		}

		private void ContextMenu_CopyToClipboard(object sender, EventArgs e)
		{
			NChartControl chart = (NChartControl)this.m_contextMenu.SourceControl;
			chart.ImageExporter.CopyToClipboard(new NBitmapImageFormat());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			if (disposing)
			{
				// The context menu is not held in the components container, so it is released
				// here.
				this.m_contextMenu.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: video, chart and Close button are stacked in one column, and the Close
		/// button is also the cancel button, so Escape closes the dialog with an OK result.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NZCAnaUIDlgActivityMeasurementDetail));
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.videoControl = new NZCBaseUICtrlVideo();
			this.activityChartControl = new NChartControl();
			this.closeButton = new Button();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.videoControl, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.activityChartControl, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.closeButton, 0, 2);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(681, 543);
			this.tableLayoutPanel1.TabIndex = 0;
			this.videoControl.AutoSize = true;
			this.videoControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.videoControl.BorderStyle = BorderStyle.FixedSingle;
			this.videoControl.Location = new Point(3, 3);
			this.videoControl.MinimumControlWidth = 0;
			this.videoControl.Name = "videoControl";
			this.videoControl.Size = new System.Drawing.Size(292, 300);
			this.videoControl.TabIndex = 1;
			this.videoControl.ZoomFactor = 1.0;
			this.activityChartControl.AutoRefresh = false;
			this.activityChartControl.BackColor = SystemColors.Control;
			this.activityChartControl.InputKeys = new Keys[0];
			this.activityChartControl.Location = new Point(3, 309);
			this.activityChartControl.Name = "activityChartControl";
			this.activityChartControl.Size = new System.Drawing.Size(500, 175);
			this.activityChartControl.State = (NState)resources.GetObject("activityChartControl.State");
			this.activityChartControl.TabIndex = 2;
			this.activityChartControl.Text = "nChartControl1";
			this.closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.closeButton.DialogResult = DialogResult.OK;
			this.closeButton.Location = new Point(596, 510);
			this.closeButton.Margin = new Padding(10);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			base.CancelButton = this.closeButton;
			base.ClientSize = new System.Drawing.Size(681, 543);
			base.Controls.Add(this.tableLayoutPanel1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "NZCAnaUIDlgActivityMeasurementDetail";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "NZCAnaUIDlgCardiologyMeasurementDetail";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
