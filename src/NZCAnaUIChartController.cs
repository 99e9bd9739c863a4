/*
 * Draws a bar chart of one parameter's group mean and SEM. The chart is built in the constructor
 * and rebuilt each time group statistics complete. Groups come from the experiment's statistics
 * dictionary, keyed by pairs of independent-variable values. Values of the first variable become
 * the X-axis categories, and each value of the second variable, if there is one, becomes its own
 * bar series. When there are no statistics, the chart data is cleared.
 */
#region Using directives

using Nevron.Chart.WinForm;

using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Flow.Service;
using Melbelor.ZAF.Text;

using System.Collections.Generic;
using System.Windows.Forms;

#endregion // Using directives

namespace Melbelor.ZAF.Analysis.UI
{
	// ---------------------------------------------------------------

    internal class NZCAnaUIChartController : NZCBaseUIChartControllerBase
    {
        #region Attributes

		/// <summary>
		/// Passed to GetStatisticsForParameter to choose which parameter's statistics each group
		/// reports.
		/// </summary>
		private long m_lParameterID;
		/// <summary>
		/// Serves as both the chart title and the Y-axis title.
		/// </summary>
		private string m_strYAxisTitle;

		#endregion // Attributes

        #region Construction and destruction

		public NZCAnaUIChartController(NChartControl chartControl, NZIBaseUIMainInterface mainInterface,
                                        long lParameterID, string strYAxisTitle)
			: base(chartControl, mainInterface)
		{
			m_lParameterID = lParameterID;
			m_strYAxisTitle = strYAxisTitle;
			// The chart is drawn at once so it shows the current statistics before any application
			// event arrives.
			DisplayData();
		}
        #endregion // Construction and destruction

        #region Methods
        protected override void OnApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint)
        {
            // Only completed group statistics trigger a redraw; every other event is ignored.
            if (e == ApplicationEvent.GroupStatisticsCompleted)
			{
				DisplayData();
			}
        }

        private void DisplayData()
        {
			SetChartTitle(m_strYAxisTitle);

			// Keys are (first-variable value, second-variable value); the indexer below throws
			// KeyNotFoundException for any pair missing from the dictionary.
			Dictionary<System.Tuple<string, string>, NZCAnaSGroupStatistics> dictStats =
				Experiment.GroupStatistics;
			if (dictStats != null)
			{
				List<string> lstIndependentVariable1Values = Experiment.GroupIndependentVariableValuesID1;
				List<string> lstIndependentVariable2Values = Experiment.GroupIndependentVariableValuesID2;
				
				// Name of X-Axis title
                SetChartXAxisValuesLabels(lstIndependentVariable1Values);

                SetChartXAxisTitle(Experiment.GetVariable(Experiment.GroupIndependentVariableID1).Name);

				SetChartYAxisTitle(m_strYAxisTitle);

				// With no second variable, every group is looked up with NZCTxtStrings.ValueNone
				// as its second key, and a single series is drawn.
				if (lstIndependentVariable2Values.Count == 0)
				{
					List<double> barChartValues = new List<double>();

                    foreach (string independentVariable1Value in lstIndependentVariable1Values)
					{
						// First in tuple is group name. Any subjects should go into unnamed ("-") group
						NZCBaseSSimpleStatistics stats =
							dictStats[new System.Tuple<string, string>(independentVariable1Value, NZCTxtStrings.ValueNone)].GetStatisticsForParameter(m_lParameterID);
						// Mean and SEM are appended in pairs, two entries per category; categories
						// A and B give [meanA, semA, meanB, semB].
						barChartValues.Add(stats.Mean);
						barChartValues.Add(stats.SEM);

					}
					CreateBarChartSeries(1);
					SetBarChartSeriesValues(0, NZCTxtStrings.ValueNone, barChartValues);
				}
				else
				{
					// One series per second-variable value; series indexes follow the order of
					// that list.
					CreateBarChartSeries(lstIndependentVariable2Values.Count);
					int iIndependentVariable2ValueIndex = 0;
					foreach (string independentVariable2Value in lstIndependentVariable2Values)
					{
						List<double> barChartValues = new List<double>();

						foreach (string independentVariable1Value in lstIndependentVariable1Values)
						{
							NZCBaseSSimpleStatistics stats =
								dictStats[new System.Tuple<string, string>(independentVariable1Value, independentVariable2Value)].GetStatisticsForParameter(m_lParameterID);
							barChartValues.Add(stats.Mean);
							barChartValues.Add(stats.SEM);
						}
						// Post-increment gives the first series index 0, then 1, and so on.
						SetBarChartSeriesValues(iIndependentVariable2ValueIndex++, independentVariable2Value, barChartValues);
					}
				}
			}
			else
			{
				// Null statistics mean there is nothing to plot, so existing bars are removed.
				ClearChartData();
				ChartControl.Refresh();
			}
			ChartControl.Refresh();
        }
        #endregion // Methods
    }
}
