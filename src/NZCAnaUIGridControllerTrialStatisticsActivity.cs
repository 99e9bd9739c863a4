/*
 * Builds a grid of activity statistics with one row per subject selected for the activity
 * measurement, under two header rows that span several cells. CreateColumns adds the video file
 * and subject columns, one column per independent variable selected for activity, and then seven
 * groups of N, Mean and SEM columns. For each column it records a header entry in
 * m_lstSpannedHeaders, and a running column index keeps those entries lined up with the columns.
 * FillGrid clears the rows, writes the header rows from that list and passes each subject to
 * AddSubjectToGrid, which fills cells by column name and gets variable IDs from column tags. Any
 * selection in the grid is cleared as soon as it happens.
 */
using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Text;
using Melbelor.ZAF.VariableList.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    internal class NZCAnaUIGridControllerTrialStatisticsActivity : NZCBaseUIGridControllerBase
    {
        #region Data Members

        private const string m_strVideoFileColumnName = "VideoFileColumn";
        private const string m_strSubjectColumnName = "SubjectColumn";

        /// <summary>
        /// Each of the seven statistics has an N, a Mean and an SEM column. These names are the
        /// keys both when CreateColumns adds the columns and when AddSubjectToGrid looks up cells,
        /// so a name changed in one place changes both.
        /// </summary>
        private const string m_strBurstActivityPercentageNColumnName = "BAPNColumn";
        private const string m_strBurstActivityPercentageMeanColumnName = "BAPMeanColumn";
        private const string m_strBurstActivityPercentageSEMColumnName = "BAPSEMColumn";
        private const string m_strInactivityPercentageNColumnName = "IPNColumn";
        private const string m_strInactivityPercentageMeanColumnName = "IPMeanColumn";
        private const string m_strInactivityPercentageSEMColumnName = "IPSEMColumn";
        private const string m_strTotalBurstDurationSecondsNColumnName = "TBDSNColumn";
        private const string m_strTotalBurstDurationSecondsMeanColumnName = "TBDSMeanColumn";
        private const string m_strTotalBurstDurationSecondsSEMColumnName = "TBDSSEMColumn";
        private const string m_strMeanBurstDurationSecondsNColumnName = "MBDSNColumn";
        private const string m_strMeanBurstDurationSecondsMeanColumnName = "MBDSMeanColumn";
        private const string m_strMeanBurstDurationSecondsSEMColumnName = "MBDSSEMColumn";
        private const string m_strInactivityDurationSecondsNColumnName = "IDSNColumn";
        private const string m_strInactivityDurationSecondsMeanColumnName = "IDSMeanColumn";
        private const string m_strInactivityDurationSecondsSEMColumnName = "IDSSEMColumn";
        private const string m_strBurstCountNColumnName = "BCNColumn";
        private const string m_strBurstCountMeanColumnName = "BCMeanColumn";
        private const string m_strBurstCountSEMColumnName = "BCSEMColumn";
        private const string m_strBurstCountPerMinuteNColumnName = "BCPMNColumn";
        private const string m_strBurstCountPerMinuteMeanColumnName = "BCPMMeanColumn";
        private const string m_strBurstCountPerMinuteSEMColumnName = "BCPMSEMColumn";

        /// <summary>
        /// Each entry holds header row, first column, rows covered, columns covered and text, as
        /// the values used here show. Single columns use (0, c, 2, 1) to fill both header rows. A
        /// statistic group uses (0, c, 1, 3) over its three columns, with N, Mean and SEM at (1,
        /// c..c+2, 1, 1). The list is initialised where it is declared, so it exists before any
        /// constructor body runs.
        /// </summary>
        private List<Tuple<int, int, int, int, string>> m_lstSpannedHeaders = new List<Tuple<int, int, int, int, string>>();
        /// <summary>
        /// Holds the names of the independent-variable columns in the order CreateColumns added
        /// them, so AddSubjectToGrid can walk exactly those columns.
        /// </summary>
        private List<string> m_lstIVColumnNames = new List<string>();
        #endregion // Data Members

        #region Constructors
        /// <summary>
        /// The handler is attached before FillGrid runs. FillGrid relies on the columns, tags and
        /// header entries that CreateColumns leaves behind; without them, the lookups by column
        /// name in AddSubjectToGrid would fail.
        /// </summary>
        public NZCAnaUIGridControllerTrialStatisticsActivity(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) :
          base(dataGridView, mainInterface, Color.White)
        {
            Grid.SelectionChanged += Grid_SelectionChanged;

            FillGrid();
        }
        #endregion // Constructors

        #region Public Methods and Operators.

        /// <summary>
        /// Cell selection is switched on here, but Grid_SelectionChanged clears any selection, so
        /// the grid never keeps one.
        /// </summary>
        protected override void SetupGrid()
        {
            base.SetupGrid();
            Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        }

        /// <summary>
        /// lnCurrentColumn must move forward exactly once for each AddTextBoxColumn call, in the
        /// same order as the columns. A column added without moving the index shifts every later
        /// header by one. With two independent variables, those take indexes 2 and 3, and burst
        /// activity gets header (0, 4, 1, 3) with N, Mean and SEM at 4, 5 and 6. The next group
        /// starts at 7, and the last SEM ends at index 2 + 2 + 21 - 1 = 24.
        /// </summary>
        protected override void CreateColumns()
        {
            int lnCurrentColumn = 0;

            DataGridViewTextBoxColumn lcolVideoFileColumn = base.AddTextBoxColumn(string.Empty, m_strVideoFileColumnName, true, true, DataGridViewAutoSizeColumnMode.None);
            // The video file column is given a fixed width of 100 instead of an automatic size
            // mode.
            lcolVideoFileColumn.Width = 100;
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, NZCTxtStrings.VideoFile));
            base.AddTextBoxColumn(string.Empty, m_strSubjectColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, NZCTxtStrings.Subject));

            // When no variable is selected, no columns are added here and the first statistic
            // group starts at index 2.
            foreach(NZCVlstSVariable lcurVariable in Experiment.GetVariablesSelectedForMeasurementType(VariableType.Independent, MeasurementType.Activity))
            {
                // AddSubjectToGrid finds cells by this name, so each variable's name must produce
                // a column name that no other column uses.
                string lstrVariableColumnName = lcurVariable.Name + "Column";
                m_lstIVColumnNames.Add(lstrVariableColumnName);

                DataGridViewTextBoxColumn lcolVariableColumn = base.AddTextBoxColumn(string.Empty, lstrVariableColumnName, true, true);
                
                // The variable object is kept on the column so AddSubjectToGrid can read its ID
                // back for every row.
                lcolVariableColumn.Tag = lcurVariable;
                m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, lcurVariable.Name));
            }

            base.AddTextBoxColumn(string.Empty, m_strBurstActivityPercentageNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strBurstActivityPercentageMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strBurstActivityPercentageSEMColumnName, true, true);
            // The group title is placed at the group's first index without moving it. The three
            // sub-header lines that follow then move the index across N, Mean and SEM, which
            // leaves it at the next group's first column.
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.BurstActivityPercentage));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

            base.AddTextBoxColumn(string.Empty, m_strInactivityPercentageNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strInactivityPercentageMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strInactivityPercentageSEMColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.InactivityPercentage));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

            base.AddTextBoxColumn(string.Empty, m_strTotalBurstDurationSecondsNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strTotalBurstDurationSecondsMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strTotalBurstDurationSecondsSEMColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.TotalBurstDurationInSeconds));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

            base.AddTextBoxColumn(string.Empty, m_strMeanBurstDurationSecondsNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strMeanBurstDurationSecondsMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strMeanBurstDurationSecondsSEMColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.MeanBurstDurationInSeconds));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

            base.AddTextBoxColumn(string.Empty, m_strInactivityDurationSecondsNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strInactivityDurationSecondsMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strInactivityDurationSecondsSEMColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.InactivityDurationInSeconds));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

            base.AddTextBoxColumn(string.Empty, m_strBurstCountNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strBurstCountMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strBurstCountSEMColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.BurstCount));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

            base.AddTextBoxColumn(string.Empty, m_strBurstCountPerMinuteNColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strBurstCountPerMinuteMeanColumnName, true, true);
            base.AddTextBoxColumn(string.Empty, m_strBurstCountPerMinuteSEMColumnName, true, true);
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.BurstCountPerMinute));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));
        }

        /// <summary>
        /// Rebuilds every row, header rows included, from the current subject selection, so calling
        /// it again replaces the earlier content rather than adding to it.
        /// </summary>
        protected override void FillGrid()
        {
            // The flag is true only while the rows are being rebuilt, and it is set back to false
            // once every subject has been added.
            IsFillingGrid = true;
            Grid.Rows.Clear();

            // The two header rows are added first, so the subject rows follow them in the grid.
            AddSpannedHeaderRows(2, m_lstSpannedHeaders);

            int lnNumberOfSubjects;
            // The subject count is not used here. The cast assumes that every subject returned for
            // the activity measurement is an activity subject; any other type throws while the
            // loop enumerates.
            IEnumerable<NZCActSActivitySubject> lenmrSubjects = Experiment.GetDataSelectedSubjects(MeasurementType.Activity, out lnNumberOfSubjects).Cast<NZCActSActivitySubject>();
            // Cast works lazily, so a subject of another type fails only when the loop reaches it.
            // Rows for the subjects before it have already been added by then.
            foreach (NZCActSActivitySubject lcurSubject in lenmrSubjects)
            {
                AddSubjectToGrid(lcurSubject);
            }

            IsFillingGrid = false;
        }

        #endregion // Public Methods and Operators.

        #region Private Methods

        /// <summary>
        /// Adds one row for the subject. It writes the file name and the subject's name, then one
        /// value for each independent-variable column, then N, Mean and SEM for each of the seven
        /// statistics.
        /// </summary>
        private void AddSubjectToGrid(NZCActSActivitySubject subject)
        {
            int lnNewRowIndex = Grid.Rows.Add();

            // Only the file name is shown, without its folder.
            Grid.Rows[lnNewRowIndex].Cells[m_strVideoFileColumnName].Value = Path.GetFileName(subject.Trial.VideoFilePath);
            Grid.Rows[lnNewRowIndex].Cells[m_strSubjectColumnName].Value = subject.Name;

            // Only the columns that CreateColumns recorded are visited, so variables selected
            // later get no cell until the columns are built again.
            foreach (string lstrColumName in m_lstIVColumnNames)
            {
                // The cast depends on CreateColumns having stored an NZCVlstSVariable in the Tag
                // of every column in the list.
                NZCVlstSVariable lvarVariable = (NZCVlstSVariable)Grid.Columns[lstrColumName].Tag;
                Grid.Rows[lnNewRowIndex].Cells[lstrColumName].Value = subject.GetVariableValue(lvarVariable.ID);
            }


            // The count goes into the cell as it is, while Mean and SEM are passed through the
            // base helper SetCellDoubleValue.
            Grid.Rows[lnNewRowIndex].Cells[m_strBurstActivityPercentageNColumnName].Value = subject.BurstActivityPercentage.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBurstActivityPercentageMeanColumnName], subject.BurstActivityPercentage.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBurstActivityPercentageSEMColumnName], subject.BurstActivityPercentage.SEM);

            Grid.Rows[lnNewRowIndex].Cells[m_strInactivityPercentageNColumnName].Value = subject.InactivityPercentage.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strInactivityPercentageMeanColumnName], subject.InactivityPercentage.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strInactivityPercentageSEMColumnName], subject.InactivityPercentage.SEM);

            Grid.Rows[lnNewRowIndex].Cells[m_strTotalBurstDurationSecondsNColumnName].Value = subject.TotalBurstDurationInSeconds.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strTotalBurstDurationSecondsMeanColumnName], subject.TotalBurstDurationInSeconds.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strTotalBurstDurationSecondsSEMColumnName], subject.TotalBurstDurationInSeconds.SEM);
            
            Grid.Rows[lnNewRowIndex].Cells[m_strMeanBurstDurationSecondsNColumnName].Value = subject.MeanBurstDurationInSeconds.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strMeanBurstDurationSecondsMeanColumnName], subject.MeanBurstDurationInSeconds.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strMeanBurstDurationSecondsSEMColumnName], subject.MeanBurstDurationInSeconds.SEM);
            
            // The inactivity-duration columns take the subject's TotalInactivityDurationInSeconds
            // statistic.
            Grid.Rows[lnNewRowIndex].Cells[m_strInactivityDurationSecondsNColumnName].Value = subject.TotalInactivityDurationInSeconds.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strInactivityDurationSecondsMeanColumnName], subject.TotalInactivityDurationInSeconds.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strInactivityDurationSecondsSEMColumnName], subject.TotalInactivityDurationInSeconds.SEM);

            Grid.Rows[lnNewRowIndex].Cells[m_strBurstCountNColumnName].Value = subject.BurstCount.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBurstCountMeanColumnName], subject.BurstCount.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBurstCountSEMColumnName], subject.BurstCount.SEM);
            
            Grid.Rows[lnNewRowIndex].Cells[m_strBurstCountPerMinuteNColumnName].Value = subject.BurstCountPerMinute.NumberOfValues;
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBurstCountPerMinuteMeanColumnName], subject.BurstCountPerMinute.Mean);
            SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBurstCountPerMinuteSEMColumnName], subject.BurstCountPerMinute.SEM);
        }


        #endregion // Private Methods

        #region Event Handlers

        /// <summary>
        /// Clearing the selection on every change means a click never leaves a cell highlighted.
        /// </summary>
        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            Grid.ClearSelection();
        }

        #endregion // Event Handlers
    }
}
