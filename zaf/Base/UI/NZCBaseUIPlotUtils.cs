#region Using directives

using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Text;

using System;
using System.Collections.Generic;
using System.Drawing;

#endregion // Using directives

namespace Melbelor.ZAF.Base.UI
{
	// ---------------------------------------------------------------

	/// <summary>
	/// The two threshold lines of an activity plot.
	/// </summary>
	public enum ThresholdLineType
	{
		/// <summary>A burst starts above this activity.</summary>
		OnsetThreshold = 0,
		/// <summary>A burst lasts while the activity stays at or above this.</summary>
		OffsetThreshold = 1
	}

	// ---------------------------------------------------------------

	/// <summary>
	/// Sets up and fills the activity and power spectrum plots of the measurement detail dialogs
	/// and the visualization grids. The plot is the first chart of the control (Charts[0]) and its
	/// first series; the threshold lines are the first two constant lines of its Y axis, onset
	/// then offset.
	/// </summary>
	public static class NZCBaseUIPlotUtils
	{
		#region Constants

		private static readonly Color m_onsetThresholdColor = Color.FromArgb(200, 0, 0);
		private static readonly Color m_offsetThresholdColor = Color.FromArgb(230, 150, 0);

		#endregion // Constants

		#region Methods

		/// <summary>
		/// Prepares Charts[0] for activity values: one line series, the time and activity axis
		/// titles, time stamp labels on the X axis and the two threshold lines.
		/// </summary>
		public static void SetupActivityPlot(NChartControl chartControl)
		{
			NChart chart = chartControl.Charts[0];
			SetupLinePlot(chart, NZCTxtStrings.ActivityPlotXAxisTitle, NZCTxtStrings.ActivityPlotYAxisTitle);
			NLinearScaleConfigurator xScale = (NLinearScaleConfigurator)chart.Axis(StandardAxis.PrimaryX).ScaleConfigurator;
			xScale.AutoLabels = false;
			xScale.LabelGenerationMode = LabelGenerationMode.Custom;
			GetThresholdLines(chart);
		}

		/// <summary>
		/// Prepares Charts[0] for a power spectrum: one line series with X values, the beats per
		/// minute and power axis titles and numeric labels.
		/// </summary>
		public static void SetupPowerSpectrumPlot(NChartControl chartControl)
		{
			NChart chart = chartControl.Charts[0];
			SetupLinePlot(chart, NZCTxtStrings.PowerSpectrumPlotXAxisTitle, NZCTxtStrings.PowerSpectrumPlotYAxisTitle);
			GetLineSeries(chart).UseXValues = true;
		}

		/// <summary>
		/// Shows the activity values, one per frame from the measurement's start frame, with the
		/// frame's time stamp as X label. When the measurement starts at frame 0 the first value is
		/// a gap, while its label is still added so labels and values stay index-aligned.
		/// </summary>
		public static void FillActivityPlot(NChartControl chartControl, NZCBaseSVideoMeasurementBase measurement, List<double> activityValues)
		{
			NChart chart = chartControl.Charts[0];
			NLineSeries lineSeries = GetLineSeries(chart);
			lineSeries.ClearDataPoints();
			lineSeries.UseXValues = false;

			NLinearScaleConfigurator xScale = GetScale(chart, StandardAxis.PrimaryX);
			xScale.AutoLabels = false;
			xScale.LabelGenerationMode = LabelGenerationMode.Custom;
			xScale.Labels.Clear();

			double dFrameRate = ((NZCBaseSVideoTrialBase)measurement.Subject.Trial).VideoFrameRate;
			for (int iValueIndex = 0; iValueIndex < activityValues.Count; iValueIndex++)
			{
				xScale.Labels.Add(NZCBaseUIUtils.ConvertFrameNumberToTimeStampString(measurement.StartFrame + iValueIndex, dFrameRate));
				if ((measurement.StartFrame == 0) && (iValueIndex == 0))
				{
					lineSeries.Values.Add(DBNull.Value);
				}
				else
				{
					lineSeries.Values.Add(activityValues[iValueIndex]);
				}
			}
			chartControl.Refresh();
		}

		/// <summary>
		/// Shows the power spectrum: X is the frequency in beats per minute (frequency in Hz times
		/// SecondsPerMinute), Y the power.
		/// </summary>
		public static void FillPowerSpectrumPlot(NChartControl chartControl, List<double> frequencies, List<double> powers)
		{
			NLineSeries lineSeries = GetLineSeries(chartControl.Charts[0]);
			lineSeries.ClearDataPoints();
			lineSeries.UseXValues = true;

			int iCount = Math.Min(frequencies.Count, powers.Count);
			for (int iFrequencyIndex = 0; iFrequencyIndex < iCount; iFrequencyIndex++)
			{
				lineSeries.XValues.Add(frequencies[iFrequencyIndex] * NZCBaseUISharedConstants.SecondsPerMinute);
				lineSeries.Values.Add(powers[iFrequencyIndex]);
			}
			chartControl.Refresh();
		}

		/// <summary>
		/// Puts the onset or offset threshold line of Charts[0] at the value; the two lines are
		/// created first on a chart that has none yet.
		/// </summary>
		public static void SetActivityPlotThresholdValue(NChartControl chartControl, ThresholdLineType lineType, double dValue)
		{
			GetThresholdLines(chartControl.Charts[0])[(int)lineType].Value = dValue;
		}

		/// <summary>
		/// One line series without data labels or legend entry, and new axis scales with the titles.
		/// </summary>
		private static void SetupLinePlot(NChart chart, string strXAxisTitle, string strYAxisTitle)
		{
			chart.Series.Clear();
			GetLineSeries(chart);

			NLinearScaleConfigurator xScale = new NLinearScaleConfigurator();
			xScale.Title.Text = strXAxisTitle;
			chart.Axis(StandardAxis.PrimaryX).ScaleConfigurator = xScale;

			NLinearScaleConfigurator yScale = new NLinearScaleConfigurator();
			yScale.Title.Text = strYAxisTitle;
			chart.Axis(StandardAxis.PrimaryY).ScaleConfigurator = yScale;
		}

		/// <summary>
		/// The first line series of the chart, added when there is none.
		/// </summary>
		private static NLineSeries GetLineSeries(NChart chart)
		{
			foreach (NSeriesBase series in chart.Series)
			{
				if (series is NLineSeries)
				{
					return (NLineSeries)series;
				}
			}
			NLineSeries lineSeries = (NLineSeries)chart.Series.Add(SeriesType.Line);
			lineSeries.DataLabelStyle.Visible = false;
			lineSeries.Legend.Mode = SeriesLegendMode.None;
			return lineSeries;
		}

		/// <summary>
		/// The linear scale of an axis, put in place when the axis has another one.
		/// </summary>
		internal static NLinearScaleConfigurator GetScale(NChart chart, StandardAxis axis)
		{
			NAxis chartAxis = chart.Axis(axis);
			NLinearScaleConfigurator scale = chartAxis.ScaleConfigurator as NLinearScaleConfigurator;
			if (scale == null)
			{
				scale = new NLinearScaleConfigurator();
				chartAxis.ScaleConfigurator = scale;
			}
			return scale;
		}

		/// <summary>
		/// The constant lines of the Y axis, with the onset and offset lines added when missing.
		/// </summary>
		private static NAxisConstLineCollection GetThresholdLines(NChart chart)
		{
			NAxisConstLineCollection constLines = chart.Axis(StandardAxis.PrimaryY).ConstLines;
			if (constLines.Count < 2)
			{
				constLines.Clear();
				// NaN until a value is set: a line without a value is not drawn.
				NAxisConstLine onsetLine = constLines.Add();
				onsetLine.Value = double.NaN;
				onsetLine.StrokeStyle = new NStrokeStyle(m_onsetThresholdColor);
				NAxisConstLine offsetLine = constLines.Add();
				offsetLine.Value = double.NaN;
				offsetLine.StrokeStyle = new NStrokeStyle(m_offsetThresholdColor);
			}
			return constLines;
		}

		#endregion // Methods
	}
}
