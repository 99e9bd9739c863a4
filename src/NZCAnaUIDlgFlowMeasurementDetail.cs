/*
 * Does all of its setup in the constructor. It points the shared experiment at this measurement's
 * trial and binds the video control to the main interface's video source, limiting playback to the
 * measurement's frames. It then fills the activity chart with its data and the experiment's
 * thresholds, and adds a hairline that reads the same video source. While the dialog is open, the
 * picture box paint handler draws the measured shape over each frame. One context menu, shown on
 * the chart, exports whichever chart it was opened on.
 */
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Flow.Service.DataClasses;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
  /// <summary>
  /// Shows one flow measurement: the trial video limited to its frame range with the measured
  /// shape outlined, above a chart of activity against the onset and offset thresholds with a
  /// hairline at the current frame.
  /// </summary>
  public class NZCAnaUIDlgFlowMeasurementDetail : Form
  {
    #region Member Variables

    NZCFlwSFlowMeasurement m_measurement;
    ContextMenuStrip m_contextMenu;

    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private Button closeButton;
    private NZCBaseUICtrlVideo videoControl;
    private NChartControl activityChartControl;

    #endregion // Member Variables

    #region Construction and Destruction
    /// <summary>
    /// Initialize a new instance of the <see cref="NZCAnaUIDlgFlowMeasurementDetail"/> class.
    /// </summary>
    /// <param name="mainInterface">The <see cref="NZIBaseUIMainInterface"/> instance.</param>
    /// <param name="measurement">The <see cref="NZCFlwSFlowMeasurement"/> instance.</param>
    public NZCAnaUIDlgFlowMeasurementDetail(NZIBaseUIMainInterface mainInterface, NZCFlwSFlowMeasurement measurement)
    {
      InitializeComponent();
      GenerateContextMenu();

      m_measurement = measurement;
      // The title reads as video file name, subject name and measurement name.
      System.Text.StringBuilder title = new System.Text.StringBuilder();
      title.Append(System.IO.Path.GetFileName(m_measurement.Subject.Trial.VideoFilePath));
      title.Append(NZCTxtStrings.SpacedHyphen); title.Append(m_measurement.Subject.Name);
      title.Append(NZCTxtStrings.SpacedHyphen); title.Append(m_measurement.Name);
      Text = title.ToString();

      // Sync the data experiment model, so the video source shows this measurement's trial
      mainInterface.Experiment.SelectActiveFlowTrial(m_measurement.Subject.Trial);

      videoControl.SetVideoFileSource(mainInterface.VideoFileSource);
      // The chart width is not set from this value; videoControl_SizeChanged copies the video
      // control's resulting width onto the chart.
      videoControl.MinimumControlWidth = 600;
      videoControl.SizeChanged += videoControl_SizeChanged;
      // Scales the picture to about 500 pixels wide; for example, a 1000-pixel-wide video gives
      // 0.5. Converting first keeps the division from truncating if the width is an integer.
      videoControl.ZoomFactor = 500.0 / Convert.ToDouble(mainInterface.VideoFileSource.VideoWidth);
      videoControl.PictureBox.Paint += videoControl_PictureBoxPaint;
      // The range is set before the jump, so the first frame shown is the measurement's start
      // frame.
      videoControl.SetRange(m_measurement.StartFrame, m_measurement.StopFrame);
      mainInterface.VideoFileSource.JumpFrame(m_measurement.StartFrame);

      // The plot is set up before the thresholds and data are added to it. The two threshold lines
      // use the experiment-wide activity settings, not values stored on the measurement.
      NZCBaseUIPlotUtils.SetupActivityPlot(activityChartControl);
      NZCBaseUIPlotUtils.SetActivityPlotThresholdValue(activityChartControl, ThresholdLineType.OnsetThreshold, mainInterface.Experiment.ActivitySettings.ActivityOnsetThreshold);
      NZCBaseUIPlotUtils.SetActivityPlotThresholdValue(activityChartControl, ThresholdLineType.OffsetThreshold, mainInterface.Experiment.ActivitySettings.ActivityOffsetThreshold);
      NZCBaseUIPlotUtils.FillActivityPlot(activityChartControl, m_measurement, m_measurement.ActivityValues);

      // Vertical hairline that follows the video's current frame
      activityChartControl.Charts[0].OverlayPaintCallback = new NZCBaseUIActivityPlotHairline(activityChartControl, mainInterface.VideoFileSource, m_measurement);
      // The handlers use the menu's SourceControl to find the chart, so the menu has to be
      // attached to that chart.
      activityChartControl.ContextMenuStrip = m_contextMenu;
    }
    /// <summary>
    /// Generate the context menu.
    /// </summary>
    private void
    GenerateContextMenu()
    {
      m_contextMenu = new ContextMenuStrip();

      ToolStripMenuItem item = new ToolStripMenuItem(NZCTxtMessages.ContextMenuSaveToFile);
      item.Image = Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuSaveToFile;
      item.Click += ContextMenu_SaveToFile;
      m_contextMenu.Items.Add(item);

      item = new ToolStripMenuItem(NZCTxtMessages.ContextMenuCopyToClipboard);
      item.Image = Melbelor.ZAF.Base.UI.Properties.Resources.ContextMenuCopyToClipboard;
      item.Click += ContextMenu_CopyToClipboard;
      m_contextMenu.Items.Add(item);
    }
    /// <summary>
    /// Dispose of unmanaged resources managed by the class.
    /// </summary>
    /// <param name="disposing">True if managed resources are to be disposed, false if only unmanaged resources are to be disposed.</param>
    protected override void
    Dispose(Boolean disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      // The menu is not in components, so it is disposed here, and only on the disposing path.
      if (disposing)
        m_contextMenu.Dispose();

      base.Dispose(disposing);
    }

    #endregion // Construction and Destruction
    #region Event Handlers
    /// <summary>
    /// Keeps the chart as wide as the video control.
    /// </summary>
    private void
    videoControl_SizeChanged(object sender, EventArgs e)
    {
      activityChartControl.Width = videoControl.Width;
    }
    /// <summary>
    /// Outlines the measured shape on the video picture, following the zoom.
    /// </summary>
    private void
    videoControl_PictureBoxPaint(object sender, PaintEventArgs e)
    {
      // There is no frame image yet, so no outline is drawn.
      if (videoControl.PictureBox.Image == null)
        return;

      switch (m_measurement.ShapeType)
      {
        case ShapeType.Rectangle:
          // Both corners are translated separately, and the width and height come from their
          // difference, so the rectangle follows whatever mapping TranslatePoint applies under the
          // current zoom.
          Point upperLeft = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Left, m_measurement.ShapeBounds.Top));
          Point lowerRight = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Right, m_measurement.ShapeBounds.Bottom));
          e.Graphics.DrawRectangle(Pens.Yellow, upperLeft.X, upperLeft.Y, (lowerRight.X - upperLeft.X), (lowerRight.Y - upperLeft.Y));
          break;
        case ShapeType.Circle:
        // A circle is drawn from its bounding box, just like an ellipse.
        case ShapeType.Ellipse:
          upperLeft = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Left, m_measurement.ShapeBounds.Top));
          lowerRight = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Right, m_measurement.ShapeBounds.Bottom));
          e.Graphics.DrawEllipse(Pens.Yellow, upperLeft.X, upperLeft.Y, (lowerRight.X - upperLeft.X), (lowerRight.Y - upperLeft.Y));
          break;
        case ShapeType.Polygon:
          GraphicsPath path = new GraphicsPath();
          List<Point> points = new List<Point>();
          // Each vertex is translated one by one; the path is disposed after drawing because it
          // holds GDI+ resources.
          foreach (Point p in m_measurement.ShapePoints)
            points.Add(videoControl.TranslatePoint(p));
          path.AddPolygon(points.ToArray());
          e.Graphics.DrawPath(Pens.Yellow, path);
          path.Dispose();
          break;
        // Any other shape type leaves the picture without an outline.
        default:
          break;
      }
    }
    /// <summary>
    /// Saves the chart the menu was opened on as a PNG file.
    /// </summary>
    private void
    ContextMenu_SaveToFile(object sender, EventArgs e)
    {
      // The chart is the control that was right-clicked, since the menu is attached only to
      // activityChartControl.
      NChartControl chart = m_contextMenu.SourceControl as NChartControl;
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.FileName = string.Format("{0}.png", NZCTxtStrings.ActivityPlot);
      dlg.Filter = NZCTxtStrings.FilterPNGImageFiles;
      dlg.CheckPathExists = true;

      // The file is written only when the user confirms, and the dialog is disposed in either
      // case.
      if (dlg.ShowDialog() == DialogResult.OK)
        chart.ImageExporter.SaveToFile(dlg.FileName, new NPngImageFormat());
      dlg.Dispose();
    }
    /// <summary>
    /// Copies the chart the menu was opened on to the clipboard.
    /// </summary>
    private void
    ContextMenu_CopyToClipboard(object sender, EventArgs e)
    {
      NChartControl chart = m_contextMenu.SourceControl as NChartControl;
      // The chart is copied as a bitmap image, with no file involved.
      chart.ImageExporter.CopyToClipboard(new NBitmapImageFormat());
    }
    #endregion // Event Handlers

    #region Windows Form Designer generated code
    /// <summary>
    /// Create and lay out the controls of the dialog.
    /// </summary>
    private void
    InitializeComponent()
    {
      tableLayoutPanel1 = new TableLayoutPanel();
      closeButton = new Button();
      videoControl = new NZCBaseUICtrlVideo();
      activityChartControl = new NChartControl();
      tableLayoutPanel1.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.AutoSize = true;
      tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      tableLayoutPanel1.ColumnCount = 1;
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
      tableLayoutPanel1.Controls.Add(videoControl, 0, 0);
      tableLayoutPanel1.Controls.Add(activityChartControl, 0, 1);
      tableLayoutPanel1.Controls.Add(closeButton, 0, 2);
      tableLayoutPanel1.Dock = DockStyle.Fill;
      tableLayoutPanel1.Location = new Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 3;
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.Size = new Size(681, 543);
      tableLayoutPanel1.TabIndex = 0;
      // 
      // closeButton
      // 
      closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      closeButton.DialogResult = DialogResult.OK;
      closeButton.Location = new Point(596, 510);
      closeButton.Margin = new Padding(10);
      closeButton.Name = "closeButton";
      closeButton.Size = new Size(75, 23);
      closeButton.TabIndex = 0;
      closeButton.Text = "Close";
      closeButton.UseVisualStyleBackColor = true;
      // 
      // videoControl
      // 
      videoControl.AutoSize = true;
      videoControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      videoControl.BorderStyle = BorderStyle.FixedSingle;
      videoControl.Location = new Point(3, 3);
      videoControl.MinimumControlWidth = 0;
      videoControl.Name = "videoControl";
      videoControl.Size = new Size(292, 300);
      videoControl.TabIndex = 1;
      videoControl.ZoomFactor = 1.0;
      // 
      // activityChartControl
      // 
      activityChartControl.AutoRefresh = false;
      activityChartControl.BackColor = SystemColors.Control;
      activityChartControl.InputKeys = new Keys[0];
      activityChartControl.Location = new Point(3, 309);
      activityChartControl.Name = "activityChartControl";
      activityChartControl.Size = new Size(500, 175);
      activityChartControl.TabIndex = 2;
      activityChartControl.Text = "nChartControl1";
      // 
      // NZCAnaUIDlgFlowMeasurementDetail
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      CancelButton = closeButton;
      ClientSize = new Size(681, 543);
      Controls.Add(tableLayoutPanel1);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "NZCAnaUIDlgFlowMeasurementDetail";
      StartPosition = FormStartPosition.CenterParent;
      Text = "NZCAnaUIDlgFlowMeasurementDetail";
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion // Windows Form Designer generated code
  } // class NZCAnaUIDlgFlowMeasurementDetail
} // namespace Melbelor.ZAF.Analysis.UI
