#region Using directives

using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;

using System;
using System.Drawing;

#endregion // Using directives

namespace Melbelor.ZAF.Base.UI
{
	// ---------------------------------------------------------------

	/// <summary>
	/// Overlay of an activity plot that draws a vertical line over the plot area at the video's
	/// current frame (X index: current frame number minus the measurement's start frame), and
	/// redraws the chart whenever the frame changes, so the line follows the video.
	/// </summary>
	public class NZCBaseUIActivityPlotHairline : INPaintCallback
	{
		#region Constants

		private static readonly Color m_hairlineColor = Color.FromArgb(20, 20, 20);
		private const float m_fHairlineWidth = 1.5f;

		#endregion // Constants

		#region Attributes

		private NChartControl m_chartControl;
		private NZCBaseSVideoFileSource m_videoFileSource;
		private NZCBaseSVideoMeasurementBase m_measurement;

		#endregion // Attributes

		#region Properties

		/// <summary>
		/// The chart control drawn on.
		/// </summary>
		protected NChartControl ChartControl
		{
			get { return m_chartControl; }
		}

		/// <summary>
		/// The measurement whose start frame is X index 0; null draws no line.
		/// </summary>
		protected NZCBaseSVideoMeasurementBase Measurement
		{
			get { return m_measurement; }
			set { m_measurement = value; }
		}

		#endregion // Properties

		#region Construction and destruction

		/// <summary>
		/// Follows the video's frame changes until the chart control is disposed.
		/// </summary>
		public NZCBaseUIActivityPlotHairline(NChartControl chartControl, NZCBaseSVideoFileSource videoFileSource,
			NZCBaseSVideoMeasurementBase measurement)
		{
			m_chartControl = chartControl;
			m_videoFileSource = videoFileSource;
			m_measurement = measurement;

			m_videoFileSource.FrameChanged += new EventHandler(VideoFileSource_FrameChanged);
			m_chartControl.Disposed += new EventHandler(ChartControl_Disposed);
		}

		#endregion // Construction and destruction

		#region Methods

		/// <summary>
		/// The chart that the callback was called for, or the control's first chart.
		/// </summary>
		protected NChart GetChart(NPanel panel)
		{
			NChart chart = panel as NChart;
			return (chart != null) ? chart : m_chartControl.Charts[0];
		}

		/// <summary>
		/// Draws the vertical line at the current frame when it falls inside the plot area.
		/// </summary>
		protected void PaintHairline(NPanel panel, NPanelPaintEventArgs eventArgs)
		{
			if (m_measurement == null || !m_videoFileSource.IsOpen)
			{
				return;
			}
			NChart chart = GetChart(panel);
			NScale2DToViewTransformation transformation = new NScale2DToViewTransformation(m_chartControl.View.Context, chart,
				(int)StandardAxis.PrimaryX, (int)StandardAxis.PrimaryY);

			NPointF ptHairline = new NPointF();
			transformation.Transform(
				new NVector2DD(m_videoFileSource.CurrentFrameNumber - m_measurement.StartFrame, 0),
				ref ptHairline);

			NRectangleF plotArea = chart.PlotArea;
			if (ptHairline.X < plotArea.X || ptHairline.X > plotArea.X + plotArea.Width)
			{
				return;
			}
			NStrokeStyle strokeStyle = new NStrokeStyle(m_hairlineColor);
			strokeStyle.Width = m_fHairlineWidth;
			eventArgs.Graphics.DrawLine(strokeStyle,
				new NPointF(ptHairline.X, plotArea.RightTop.Y),
				new NPointF(ptHairline.X, plotArea.RightTop.Y + plotArea.Height));
		}

		#endregion // Methods

		#region INPaintCallback implementation

		public virtual void OnBeforePaint(NPanel panel, NPanelPaintEventArgs eventArgs)
		{
		}

		public virtual void OnAfterPaint(NPanel panel, NPanelPaintEventArgs eventArgs)
		{
			PaintHairline(panel, eventArgs);
		}

		#endregion // INPaintCallback implementation

		#region Event handlers

		private void VideoFileSource_FrameChanged(object sender, EventArgs e)
		{
			if (!m_chartControl.IsDisposed)
			{
				m_chartControl.Refresh();
			}
		}

		private void ChartControl_Disposed(object sender, EventArgs e)
		{
			m_videoFileSource.FrameChanged -= new EventHandler(VideoFileSource_FrameChanged);
		}

		#endregion // Event handlers
	}
}
