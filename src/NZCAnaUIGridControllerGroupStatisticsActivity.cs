/*
 * Shows, for each group, the N, mean and SEM of seven fixed activity parameters in a grid.
 * CreateColumns lets the base class build its columns first, then adds three columns per
 * parameter. FillGrid lets the base class fill first, then walks the experiment's group statistics
 * and writes one row per group, starting at row 2. Both overrides use the same column-name
 * constants and parameter ids, so CreateColumns must have run before FillGrid can find any cell by
 * name.
 */
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    internal class NZCAnaUIGridControllerGroupStatisticsActivity : NZCAnaUIGridControllerGroupStatisticsBase
    {
        /// <summary>
        /// Each parameter has an N, a Mean and an SEM column, and these names serve both as the
        /// names given at creation and as the keys used in FillGrid. A name FillGrid uses must
        /// match a created column exactly, or the DataGridView cell lookup throws.
        /// </summary>
        private const String m_strBAPNColumnName = "BAPNColumnName";
        private const String m_strBAPMeanColumnName = "BAPMeanColumnName";
        private const String m_strBAPSEMColumnName = "BAPSEMColumnName";
        private const String m_strIPNColumnName = "IPNColumnName";
        private const String m_strIPMeanColumnName = "IPMeanColumnName";
        private const String m_strIPSEMColumnName = "IPSEMColumnName";
        private const String m_strTBDSNColumnName = "TBDSNColumnName";
        private const String m_strTBDSMeanColumnName = "TBDSMeanColumnName";
        private const String m_strTBDSSEMColumnName = "TBDSSEMColumnName";
        private const String m_strMBDSNColumnName = "MBDSNColumnName";
        private const String m_strMBDSMeanColumnName = "MBDSMeanColumnName";
        private const String m_strMBDSSEMColumnName = "MBDSSEMColumnName";
        private const String m_strIDSNColumnName = "IDSNColumnName";
        private const String m_strIDSMeanColumnName = "IDSMeanColumnName";
        private const String m_strIDSSEMColumnName = "IDSSEMColumnName";
        private const String m_strBCNColumnName = "BCNColumnName";
        private const String m_strBCMeanColumnName = "BCMeanColumnName";
        private const String m_strBCSEMColumnName = "BCSEMColumnName";
        private const String m_strBCPMNColumnName = "BCPMNColumnName";
        private const String m_strBCPMMeanColumnName = "BCPMMeanColumnName";
        private const String m_strBCPMSEMColumnName = "BCPMSEMColumnName";
        /// <summary>
        /// These are the parameter keys passed to GetStatisticsForParameter. Ids 0 to 6 are the
        /// same values the comparison grid uses for the parameters of the same names.
        /// </summary>
        private const long m_lBurstActivityParameterId = 0L;
        private const long m_lInactivityParameterId = 1L;
        private const long m_lTotalBurstDurationParameterId = 2L;
        private const long m_lMeanBurstDurationParameterId = 3L;
        private const long m_lInactivityDurationParameterId = 4L;
        private const long m_lBurstCountParameterId = 5L;
        private const long m_lBurstCountPerMinuteParameterId = 6L;
        public NZCAnaUIGridControllerGroupStatisticsActivity(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) : base(dataGridView, mainInterface)
        { }
        /// <summary>
        /// The base columns are added first, then each parameter adds its three columns in the
        /// order listed here, which fixes the order in which the columns are added.
        /// </summary>
        protected override void CreateColumns()
        {
            base.CreateColumns();
            // The first argument is the label text the three columns share. The remaining three
            // are the names that FillGrid later uses to find the cells.
            this.AddNMeanSEMColumns(NZCTxtStrings.BurstActivityPercentage, m_strBAPNColumnName, m_strBAPMeanColumnName, m_strBAPSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.InactivityPercentage, m_strIPNColumnName, m_strIPMeanColumnName, m_strIPSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.TotalBurstDurationInSeconds, m_strTBDSNColumnName, m_strTBDSMeanColumnName, m_strTBDSSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.MeanBurstDurationInSeconds, m_strMBDSNColumnName, m_strMBDSMeanColumnName, m_strMBDSSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.InactivityDurationInSeconds, m_strIDSNColumnName, m_strIDSMeanColumnName, m_strIDSSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.BurstCount, m_strBCNColumnName, m_strBCMeanColumnName, m_strBCSEMColumnName);
            this.AddNMeanSEMColumns(NZCTxtStrings.BurstCountPerMinute, m_strBCPMNColumnName, m_strBCPMMeanColumnName, m_strBCPMSEMColumnName);
        }
        /// <summary>
        /// No rows are added here, only cell values written. Rows from index 2 onward must already
        /// exist, one per group, when this runs, or the Rows indexer throws.
        /// </summary>
        protected override void FillGrid()
        {
            base.FillGrid();
            // The flag is raised only after base.FillGrid has returned, so it covers just the
            // writes below. It is cleared at the end even when there are no group statistics.
            this.IsFillingGrid = true;
            Dictionary<Tuple<String, String>, NZCAnaSGroupStatistics> groupStatsList = this.Experiment.GroupStatistics;
            // A null dictionary leaves the grid as the base class filled it.
            if (groupStatsList != null)
            {
                // Rows 0 and 1 are never written here. With three groups, for example, the values
                // land in rows 2, 3 and 4.
                int rowIndex = 2;
                // Row order follows the dictionary's key enumeration. The key pair is used only to
                // fetch the statistics and is not written to the grid.
                foreach (Tuple<String, String> groupName in groupStatsList.Keys)
                {
                    NZCAnaSGroupStatistics stats = groupStatsList[groupName];
                    // N is stored as the raw NumberOfValues, while Mean and SEM go through
                    // SetCellDoubleValue. Each parameter's statistics are fetched again, with the
                    // same id, for each of its three cells.
                    this.Grid.Rows[rowIndex].Cells[m_strBAPNColumnName].Value = stats.GetStatisticsForParameter(m_lBurstActivityParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBAPMeanColumnName], stats.GetStatisticsForParameter(m_lBurstActivityParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBAPSEMColumnName], stats.GetStatisticsForParameter(m_lBurstActivityParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strIPNColumnName].Value = stats.GetStatisticsForParameter(m_lInactivityParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIPMeanColumnName], stats.GetStatisticsForParameter(m_lInactivityParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIPSEMColumnName], stats.GetStatisticsForParameter(m_lInactivityParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strTBDSNColumnName].Value = stats.GetStatisticsForParameter(m_lTotalBurstDurationParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strTBDSMeanColumnName], stats.GetStatisticsForParameter(m_lTotalBurstDurationParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strTBDSSEMColumnName], stats.GetStatisticsForParameter(m_lTotalBurstDurationParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strMBDSNColumnName].Value = stats.GetStatisticsForParameter(m_lMeanBurstDurationParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strMBDSMeanColumnName], stats.GetStatisticsForParameter(m_lMeanBurstDurationParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strMBDSSEMColumnName], stats.GetStatisticsForParameter(m_lMeanBurstDurationParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strIDSNColumnName].Value = stats.GetStatisticsForParameter(m_lInactivityDurationParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIDSMeanColumnName], stats.GetStatisticsForParameter(m_lInactivityDurationParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIDSSEMColumnName], stats.GetStatisticsForParameter(m_lInactivityDurationParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strBCNColumnName].Value = stats.GetStatisticsForParameter(m_lBurstCountParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCMeanColumnName], stats.GetStatisticsForParameter(m_lBurstCountParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCSEMColumnName], stats.GetStatisticsForParameter(m_lBurstCountParameterId).SEM);
                    this.Grid.Rows[rowIndex].Cells[m_strBCPMNColumnName].Value = stats.GetStatisticsForParameter(m_lBurstCountPerMinuteParameterId).NumberOfValues;
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCPMMeanColumnName], stats.GetStatisticsForParameter(m_lBurstCountPerMinuteParameterId).Mean);
                    this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCPMSEMColumnName], stats.GetStatisticsForParameter(m_lBurstCountPerMinuteParameterId).SEM);
                    // The row advances once per group, so the nth key enumerated fills row n + 1
                    // (counting n from 1).
                    rowIndex++;
                }
            }
            // Cleared on the normal path only after every group row has been written.
            this.IsFillingGrid = false;
        }
    }
}
