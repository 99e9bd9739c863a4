/*
 * Base controller for group statistics grids. It builds one leading text column for each grouping
 * independent variable the experiment has set, and one row for each group key, under two header
 * rows built from spanned header entries. CreateColumns resets the column index, the IV column
 * names, the header list and the grid columns. Derived classes then add statistic column triples
 * through AddNMeanSEMColumns, which extends the same header list and index. A settings change is
 * moved onto the grid's thread, rebuilds the columns and refills the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Analysis.UI {
    /// <summary>
    /// This class implements a controller for a grid view control. This class is intented to be a base
    /// class for all group statistics grid controllers needing two independent variables.
    /// </summary>
    internal abstract class NZCAnaUIGridControllerGroupStatisticsBase : NZCBaseUIGridControllerBase {
        /// <summary>
        /// FillGrid is virtual, so a derived override runs here before the derived constructor's
        /// body.
        /// </summary>
        public NZCAnaUIGridControllerGroupStatisticsBase(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) :
                   base(dataGridView, mainInterface, Color.White) {
            Grid.SelectionChanged += this.Grid_SelectionChanged;
            this.FillGrid();
        }
        protected override void SetupGrid() {
            base.SetupGrid();
        }
        protected override void CreateColumns() {
            // Keep track of the column index we are adding new columns at.
            m_iColumnIndex = 0;
            m_lstIVColumnNames.Clear();
            m_lstSpannedHeaders.Clear();
            Grid.Columns.Clear();
            // An ID equal to the none or the undefined marker adds no column, so the grid gets
            // zero, one or two IV columns.
            if ((this.Experiment.GroupIndependentVariableID1 != NZCVlstSVariable.IDNone) &&
                (this.Experiment.GroupIndependentVariableID1 != NZCVlstSVariable.IDUndefined)) {
                NZCVlstSVariable varIndependent = this.Experiment.GetVariable(this.Experiment.GroupIndependentVariableID1);
                string strIndependentVariableColumnName = varIndependent.Name + "Column";
                m_lstIVColumnNames.Add(strIndependentVariableColumnName);
                DataGridViewTextBoxColumn columnIndependentVariable = this.AddTextBoxColumn(varIndependent.Name,
                    strIndependentVariableColumnName, true, true);
                columnIndependentVariable.Tag = varIndependent;
                // Going by the values passed here and in AddNMeanSEMColumns, the tuple holds the
                // header row, column, rows spanned, columns spanned and text. An IV header starts
                // at row 0 and spans both header rows.
                m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, m_iColumnIndex++, 2, 1, varIndependent.Name));
            }
            if ((this.Experiment.GroupIndependentVariableID2 != NZCVlstSVariable.IDNone) &&
                (this.Experiment.GroupIndependentVariableID2 != NZCVlstSVariable.IDUndefined)) {
                NZCVlstSVariable varIndependent = this.Experiment.GetVariable(this.Experiment.GroupIndependentVariableID2);
                string strIndependentVariableColumnName = varIndependent.Name + "Column";
                m_lstIVColumnNames.Add(strIndependentVariableColumnName);
                DataGridViewTextBoxColumn columnIndependentVariable = this.AddTextBoxColumn(varIndependent.Name,
                    strIndependentVariableColumnName, true, true);
                columnIndependentVariable.Tag = varIndependent;
                m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, m_iColumnIndex++, 2, 1, varIndependent.Name));
            }
        }
        protected override void FillGrid() {
            this.IsFillingGrid = true;
            Grid.Rows.Clear();
            // With no columns, for example when neither grouping ID is set and nothing else was
            // added, the grid is left empty.
            if (Grid.ColumnCount > 0) {
                // The two header rows go in before any data rows.
                this.AddSpannedHeaderRows(2, m_lstSpannedHeaders);
                // One row is added per key, in the dictionary's enumeration order. Item1 goes to
                // column 0 when at least one IV column exists, and Item2 goes to column 1 when two
                // exist; statistic cells are not set here.
                Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics> dicGroupStatistics = this.Experiment.GroupStatistics;
                if (dicGroupStatistics != null) {
                    foreach (Tuple<string, string> keyPair in dicGroupStatistics.Keys) {
                        int iRowIndex = Grid.Rows.Add();
                        if(m_lstIVColumnNames.Count > 0) {
                            Grid.Rows[iRowIndex].Cells[0].Value = keyPair.Item1;
                        }
                        if (m_lstIVColumnNames.Count > 1) {
                            Grid.Rows[iRowIndex].Cells[1].Value = keyPair.Item2;
                        }
                    }
                }
            }
            this.IsFillingGrid = false;
        }
        protected override void OnApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint) {
            // Events may arrive on another thread. Invoke runs the handler on the grid's thread
            // and waits for it to finish.
            if (Grid.InvokeRequired) {
                ApplicationEventHandler eventHandler = new ApplicationEventHandler(HandleApplicationEvent);
                Grid.Invoke(eventHandler, new object[] { e, hint });
            }
            else {
                this.HandleApplicationEvent(e, hint);
            }
        }
        protected virtual void HandleApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint) {
            // Other events are ignored here; overrides can add to this.
            if (e == ApplicationEvent.ExperimentSettingsChanged) {
                // This implies that the independent variable that determine the grouping have been changed.
                // Update the columns and fill the grid.
                this.CreateColumns();
                // Columns are rebuilt first because FillGrid depends on the column count and on
                // the header list that CreateColumns refills.
                this.FillGrid();
            }
        }
        protected void AddNMeanSEMColumns(string strParameter, string strNColumnName,
            string strMeanColumnName, string strSEMColumName) {
            this.AddTextBoxColumn(string.Empty, strNColumnName, true, true);
            this.AddTextBoxColumn(string.Empty, strMeanColumnName, true, true);
            this.AddTextBoxColumn(string.Empty, strSEMColumName, true, true);
            // The parameter header sits at the current index without advancing it and spans three
            // columns above the N, Mean and SEM labels on row 1. Example: with two IV columns the
            // index is 2, the parameter covers columns 2 to 4, and the index ends at 5.
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, m_iColumnIndex, 1, 3, strParameter));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, m_iColumnIndex++, 1, 1, NZCTxtStrings.N));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, m_iColumnIndex++, 1, 1, NZCTxtStrings.Mean));
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, m_iColumnIndex++, 1, 1, NZCTxtStrings.SEM));
        }
        /// <summary>
        /// Remove any selection made. Do not syncronize.
        /// </summary>
        private void Grid_SelectionChanged(object sender, EventArgs e) {
            // This runs on every selection change, so cells never stay selected.
            Grid.ClearSelection();
        }

        /// <summary>
        /// Its count, not which IDs are set, decides which key items FillGrid writes.
        /// </summary>
        private List<string> m_lstIVColumnNames = new List<string>();
        protected List<Tuple<int, int, int, int, string>> m_lstSpannedHeaders = new List<Tuple<int, int, int, int, string>>();
        /// <summary>
        /// The column index we are at.
        /// </summary>
        protected int m_iColumnIndex;
    }
}
