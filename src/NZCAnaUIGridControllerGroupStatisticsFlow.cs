/*
 * Shows, for each group, the N, mean and SEM of the flow-activity parameter (id 9). The base
 * columns and base fill come first, then three columns are added and one row per group is written
 * from row 2 onward, using the same three column names.
 */
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    internal class NZCAnaUIGridControllerGroupStatisticsFlow : NZCAnaUIGridControllerGroupStatisticsBase
    {
        private const String m_strFAPNColumnName = "FAPNColumnName";
        private const String m_strFAPMeanColumnName = "FAPMeanColumnName";
        private const String m_strFAPSEMColumnName = "FAPSEMColumnName";
        /// <summary>
        /// This is the same id the comparison grid uses for flow activity.
        /// </summary>
        private const long m_lFlowActivityParameterId = 9L;
        public NZCAnaUIGridControllerGroupStatisticsFlow(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) : base(dataGridView, mainInterface)
        { }
        protected override void CreateColumns()
        {
            base.CreateColumns();
            this.AddNMeanSEMColumns(NZCTxtStrings.FlowActivityPercentage, m_strFAPNColumnName, m_strFAPMeanColumnName, m_strFAPSEMColumnName);
        }
        protected override void FillGrid()
        {
            base.FillGrid();
            this.IsFillingGrid = true;
            Dictionary<Tuple<String, String>, NZCAnaSGroupStatistics> groupStatsList = this.Experiment.GroupStatistics;
            if (groupStatsList != null)
            {
                // Rows 0 and 1 are not written. Groups fill rows 2, 3 and so on, in the
                // dictionary's enumeration order, and those rows must already exist.
                int rowIndex = 2;
                foreach (Tuple<String, String> groupName in groupStatsList.Keys)
                {
                    NZCAnaSGroupStatistics stats = groupStatsList[groupName];
                    // N is stored raw, while Mean and SEM go through SetCellDoubleValue.
                    this.Grid.Rows[rowIndex].Cells[m_strFAPNColumnName].Value = stats.GetStatisticsForParameter(m_lFlowActivityParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strFAPMeanColumnName], stats.GetStatisticsForParameter(m_lFlowActivityParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strFAPSEMColumnName], stats.GetStatisticsForParameter(m_lFlowActivityParameterId).SEM);
                    rowIndex++;
                }
            }
            this.IsFillingGrid = false;
        }
    }
}
