#region Using directives

using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Experiment.Service;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion // Using directives

namespace Melbelor.ZAF.Base.UI
{
	// ---------------------------------------------------------------

	/// <summary>
	/// Base of the controllers that fill a group chart control: a header label, a legend and a
	/// cartesian chart of bar series with error bars, one bar series per value of the second
	/// grouping variable, side by side for every value of the first. The controller listens to
	/// the event mediator until UnsubscribeFromEventMediator is called.
	/// </summary>
	public abstract class NZCBaseUIChartControllerBase
	{
		#region Constants

		/// <summary>
		/// Font size in points of the chart title.
		/// </summary>
		private const float m_fTitleFontSize = 11f;

		#endregion // Constants

		#region Attributes

		private NChartControl m_chartControl;
		private NZIBaseUIMainInterface m_mainInterface;
		private ApplicationEventHandler m_applicationEventHandler;

		#endregion // Attributes

		#region Properties

		/// <summary>
		/// The chart control this controller fills.
		/// </summary>
		public NChartControl ChartControl
		{
			get { return m_chartControl; }
		}

		/// <summary>
		/// The main window.
		/// </summary>
		public NZIBaseUIMainInterface MainInterface
		{
			get { return m_mainInterface; }
		}

		/// <summary>
		/// The open experiment of the main window.
		/// </summary>
		public NZCExpSExperiment Experiment
		{
			get { return m_mainInterface.Experiment; }
		}

		#endregion // Properties

		#region Construction and destruction

		/// <summary>
		/// Keeps the chart control and the main window, and subscribes to the main window's event
		/// mediator.
		/// </summary>
		protected NZCBaseUIChartControllerBase(NChartControl chartControl, NZIBaseUIMainInterface mainInterface)
		{
			m_chartControl = chartControl;
			m_mainInterface = mainInterface;
			m_applicationEventHandler = new ApplicationEventHandler(OnApplicationEvent);
			m_mainInterface.EventMediator.Subscribe(m_applicationEventHandler);
		}

		#endregion // Construction and destruction

		#region Methods

		/// <summary>
		/// Called for every application event sent through the event mediator.
		/// </summary>
		protected abstract void OnApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint);

		/// <summary>
		/// Stops listening to the event mediator; call it when the chart goes away.
		/// </summary>
		public void UnsubscribeFromEventMediator()
		{
			m_mainInterface.EventMediator.Unsubscribe(m_applicationEventHandler);
		}

		/// <summary>
		/// Shows the title in the control's second label, which is added after the header label
		/// (and docked to the top under it) when it is not there yet.
		/// </summary>
		protected void SetChartTitle(string strTitle)
		{
			if (m_chartControl.Labels.Count == 0)
			{
				NLabel header = m_chartControl.Labels.AddHeader(string.Empty);
				header.Dock = DockStyle.Top;
			}
			if (m_chartControl.Labels.Count == 1)
			{
				NLabel titleLabel = new NLabel();
				titleLabel.Dock = DockStyle.Top;
				titleLabel.TextStyle.FontStyle = new NFontStyle("Arial", new NLength(m_fTitleFontSize));
				titleLabel.Margins = new NMarginsL(0, 0, 0, 5);
				int iHeaderIndex = m_chartControl.Panels.IndexOf(m_chartControl.Labels[0]);
				m_chartControl.Panels.Insert(iHeaderIndex + 1, titleLabel);
			}
			m_chartControl.Labels[1].Text = strTitle ?? string.Empty;
		}

		/// <summary>
		/// Shows one label under each group on the X axis, in the given order.
		/// </summary>
		protected void SetChartXAxisValuesLabels(List<string> lstLabels)
		{
			NLinearScaleConfigurator scale = GetScale(StandardAxis.PrimaryX);
			scale.AutoLabels = false;
			scale.LabelGenerationMode = LabelGenerationMode.Custom;
			scale.Labels.Clear();
			if (lstLabels != null)
			{
				scale.Labels.AddRange(lstLabels);
			}
		}

		protected void SetChartXAxisTitle(string strTitle)
		{
			GetScale(StandardAxis.PrimaryX).Title.Text = strTitle ?? string.Empty;
		}

		protected void SetChartYAxisTitle(string strTitle)
		{
			GetScale(StandardAxis.PrimaryY).Title.Text = strTitle ?? string.Empty;
		}

		/// <summary>
		/// Replaces the bar series of the chart by the given number of new, empty bar series.
		/// </summary>
		protected void CreateBarChartSeries(int iCount)
		{
			NCartesianChart chart = GetCartesianChart();
			for (int i = chart.Series.Count - 1; i >= 0; i--)
			{
				if (chart.Series[i] is NBarSeries)
				{
					chart.Series.RemoveAt(i);
				}
			}
			for (int i = 0; i < iCount; i++)
			{
				NBarSeries barSeries = (NBarSeries)chart.Series.Add(SeriesType.Bar);
				barSeries.DataLabelStyle.Visible = false;
				barSeries.Legend.Mode = SeriesLegendMode.Series;
			}
		}

		/// <summary>
		/// Fills a bar series created by CreateBarChartSeries. The values hold a (mean, SEM) pair
		/// per group: the bar shows the mean, the error bar the SEM; a NaN mean draws no bar and a
		/// NaN SEM no error bar. The name shows on the legend.
		/// </summary>
		protected void SetBarChartSeriesValues(int iIndex, string strName, List<double> lstValues)
		{
			NBarSeries barSeries = GetBarSeries()[iIndex];
			barSeries.Name = strName ?? string.Empty;
			barSeries.ClearDataPoints();
			for (int i = 0; i + 1 < lstValues.Count; i += 2)
			{
				double dMean = lstValues[i];
				double dSEM = lstValues[i + 1];
				barSeries.Values.Add(double.IsNaN(dMean) ? (object)DBNull.Value : dMean);
				barSeries.ErrorValues.Add((double.IsNaN(dMean) || double.IsNaN(dSEM)) ? (object)DBNull.Value : dSEM);
			}
		}

		/// <summary>
		/// Removes the bar series and the X axis labels; the titles stay.
		/// </summary>
		protected void ClearChartData()
		{
			CreateBarChartSeries(0);
			GetScale(StandardAxis.PrimaryX).Labels.Clear();
		}

		/// <summary>
		/// The cartesian chart among the control's panels.
		/// </summary>
		private NCartesianChart GetCartesianChart()
		{
			foreach (NPanel panel in m_chartControl.Panels)
			{
				if (panel is NCartesianChart)
				{
					return (NCartesianChart)panel;
				}
			}
			throw new InvalidOperationException("The chart control holds no cartesian chart.");
		}

		/// <summary>
		/// The bar series of the chart, in series order.
		/// </summary>
		private List<NBarSeries> GetBarSeries()
		{
			List<NBarSeries> lstBarSeries = new List<NBarSeries>();
			foreach (NSeriesBase series in GetCartesianChart().Series)
			{
				if (series is NBarSeries)
				{
					lstBarSeries.Add((NBarSeries)series);
				}
			}
			return lstBarSeries;
		}

		/// <summary>
		/// The linear scale of an axis of the chart, put in place when the axis has another one.
		/// </summary>
		private NLinearScaleConfigurator GetScale(StandardAxis axis)
		{
			return NZCBaseUIPlotUtils.GetScale(GetCartesianChart(), axis);
		}

		#endregion // Methods
	}
}
