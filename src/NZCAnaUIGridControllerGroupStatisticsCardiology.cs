/*
 * Extends the group statistics grid controller with BPS and BPM columns and values. CreateColumns
 * appends an N, mean and SEM trio for each after the base columns, and FillGrid writes each
 * group's statistics for parameter IDs 7 and 8 into them. Rows are filled from index 2 in the
 * enumeration order of the experiment's GroupStatistics dictionary, so the base fill must already
 * provide a row from index 2 for each group. IsFillingGrid is held true while these cells change.
 */
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// Grid with the two cardiology parameters, BPS and BPM, each shown as N, mean and SEM per
    /// group.
    /// </summary>
    internal class NZCAnaUIGridControllerGroupStatisticsCardiology : NZCAnaUIGridControllerGroupStatisticsBase
    {
        /// <summary>
        /// These names are the keys that FillGrid uses to find the cells that CreateColumns made,
        /// so both must use the same constants.
        /// </summary>
        private const String m_strBPSNColumnName = "BPSNColumnName";
        private const String m_strBPSMeanColumnName = "BPSMeanColumnName";
        private const String m_strBPSSEMColumnName = "BPSSEMColumnName";
        private const String m_strBPMNColumnName = "BPMNColumnName";
        private const String m_strBPMMeanColumnName = "BPMMeanColumnName";
        private const String m_strBPMSEMColumnName = "BPMSEMColumnName";
        /// <summary>
        /// The same parameter ids as the cardiology entries in the comparison grid, so both grids
        /// read the same statistics.
        /// </summary>
        private const long m_lBPSParameterId = 7L;
        private const long m_lBPMParameterId = 8L;
        public NZCAnaUIGridControllerGroupStatisticsCardiology(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) : base(dataGridView, mainInterface)
        { }
        protected override void CreateColumns()
        {
            // The base columns come first; the cardiology trios follow them, BPS before BPM.
            base.CreateColumns();
            this.AddNMeanSEMColumns(NZCTxtStrings.BPS, m_strBPSNColumnName, m_strBPSMeanColumnName, m_strBPSSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.BPM, m_strBPMNColumnName, m_strBPMMeanColumnName, m_strBPMSEMColumnName);
        }
        protected override void FillGrid()
        {
            // The base fill runs first; the flag is then set and turned off only after the last
            // cardiology write.
            base.FillGrid();
            this.IsFillingGrid = true;
            Dictionary<Tuple<String, String>, NZCAnaSGroupStatistics> groupStatsList = this.Experiment.GroupStatistics;
            // With no group statistics, the cardiology cells stay as they are.
            if (groupStatsList != null)
            {
                // Rows 0 and 1 are skipped; with three groups the values go into rows 2, 3 and 4.
                int rowIndex = 2;
                foreach (Tuple<String, String> groupName in groupStatsList.Keys)
                {
                    NZCAnaSGroupStatistics stats = groupStatsList[groupName];
                    // N is written as is; mean and SEM go through SetCellDoubleValue.
                    this.Grid.Rows[rowIndex].Cells[m_strBPSNColumnName].Value = stats.GetStatisticsForParameter(m_lBPSParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPSMeanColumnName], stats.GetStatisticsForParameter(m_lBPSParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPSSEMColumnName], stats.GetStatisticsForParameter(m_lBPSParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strBPMNColumnName].Value = stats.GetStatisticsForParameter(m_lBPMParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPMMeanColumnName], stats.GetStatisticsForParameter(m_lBPMParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPMSEMColumnName], stats.GetStatisticsForParameter(m_lBPMParameterId).SEM);
                    rowIndex++;
                }
            }
            this.IsFillingGrid = false;
        }
    }
}
