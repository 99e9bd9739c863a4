using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
  /// <summary>
  /// Shows one cardiology measurement: the video limited to its frame range with the region
  /// outlined, plus activity and power spectrum plots that share a save and copy menu.
  /// </summary>
  public class NZCAnaUIDlgCardiologyMeasurementDetail : Form
  {
    #region Member Variables

    NZCCrdSCardiologyMeasurement m_measurement;
    ContextMenuStrip m_contextMenu;

    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private Button closeButton;
    private NZCBaseUICtrlVideo videoControl;
    private NChartControl activityChartControl;
    private NChartControl powerSpectrumChartControl;

    #endregion // Member Variables

    #region Construction and Destruction
    /// <summary>
    /// Initialize a new instance of the <see cref="NZCAnaUIDlgCardiologyMeasurementDetail"/> class.
    /// </summary>
    /// <param name="mainInterface">The <see cref="NZIBaseUIMainInterface"/> instance.</param>
    /// <param name="measurement">The <see cref="NZCCrdSCardiologyMeasurement"/> instance.</param>
    public NZCAnaUIDlgCardiologyMeasurementDetail(NZIBaseUIMainInterface mainInterface, NZCCrdSCardiologyMeasurement measurement)
    {
      InitializeComponent();

      // The menu must exist before it is assigned to the charts at the end of the constructor.
      GenerateContextMenu();

      m_measurement = measurement;
      System.Text.StringBuilder title = new System.Text.StringBuilder();
      // The title reads as video file name, subject name and measurement name, separated by spaced
      // hyphens.
      title.Append(System.IO.Path.GetFileName(m_measurement.Subject.Trial.VideoFilePath));
      title.Append(NZCTxtStrings.SpacedHyphen); title.Append(m_measurement.Subject.Name);
      title.Append(NZCTxtStrings.SpacedHyphen); title.Append(m_measurement.Name);
      Text = title.ToString();
      
      // Sync the data experiment model
      mainInterface.Experiment.SelectActiveCardiologyTrial(m_measurement.Subject.Trial);

      // Initialize the user control with the video
      videoControl.SetVideoFileSource(mainInterface.VideoFileSource);
      // Set the minimum size of the video control to ensure that the text below the control has room.
      videoControl.MinimumControlWidth = 600;
      // Subscribed before ZoomFactor is set, so any resize the zoom causes also resizes the
      // charts.
      videoControl.SizeChanged += videoControl_SizeChanged;
      // Scales the video so its width comes out at 500 pixels, matching the designer width of both
      // charts. For example, a 1000-pixel-wide video gives a factor of 0.5. A zero width gives
      // positive infinity, not an exception.
      videoControl.ZoomFactor = 500.0/Convert.ToDouble(mainInterface.VideoFileSource.VideoWidth);

      // We need to know when the video control's picturebox paints so we can draw the measurement shape
      videoControl.PictureBox.Paint += videoControl_PictureBoxPaint;

      // Initialize width of the movie and set beginning of movie
      // at beginning of the selected measurement
      videoControl.SetRange(m_measurement.StartFrame, m_measurement.StopFrame);
      // Shows the first measured frame when the dialog opens. The hairline overlay reads the same
      // video source.
      mainInterface.VideoFileSource.JumpFrame(m_measurement.StartFrame);

      NZCBaseUIPlotUtils.SetupActivityPlot(activityChartControl);
      NZCBaseUIPlotUtils.SetupPowerSpectrumPlot(powerSpectrumChartControl);

      // Fill the plots
      NZCBaseUIPlotUtils.FillActivityPlot(activityChartControl, m_measurement, m_measurement.ActivityValues);
      NZCBaseUIPlotUtils.FillPowerSpectrumPlot(powerSpectrumChartControl, m_measurement.Frequencies, m_measurement.Powers);

      // Add vertical hairline to the panel following the picture box
      activityChartControl.Charts[0].OverlayPaintCallback = new NZCBaseUIActivityPlotHairline(activityChartControl, mainInterface.VideoFileSource, m_measurement);

      // Assign context menu to both charts
      activityChartControl.ContextMenuStrip = m_contextMenu;
      // Both charts share one menu, so the click handlers find the chart through SourceControl
      // rather than holding a reference.
      powerSpectrumChartControl.ContextMenuStrip = m_contextMenu;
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
      if (disposing)
        m_contextMenu.Dispose();

      base.Dispose(disposing);
    }

    #endregion // Construction and Destruction
    #region Event Handlers
    /// <summary>
    /// Handle the SizeChanged event of the videoControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void
    videoControl_SizeChanged(object sender, EventArgs e)
    {
      // Sync the width of the bottom panels to the width of the picture box
      activityChartControl.Width = videoControl.Width;
      // The charts always take the video control's width, so the activity plot's time axis lines
      // up under the picture.
      powerSpectrumChartControl.Width = videoControl.Width;
    }
    /// <summary>
    /// Handle the Paint event of the videoControl.PictureBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
    private void
    videoControl_PictureBoxPaint(object sender, PaintEventArgs e)
    {
      // With no frame loaded there is nothing to outline.
      if (videoControl.PictureBox.Image == null)
        return;

      ShapeType shapeType = m_measurement.ShapeType;

      switch (shapeType)
      {
        case ShapeType.Rectangle:
          // Both corners go through TranslatePoint, and the size is taken from the translated
          // corners, so the outline follows the zoom in both position and size.
          Point upperLeft = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Left, m_measurement.ShapeBounds.Top));
          Point lowerRight = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Right, m_measurement.ShapeBounds.Bottom));
          e.Graphics.DrawRectangle(Pens.Yellow, upperLeft.X, upperLeft.Y, (lowerRight.X - upperLeft.X), (lowerRight.Y - upperLeft.Y));
          break;
        // Circles and ellipses are both drawn inscribed in the stored bounds.
        case ShapeType.Circle:
        case ShapeType.Ellipse:
          upperLeft = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Left, m_measurement.ShapeBounds.Top));
          lowerRight = videoControl.TranslatePoint(new Point(m_measurement.ShapeBounds.Right, m_measurement.ShapeBounds.Bottom));
          e.Graphics.DrawEllipse(Pens.Yellow, upperLeft.X, upperLeft.Y, (lowerRight.X - upperLeft.X), (lowerRight.Y - upperLeft.Y));
          break;
        // Each vertex is translated separately, and AddPolygon closes the outline back to the
        // first point.
        case ShapeType.Polygon:
          GraphicsPath path = new GraphicsPath();
          List<Point> points = new List<Point>();
          foreach(Point p in m_measurement.ShapePoints)
            points.Add(videoControl.TranslatePoint(p));
          path.AddPolygon(points.ToArray());
          e.Graphics.DrawPath(Pens.Yellow, path);
          path.Dispose();
          break;
        // Unknown shape types draw no outline.
        default:
          break;
      }
    }
    /// <summary>
    /// Handle the SaveToFile click event of the ContextMenu.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void
    ContextMenu_SaveToFile(object sender, EventArgs e)
    {
      // SourceControl is the chart the menu was opened on.
      NChartControl chart = m_contextMenu.SourceControl as NChartControl;
      SaveFileDialog dlg = new SaveFileDialog();
      
      string type = string.Empty;
      // Any source other than the activity chart is named as the power spectrum plot.
      if (chart == activityChartControl)
        type = NZCTxtStrings.ActivityPlot;
      else
        type = NZCTxtStrings.PowerSpectrumPlot;

      dlg.FileName = string.Format("{0}.png", type);
      dlg.Filter = NZCTxtStrings.FilterPNGImageFiles;
      dlg.CheckPathExists = true;

      // Cancelling the dialog writes nothing.
      if (dlg.ShowDialog() == DialogResult.OK)
        chart.ImageExporter.SaveToFile(dlg.FileName, new NPngImageFormat());
      dlg.Dispose();
    }
    /// <summary>
    /// Handle the ContextMenu_CopyToClipboard click event of the ContextMenu.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void
    ContextMenu_CopyToClipboard(object sender, EventArgs e)
    {
      NChartControl chart = m_contextMenu.SourceControl as NChartControl;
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NZCAnaUIDlgCardiologyMeasurementDetail));
      tableLayoutPanel1 = new TableLayoutPanel();
      closeButton = new Button();
      videoControl = new NZCBaseUICtrlVideo();
      activityChartControl = new NChartControl();
      powerSpectrumChartControl = new NChartControl();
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
      tableLayoutPanel1.Controls.Add(powerSpectrumChartControl, 0, 2);
      tableLayoutPanel1.Controls.Add(closeButton, 0, 3);
      tableLayoutPanel1.Dock = DockStyle.Fill;
      tableLayoutPanel1.Location = new Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 4;
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.RowStyles.Add(new RowStyle());
      tableLayoutPanel1.Size = new Size(707, 820);
      tableLayoutPanel1.TabIndex = 0;
      // 
      // closeButton
      // 
      closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      closeButton.DialogResult = DialogResult.OK;
      closeButton.Location = new Point(622, 787);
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
      activityChartControl.State = (NState)resources.GetObject("activityChartControl.State");
      activityChartControl.TabIndex = 2;
      activityChartControl.Text = "nChartControl1";
      // 
      // powerSpectrumChartControl
      // 
      powerSpectrumChartControl.AutoRefresh = false;
      powerSpectrumChartControl.BackColor = SystemColors.Control;
      powerSpectrumChartControl.InputKeys = new Keys[0];
      powerSpectrumChartControl.Location = new Point(3, 490);
      powerSpectrumChartControl.Name = "powerSpectrumChartControl";
      powerSpectrumChartControl.Size = new Size(500, 175);
      powerSpectrumChartControl.State = (NState)resources.GetObject("powerSpectrumChartControl.State");
      powerSpectrumChartControl.TabIndex = 3;
      powerSpectrumChartControl.Text = "nChartControl2";
      // 
      // NZCAnaUIDlgCardiologyMeasurementDetail
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      CancelButton = closeButton;
      ClientSize = new Size(707, 820);
      Controls.Add(tableLayoutPanel1);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "NZCAnaUIDlgCardiologyMeasurementDetail";
      StartPosition = FormStartPosition.CenterParent;
      Text = "NZCAnaUIDlgCardiologyMeasurementDetail";
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion // Windows Form Designer generated code
  } // class NZCAnaUIDlgCardiologyMeasurementDetail
} // namespace Melbelor.ZAF.Analysis.UI
