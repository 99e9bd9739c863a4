// Stand-in for the Nevron chart/UI library, which can't be had here: the cartesian chart, its
// axes, scales, constant lines and series, and the mapping from data to pixels, with the members
// that the code calls and a plain drawing of their own.

#region Using directives

using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

#endregion // Using directives

namespace Nevron.Chart
{
	// ---------------------------------------------------------------

	#region Enumerations

	/// <summary>The axes of a cartesian chart.</summary>
	public enum StandardAxis
	{
		PrimaryY = 0,
		PrimaryX = 1
	}

	/// <summary>The kinds of series that Series.Add makes.</summary>
	public enum SeriesType
	{
		Line,
		Bar
	}

	/// <summary>Whether a series shows on the legend.</summary>
	public enum SeriesLegendMode
	{
		None,
		Series
	}

	/// <summary>How labels are made with AutoLabels off: both take Labels[i] for value index i.</summary>
	public enum LabelGenerationMode
	{
		FixedValues,
		Custom
	}

	#endregion // Enumerations

	#region Scales and axes

	/// <summary>The title of a scale.</summary>
	public class NScaleTitle
	{
		public string Text { get; set; } = string.Empty;
	}

	/// <summary>How an axis makes its scale.</summary>
	public abstract class NScaleConfigurator
	{
		public NScaleTitle Title { get; } = new NScaleTitle();
	}

	/// <summary>
	/// A linear scale. With AutoLabels on (the default) it shows numbers at round steps; with
	/// AutoLabels off and Labels filled it shows Labels[i] at value index i, leaving out as many as
	/// needed for them not to overlap.
	/// </summary>
	public class NLinearScaleConfigurator : NScaleConfigurator
	{
		public bool AutoLabels { get; set; } = true;
		public LabelGenerationMode LabelGenerationMode { get; set; }
		public List<string> Labels { get; } = new List<string>();
	}

	/// <summary>A line across the plot at a value of an axis (horizontal for the Y axis); NaN draws none.</summary>
	public class NAxisConstLine
	{
		public double Value { get; set; }
		public NStrokeStyle StrokeStyle { get; set; } = new NStrokeStyle(Color.Black);
	}

	/// <summary>The constant lines of an axis.</summary>
	public class NAxisConstLineCollection : Collection<NAxisConstLine>
	{
		/// <summary>Adds a new line at value 0 and returns it.</summary>
		public NAxisConstLine Add()
		{
			NAxisConstLine line = new NAxisConstLine();
			Add(line);
			return line;
		}
	}

	/// <summary>An axis of a chart: its scale, its constant lines and the view of the last drawing.</summary>
	public class NAxis
	{
		private double m_dMin = 0.0;
		private double m_dMax = 1.0;
		private float m_fPixelMin = 0f;
		private float m_fPixelMax = 1f;

		public NScaleConfigurator ScaleConfigurator { get; set; } = new NLinearScaleConfigurator();
		public NAxisConstLineCollection ConstLines { get; } = new NAxisConstLineCollection();

		/// <summary>Keeps the range of a drawing and the pixels its minimum and maximum fell on.</summary>
		internal void SetView(double dMin, double dMax, float fPixelMin, float fPixelMax)
		{
			m_dMin = dMin;
			m_dMax = dMax;
			m_fPixelMin = fPixelMin;
			m_fPixelMax = fPixelMax;
		}

		/// <summary>The pixel of a value in the last drawing.</summary>
		internal float Map(double dValue)
		{
			double dSpan = (m_dMax > m_dMin) ? m_dMax - m_dMin : 1.0;
			return (float)(m_fPixelMin + (dValue - m_dMin) / dSpan * (m_fPixelMax - m_fPixelMin));
		}

		internal bool Contains(double dValue)
		{
			return dValue >= m_dMin && dValue <= m_dMax;
		}
	}

	#endregion // Scales and axes

	#region Series

	/// <summary>Values of a series; an entry is a number, or DBNull (or NaN) for none.</summary>
	public class NDataSeriesDouble : Collection<object>
	{
		/// <summary>Entry i as a number, NaN when there is none.</summary>
		internal double GetValue(int iIndex)
		{
			object value = (iIndex < Count) ? this[iIndex] : null;
			return (value == null || value is DBNull) ? double.NaN : Convert.ToDouble(value);
		}
	}

	/// <summary>The data labels of a series (the stand-in draws none).</summary>
	public class NDataLabelStyle
	{
		public bool Visible { get; set; } = true;
	}

	/// <summary>How a series shows on the legend.</summary>
	public class NSeriesLegend
	{
		public SeriesLegendMode Mode { get; set; } = SeriesLegendMode.Series;
	}

	/// <summary>A series of a chart: a name for the legend and a value per index.</summary>
	public abstract class NSeriesBase
	{
		public string Name { get; set; } = string.Empty;
		public NDataSeriesDouble Values { get; } = new NDataSeriesDouble();
		public NDataLabelStyle DataLabelStyle { get; } = new NDataLabelStyle();
		public NSeriesLegend Legend { get; } = new NSeriesLegend();

		/// <summary>Removes all values.</summary>
		public virtual void ClearDataPoints()
		{
			Values.Clear();
		}

		/// <summary>Adds the X and Y values that the axis ranges must take in.</summary>
		internal virtual void AddExtent(List<double> lstX, List<double> lstY)
		{
			lstY.AddRange(Enumerable.Range(0, Values.Count).Select(i => Values.GetValue(i)));
		}

		/// <summary>Draws the series; iSlot of iSlots is its place among the series of its kind.</summary>
		internal abstract void Paint(Graphics graphics, NAxis xAxis, NAxis yAxis, Color color, int iSlot, int iSlots);
	}

	/// <summary>
	/// A line through the values, with a gap where a value has no number. The X of value i is i,
	/// or XValues[i] when UseXValues is on.
	/// </summary>
	public class NLineSeries : NSeriesBase
	{
		public NDataSeriesDouble XValues { get; } = new NDataSeriesDouble();
		public bool UseXValues { get; set; }

		public override void ClearDataPoints()
		{
			base.ClearDataPoints();
			XValues.Clear();
		}

		private double GetX(int iIndex)
		{
			return (UseXValues && iIndex < XValues.Count) ? XValues.GetValue(iIndex) : iIndex;
		}

		internal override void AddExtent(List<double> lstX, List<double> lstY)
		{
			base.AddExtent(lstX, lstY);
			if (UseXValues)
			{
				lstX.AddRange(Enumerable.Range(0, XValues.Count).Select(i => XValues.GetValue(i)));
			}
		}

		internal override void Paint(Graphics graphics, NAxis xAxis, NAxis yAxis, Color color, int iSlot, int iSlots)
		{
			using (Pen pen = new Pen(color, 1.2f))
			using (SolidBrush brush = new SolidBrush(color))
			{
				List<PointF> lstPoints = new List<PointF>();
				for (int i = 0; i <= Values.Count; i++)
				{
					double dX = GetX(i), dY = Values.GetValue(i);
					if (i < Values.Count && !double.IsNaN(dX) && !double.IsNaN(dY) && !double.IsInfinity(dY))
					{
						lstPoints.Add(new PointF(xAxis.Map(dX), yAxis.Map(dY)));
						continue;
					}
					if (lstPoints.Count == 1)
					{
						graphics.FillRectangle(brush, lstPoints[0].X - 1f, lstPoints[0].Y - 1f, 2f, 2f);
					}
					else if (lstPoints.Count > 1)
					{
						graphics.DrawLines(pen, lstPoints.ToArray());
					}
					lstPoints.Clear();
				}
			}
		}
	}

	/// <summary>
	/// A bar per value index from 0 to the value, with an error bar of ± ErrorValues[i] when that
	/// is a number; the bar series of a chart stand side by side at each index.
	/// </summary>
	public class NBarSeries : NSeriesBase
	{
		private const double m_dClusterWidth = 0.7;

		public NDataSeriesDouble ErrorValues { get; } = new NDataSeriesDouble();

		public override void ClearDataPoints()
		{
			base.ClearDataPoints();
			ErrorValues.Clear();
		}

		internal override void AddExtent(List<double> lstX, List<double> lstY)
		{
			for (int i = 0; i < Values.Count; i++)
			{
				double dValue = Values.GetValue(i), dError = Math.Abs(ErrorValues.GetValue(i));
				lstY.AddRange(double.IsNaN(dError) ? new[] { 0.0, dValue } : new[] { 0.0, dValue - dError, dValue + dError });
			}
		}

		internal override void Paint(Graphics graphics, NAxis xAxis, NAxis yAxis, Color color, int iSlot, int iSlots)
		{
			double dBarWidth = m_dClusterWidth / Math.Max(1, iSlots);
			float fBase = yAxis.Map(0.0);
			using (SolidBrush brush = new SolidBrush(color))
			using (Pen borderPen = new Pen(ControlPaint.Dark(color)))
			using (Pen errorPen = new Pen(Color.Black, 1.2f))
			{
				for (int i = 0; i < Values.Count; i++)
				{
					double dValue = Values.GetValue(i), dError = Math.Abs(ErrorValues.GetValue(i));
					if (double.IsNaN(dValue))
					{
						continue;
					}
					double dLeft = i - m_dClusterWidth / 2.0 + iSlot * dBarWidth;
					float fX1 = xAxis.Map(dLeft), fX2 = xAxis.Map(dLeft + dBarWidth), fY = yAxis.Map(dValue);
					RectangleF rectBar = RectangleF.FromLTRB(fX1, Math.Min(fY, fBase), fX2, Math.Max(fY, fBase));
					graphics.FillRectangle(brush, rectBar);
					graphics.DrawRectangle(borderPen, rectBar.X, rectBar.Y, rectBar.Width, rectBar.Height);
					if (!double.IsNaN(dError) && dError > 0.0)
					{
						float fXMid = (fX1 + fX2) / 2f, fCap = Math.Min(8f, (fX2 - fX1) * 0.25f);
						float fYLow = yAxis.Map(dValue - dError), fYHigh = yAxis.Map(dValue + dError);
						graphics.DrawLine(errorPen, fXMid, fYLow, fXMid, fYHigh);
						graphics.DrawLine(errorPen, fXMid - fCap, fYLow, fXMid + fCap, fYLow);
						graphics.DrawLine(errorPen, fXMid - fCap, fYHigh, fXMid + fCap, fYHigh);
					}
				}
			}
		}
	}

	/// <summary>The series of a chart.</summary>
	public class NSeriesCollection : Collection<NSeriesBase>
	{
		/// <summary>Adds a new series of the type and returns it.</summary>
		public NSeriesBase Add(SeriesType seriesType)
		{
			NSeriesBase series = (seriesType == SeriesType.Bar) ? (NSeriesBase)new NBarSeries() : new NLineSeries();
			Add(series);
			return series;
		}
	}

	#endregion // Series

	#region Charts

	/// <summary>A chart panel: axes, series and the plot area of the last drawing.</summary>
	public abstract class NChart : NPanel
	{
		#region Constants
		private static readonly Color[] m_aPalette =
		{
			Color.FromArgb(52, 101, 164), Color.FromArgb(237, 125, 49), Color.FromArgb(78, 154, 6),
			Color.FromArgb(204, 0, 0), Color.FromArgb(117, 80, 123), Color.FromArgb(193, 125, 17)
		};
		#endregion // Constants

		#region Attributes
		private readonly Dictionary<StandardAxis, NAxis> m_dicAxes = new Dictionary<StandardAxis, NAxis>();
		#endregion // Attributes

		#region Properties
		public NSeriesCollection Series { get; } = new NSeriesCollection();

		/// <summary>The legend that lists this chart's series, or null.</summary>
		public NLegend DisplayOnLegend { get; set; }

		/// <summary>The plot rectangle in pixels of the last drawing.</summary>
		public NRectangleF PlotArea { get; protected set; }
		#endregion // Properties

		#region Methods
		public NAxis Axis(StandardAxis axis)
		{
			if (!m_dicAxes.ContainsKey(axis))
			{
				m_dicAxes[axis] = new NAxis();
			}
			return m_dicAxes[axis];
		}

		/// <summary>The place of a series among the chart's series of its kind.</summary>
		internal int GetSlot(NSeriesBase series)
		{
			return Series.TakeWhile(s => s != series).Count(s => s.GetType() == series.GetType());
		}

		/// <summary>The color of a series: bars and lines each count through the palette.</summary>
		internal Color GetSeriesColor(NSeriesBase series)
		{
			return m_aPalette[GetSlot(series) % m_aPalette.Length];
		}

		internal static Font CreateAxisFont()
		{
			return new Font("Arial", 8f, GraphicsUnit.Point);
		}
		#endregion // Methods
	}

	/// <summary>
	/// A chart with an X axis along the bottom and a Y axis along the left. Its bounds hold the
	/// axis labels and titles, the plot area is what is left. The X range is the value indexes
	/// (-0.5 to n - 0.5 with bars) or, with X values, their range rounded out to steps; the Y range
	/// takes in the values, error bars, 0 for bars and the constant lines, rounded out to steps.
	/// </summary>
	public class NCartesianChart : NChart
	{
		#region Constants
		private const float m_fTick = 4f;
		private const float m_fGap = 3f;
		#endregion // Constants

		#region Methods
		internal override void Paint(Graphics graphics, RectangleF bounds, NChartControl chartControl)
		{
			NAxis xAxis = Axis(StandardAxis.PrimaryX), yAxis = Axis(StandardAxis.PrimaryY);
			NLinearScaleConfigurator xScale = xAxis.ScaleConfigurator as NLinearScaleConfigurator ?? new NLinearScaleConfigurator();
			NLinearScaleConfigurator yScale = yAxis.ScaleConfigurator as NLinearScaleConfigurator ?? new NLinearScaleConfigurator();
			List<string> lstXLabels = (!xScale.AutoLabels && xScale.Labels.Count > 0) ? xScale.Labels : null;
			bounds = RectangleF.Inflate(bounds, -4f, -4f);

			// Ranges and steps
			List<double> lstX = new List<double>(), lstY = new List<double>();
			foreach (NSeriesBase series in Series)
			{
				series.AddExtent(lstX, lstY);
			}
			lstY.AddRange(yAxis.ConstLines.Select(line => line.Value));
			int iCount = Math.Max((lstXLabels != null) ? lstXLabels.Count : 0, Series.Select(s => s.Values.Count).DefaultIfEmpty(0).Max());
			double dXMin = 0.0, dXMax = Math.Max(iCount - 1, 1), dXStep = 1.0, dYMin, dYMax;
			double dYStep = RoundOut(lstY, Math.Max(20f, bounds.Height - 50f) / 40f, out dYMin, out dYMax);
			if (Series.OfType<NBarSeries>().Any())
			{
				dXMin = -0.5;
				dXMax = Math.Max(iCount, 1) - 0.5;
			}
			else if (lstXLabels == null && Series.OfType<NLineSeries>().Any(s => s.UseXValues && s.XValues.Count > 0))
			{
				dXStep = RoundOut(lstX, Math.Max(20f, bounds.Width - 60f) / 70f, out dXMin, out dXMax);
			}
			else if (lstXLabels == null)
			{
				dXStep = Math.Max(1.0, NiceStep(dXMax / Math.Max(2f, (bounds.Width - 60f) / 70f)));
			}

			using (Font font = CreateAxisFont())
			using (Font titleFont = new Font("Arial", 9f, GraphicsUnit.Point))
			using (StringFormat format = new StringFormat())
			{
				// The plot area: the bounds less the room of labels and titles
				List<Tuple<double, string>> lstYTicks = MakeTicks(dYMin, dYMax, dYStep);
				List<Tuple<double, string>> lstXTicks = (lstXLabels != null) ? null : MakeTicks(dXMin, dXMax, dXStep);
				IEnumerable<string> xTexts = (lstXLabels != null)
					? lstXLabels.OrderByDescending(s => (s ?? string.Empty).Length).Take(5) : lstXTicks.Select(t => t.Item2);
				float fTextHeight = font.GetHeight(graphics);
				float fTitleHeight = titleFont.GetHeight(graphics);
				float fYLabelWidth = lstYTicks.Max(t => graphics.MeasureString(t.Item2, font).Width);
				float fXLabelWidth = xTexts.Select(s => graphics.MeasureString(s ?? string.Empty, font).Width).DefaultIfEmpty(0f).Max();
				float fLeft = bounds.Left + fYLabelWidth + m_fTick + 2 * m_fGap + (string.IsNullOrEmpty(yScale.Title.Text) ? 0f : fTitleHeight + m_fGap);
				float fBottom = bounds.Bottom - fTextHeight - m_fTick - m_fGap - (string.IsNullOrEmpty(xScale.Title.Text) ? 0f : fTitleHeight + m_fGap);
				float fRight = bounds.Right - Math.Max(8f, (dXMin == -0.5) ? 0f : fXLabelWidth / 2f);
				RectangleF rectPlot = RectangleF.FromLTRB(fLeft, bounds.Top + fTextHeight / 2f + 2f, Math.Max(fLeft + 10f, fRight), fBottom);
				rectPlot.Height = Math.Max(10f, rectPlot.Height);
				PlotArea = new NRectangleF(rectPlot.X, rectPlot.Y, rectPlot.Width, rectPlot.Height);
				xAxis.SetView(dXMin, dXMax, rectPlot.Left, rectPlot.Right);
				yAxis.SetView(dYMin, dYMax, rectPlot.Bottom, rectPlot.Top);

				// Plot background, grid, series and constant lines (clipped to the plot)
				graphics.FillRectangle(Brushes.White, rectPlot);
				GraphicsState state = graphics.Save();
				graphics.SetClip(rectPlot, CombineMode.Intersect);
				using (Pen gridPen = new Pen(Color.FromArgb(225, 225, 225)))
				{
					lstYTicks.ForEach(t => graphics.DrawLine(gridPen, rectPlot.Left, yAxis.Map(t.Item1), rectPlot.Right, yAxis.Map(t.Item1)));
				}
				foreach (NSeriesBase series in Series.OrderBy(s => (s is NBarSeries) ? 0 : 1))
				{
					series.Paint(graphics, xAxis, yAxis, GetSeriesColor(series), GetSlot(series), Series.Count(s => s.GetType() == series.GetType()));
				}
				PaintConstLines(graphics, xAxis, true, rectPlot);
				PaintConstLines(graphics, yAxis, false, rectPlot);
				graphics.Restore(state);

				// Axes, ticks, labels (X labels thinned out so they don't overlap) and titles
				graphics.DrawLines(Pens.Black, new[] { new PointF(rectPlot.Left, rectPlot.Top), new PointF(rectPlot.Left, rectPlot.Bottom), new PointF(rectPlot.Right, rectPlot.Bottom) });
				format.Alignment = StringAlignment.Far;
				format.LineAlignment = StringAlignment.Center;
				foreach (Tuple<double, string> tick in lstYTicks)
				{
					float fY = yAxis.Map(tick.Item1);
					graphics.DrawLine(Pens.Black, rectPlot.Left - m_fTick, fY, rectPlot.Left, fY);
					graphics.DrawString(tick.Item2, font, Brushes.Black, RectangleF.FromLTRB(bounds.Left, fY - fTextHeight, rectPlot.Left - m_fTick - 2f, fY + fTextHeight), format);
				}
				if (lstXLabels != null)
				{
					int iStep = (int)NiceStep((fXLabelWidth + 10f) / (rectPlot.Width / (dXMax - dXMin)), true);
					lstXTicks = Enumerable.Range(0, (lstXLabels.Count + iStep - 1) / iStep).Select(i => Tuple.Create((double)(i * iStep), lstXLabels[i * iStep])).ToList();
				}
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Near;
				foreach (Tuple<double, string> tick in lstXTicks)
				{
					float fX = xAxis.Map(tick.Item1);
					graphics.DrawLine(Pens.Black, fX, rectPlot.Bottom, fX, rectPlot.Bottom + m_fTick);
					graphics.DrawString(tick.Item2, font, Brushes.Black, fX, rectPlot.Bottom + m_fTick + 1f, format);
				}
				graphics.DrawString(xScale.Title.Text, titleFont, Brushes.Black, rectPlot.Left + rectPlot.Width / 2f, rectPlot.Bottom + m_fTick + fTextHeight + m_fGap, format);
				state = graphics.Save();
				graphics.TranslateTransform(bounds.Left, rectPlot.Top + rectPlot.Height / 2f);
				graphics.RotateTransform(-90f);
				graphics.DrawString(yScale.Title.Text, titleFont, Brushes.Black, 0f, 0f, format);
				graphics.Restore(state);
			}
		}

		/// <summary>Draws the constant lines of an axis: vertical for the X axis, horizontal for the Y axis.</summary>
		private static void PaintConstLines(Graphics graphics, NAxis axis, bool bVertical, RectangleF rectPlot)
		{
			foreach (NAxisConstLine line in axis.ConstLines.Where(l => axis.Contains(l.Value) && l.StrokeStyle != null))
			{
				float fPixel = axis.Map(line.Value);
				using (Pen pen = new Pen(line.StrokeStyle.Color, line.StrokeStyle.Width))
				{
					if (bVertical)
					{
						graphics.DrawLine(pen, fPixel, rectPlot.Top, fPixel, rectPlot.Bottom);
					}
					else
					{
						graphics.DrawLine(pen, rectPlot.Left, fPixel, rectPlot.Right, fPixel);
					}
				}
			}
		}

		/// <summary>
		/// The range of the finite values rounded out to a round step (0 to 1 when there are none)
		/// for about the given number of ticks; returns the step.
		/// </summary>
		private static double RoundOut(List<double> lstValues, float fTicks, out double dMin, out double dMax)
		{
			List<double> lstFinite = lstValues.Where(d => !double.IsNaN(d) && !double.IsInfinity(d)).ToList();
			dMin = lstFinite.Count > 0 ? lstFinite.Min() : 0.0;
			dMax = lstFinite.Count > 0 ? lstFinite.Max() : 1.0;
			if (dMin == dMax)
			{
				double dPad = (dMin == 0.0) ? 1.0 : Math.Abs(dMin) * 0.1;
				dMin -= dPad;
				dMax += dPad;
			}
			double dStep = NiceStep((dMax - dMin) / Math.Max(2f, Math.Min(10f, fTicks)));
			dMin = Math.Floor(dMin / dStep + 1e-9) * dStep;
			dMax = Math.Ceiling(dMax / dStep - 1e-9) * dStep;
			return dStep;
		}

		/// <summary>
		/// 1, 2 or 5 times a power of ten: the nearest to the rough step, or (for a whole number of
		/// indexes) the smallest whole one not below it.
		/// </summary>
		private static double NiceStep(double dRough, bool bWholeAtLeast = false)
		{
			if (double.IsNaN(dRough) || double.IsInfinity(dRough) || dRough <= 0.0)
			{
				return 1.0;
			}
			double dPower = Math.Max(bWholeAtLeast ? 1.0 : 0.0, Math.Pow(10.0, Math.Floor(Math.Log10(dRough))));
			double dFraction = dRough / dPower;
			double[] adLimits = bWholeAtLeast ? new[] { 1.0, 2.0, 5.0 } : new[] { 1.5, 3.0, 7.0 };
			return dPower * ((dFraction <= adLimits[0]) ? 1.0 : (dFraction <= adLimits[1]) ? 2.0 : (dFraction <= adLimits[2]) ? 5.0 : 10.0);
		}

		/// <summary>The values at the steps within the range, with their text.</summary>
		private static List<Tuple<double, string>> MakeTicks(double dMin, double dMax, double dStep)
		{
			int iDecimals = (dStep >= 1.0) ? 0 : Math.Min(6, (int)Math.Ceiling(-Math.Log10(dStep) - 1e-9));
			double dFirst = Math.Ceiling(dMin / dStep - 1e-9) * dStep;
			int iCount = Math.Min(100, (int)Math.Floor((dMax - dFirst) / dStep + 1e-6) + 1);
			return Enumerable.Range(0, Math.Max(1, iCount))
				.Select(i => Math.Abs(dFirst + i * dStep) < dStep * 1e-6 ? 0.0 : dFirst + i * dStep)
				.Select(d => Tuple.Create(d, d.ToString("F" + iDecimals))).ToList();
		}
		#endregion // Methods
	}

	#endregion // Charts

	#region Transformation

	/// <summary>The drawing context of a chart control's view (the mapping itself is kept by the chart).</summary>
	public class NChartViewContext
	{
		internal NChartViewContext()
		{
		}
	}

	/// <summary>Maps data coordinates along two axes of a chart to the pixels of its last drawing.</summary>
	public class NScale2DToViewTransformation
	{
		private readonly NAxis m_xAxis;
		private readonly NAxis m_yAxis;

		public NScale2DToViewTransformation(NChartViewContext context, NChart chart, int iXAxisID, int iYAxisID)
		{
			m_xAxis = chart.Axis((StandardAxis)iXAxisID);
			m_yAxis = chart.Axis((StandardAxis)iYAxisID);
		}

		/// <summary>Sets the point to the pixel of the data vector (X along the X axis, Y along the Y axis).</summary>
		public void Transform(NVector2DD vector, ref NPointF point)
		{
			point.X = m_xAxis.Map(vector.X);
			point.Y = m_yAxis.Map(vector.Y);
		}
	}

	#endregion // Transformation
}
