#region Using directives

using Nevron.Chart;
using Nevron.GraphicsCore;
using Nevron.Chart.WinForm;

using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;

using System;
using System.Drawing;

#endregion // Using directives

namespace Melbelor.ZAF.Activity.UI
{
	// ---------------------------------------------------------------

	/// <summary>
	/// Overlay of an activity plot that shades the measurement's bursts translucent red over the
	/// full plot height and draws the hairline of the video's current frame on top.
	/// </summary>
	public class NZCActUIActivityPlotHairlineAndBurstsPaintCallback : NZCBaseUIActivityPlotHairline
	{
		#region Constants

		private static readonly Color m_burstColor = Color.FromArgb(60, Color.Red);

		#endregion // Constants

		#region Attributes

		private NZCActSActivityMeasurement m_measurement;

		#endregion // Attributes

		#region Construction and destruction

		/// <summary>
		/// Draws nothing until SetMeasurement is called.
		/// </summary>
		public NZCActUIActivityPlotHairlineAndBurstsPaintCallback(NChartControl chartControl, NZCBaseSVideoFileSource videoFileSource)
			: base(chartControl, videoFileSource, null)
		{
		}

		#endregion // Construction and destruction

		#region Methods

		/// <summary>
		/// The measurement whose bursts are shaded and whose start frame is X index 0.
		/// </summary>
		public void SetMeasurement(NZCActSActivityMeasurement measurement)
		{
			m_measurement = measurement;
			Measurement = measurement;
		}

		/// <summary>
		/// Shades each burst from its first to its last frame; burst frames are absolute, so the
		/// start frame is subtracted to get the X index.
		/// </summary>
		private void PaintBursts(NPanel panel, NPanelPaintEventArgs eventArgs)
		{
			if (m_measurement == null)
			{
				return;
			}
			NChart chart = GetChart(panel);
			NScale2DToViewTransformation transformation = new NScale2DToViewTransformation(ChartControl.View.Context, chart,
				(int)StandardAxis.PrimaryX, (int)StandardAxis.PrimaryY);

			foreach (Tuple<long, long> burstTuple in m_measurement.Bursts)
			{
				NPointF ptBurstStart = new NPointF();
				NPointF ptBurstEnd = new NPointF();

				long lBurstStartIndex = burstTuple.Item1 - m_measurement.StartFrame;
				long lBurstEndIndex = lBurstStartIndex + burstTuple.Item2 - 1;

				transformation.Transform(new NVector2DD(lBurstStartIndex, 0), ref ptBurstStart);
				transformation.Transform(new NVector2DD(lBurstEndIndex, 0), ref ptBurstEnd);

				eventArgs.Graphics.PaintRectangle(
					new NColorFillStyle(m_burstColor),
					new NStrokeStyle(Color.Transparent),
					new NRectangleF(
						ptBurstStart.X,
						chart.PlotArea.RightTop.Y,
						ptBurstEnd.X - ptBurstStart.X,
						chart.PlotArea.Height));
			}
		}

		#endregion // Methods

		#region INPaintCallback implementation

		public override void OnAfterPaint(NPanel panel, NPanelPaintEventArgs eventArgs)
		{
			PaintBursts(panel, eventArgs);
			base.OnAfterPaint(panel, eventArgs);
		}

		#endregion // INPaintCallback implementation
	}
}
