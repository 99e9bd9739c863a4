/*
 * Builds a grid of cardiology statistics with one row per subject selected for the cardiology
 * measurement, under two header rows that span several cells. CreateColumns adds the video file
 * and subject columns, one column per independent variable selected for cardiology, and then N,
 * Mean and SEM groups for BPS and BPM. For each column it records a header entry in
 * m_lstSpannedHeaders, keeping a running column index in step with the columns. FillGrid clears
 * the rows, writes the header rows and fills one row per subject by column name. Any selection in
 * the grid is cleared as soon as it happens.
 */
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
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
   internal class NZCAnaUIGridControllerTrialStatisticsCardiology : NZCBaseUIGridControllerBase
   {
      #region Data Members

      private const string m_strVideoFileColumnName = "VideoFileColumn";
      private const string m_strSubjectColumnName = "SubjectColumn";
      private const string m_strBPSNColumnName = "BPSNColumn";
      private const string m_strBPSMeanColumnName = "BPSMeanColumn";
      private const string m_strBPSSEMColumnName = "BPSSEMColumn";
      private const string m_strBPMNColumnName = "BPMNColumn";
      private const string m_strBPMMeanColumnName = "BPMMeanColumn";
      private const string m_strBPMSEMColumnName = "BPMSEMColumn";

      /// <summary>
      /// Each entry holds header row, first column, rows covered, columns covered and text. (0, c,
      /// 2, 1) fills both header rows for a single column; (0, c, 1, 3) spans a statistic group,
      /// with its N, Mean and SEM headers on row 1.
      /// </summary>
      private List<Tuple<int, int, int, int, string>> m_lstSpannedHeaders = new List<Tuple<int, int, int, int, string>>();
      private List<string> m_lstIVColumnNames = new List<string>();
      #endregion // Data Members

      #region Constructors
      public NZCAnaUIGridControllerTrialStatisticsCardiology(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) :
       base(dataGridView, mainInterface, Color.White)
      {
         // FillGrid relies on the column names, tags and header entries that CreateColumns has set
         // up.
         Grid.SelectionChanged += Grid_SelectionChanged;

         FillGrid();
      }
      #endregion // Constructors

      #region Public Methods and Operators.

      protected override void SetupGrid()
      {
         base.SetupGrid();
         Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
      }

      protected override void CreateColumns()
      {
         // The index must move once per column, in the order the columns are added. With one
         // independent variable at index 2, BPS covers 3 to 5 and BPM covers 6 to 8.
         int lnCurrentColumn = 0;

         DataGridViewTextBoxColumn lcolVideoFileColumn = base.AddTextBoxColumn(string.Empty, m_strVideoFileColumnName, true, true, DataGridViewAutoSizeColumnMode.None);
         lcolVideoFileColumn.Width = 100;
			m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, NZCTxtStrings.VideoFile));
			base.AddTextBoxColumn(string.Empty, m_strSubjectColumnName, true, true);
			m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, NZCTxtStrings.Subject));

			// The variable list is read once, here, so the variable columns stay fixed until
			// CreateColumns runs again.
			foreach (NZCVlstSVariable lcurVariable in Experiment.GetVariablesSelectedForMeasurementType(VariableType.Independent, MeasurementType.Cardiology))
			{
				string lstrVariableColumnName = lcurVariable.Name + "Column";
				m_lstIVColumnNames.Add(lstrVariableColumnName);

				DataGridViewTextBoxColumn lcolVariableColumn = base.AddTextBoxColumn(string.Empty, lstrVariableColumnName, true, true);
				// AddSubjectToGrid reads this tag back to get the variable ID for each row.
				lcolVariableColumn.Tag = lcurVariable;
				m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, lcurVariable.Name));
			}

			base.AddTextBoxColumn(string.Empty, m_strBPSNColumnName, true, true);
         base.AddTextBoxColumn(string.Empty, m_strBPSMeanColumnName, true, true);
         base.AddTextBoxColumn(string.Empty, m_strBPSSEMColumnName, true, true);
         // The group title is recorded at the first BPS index without moving it, and the three
         // sub-header lines then step across N, Mean and SEM.
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.BPS));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));

         base.AddTextBoxColumn(string.Empty, m_strBPMNColumnName, true, true);
         base.AddTextBoxColumn(string.Empty, m_strBPMMeanColumnName, true, true);
         base.AddTextBoxColumn(string.Empty, m_strBPMSEMColumnName, true, true);
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.BPM));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));
      }

      /// <summary>
      /// Clearing the rows removes the earlier header rows as well, so header rows and subject rows
      /// are all rebuilt from scratch.
      /// </summary>
      protected override void FillGrid()
      {
         IsFillingGrid = true;
         Grid.Rows.Clear();

			AddSpannedHeaderRows(2, m_lstSpannedHeaders);

         int lnNumberOfSubjects;
         // The cast runs during the loop, so a subject that is not a cardiology subject stops the
         // fill after the rows already added. The count from the out parameter is not used.
         IEnumerable<NZCCrdSCardiologySubject> lenmrSubjects = Experiment.GetDataSelectedSubjects(MeasurementType.Cardiology, out lnNumberOfSubjects).Cast<NZCCrdSCardiologySubject>();
         foreach (NZCCrdSCardiologySubject lcurSubject in lenmrSubjects)
         {
            AddSubjectToGrid(lcurSubject);
         }

         IsFillingGrid = false;
      }

      #endregion // Public Methods and Operators.

      #region Private Methods

      /// <summary>
      /// Fills a new row with the video file name, the subject's name, the independent-variable
      /// values and the N, Mean and SEM of BPS and BPM.
      /// </summary>
      private void AddSubjectToGrid(NZCCrdSCardiologySubject subject)
      {
         int lnNewRowIndex = Grid.Rows.Add();

         // Only the file name is displayed.
         Grid.Rows[lnNewRowIndex].Cells[m_strVideoFileColumnName].Value = Path.GetFileName(subject.Trial.VideoFilePath);
         Grid.Rows[lnNewRowIndex].Cells[m_strSubjectColumnName].Value = subject.Name;

			foreach (string lstrColumName in m_lstIVColumnNames)
			{
				NZCVlstSVariable lvarVariable = (NZCVlstSVariable)Grid.Columns[lstrColumName].Tag;
				// Each value is fetched by the ID of the variable stored in the column's Tag.
				Grid.Rows[lnNewRowIndex].Cells[lstrColumName].Value = subject.GetVariableValue(lvarVariable.ID);
			}

			// The count is stored as it is; Mean and SEM go through SetCellDoubleValue.
			Grid.Rows[lnNewRowIndex].Cells[m_strBPSNColumnName].Value = subject.BPS.NumberOfValues;
         SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBPSMeanColumnName], subject.BPS.Mean);
         SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBPSSEMColumnName], subject.BPS.SEM);

         Grid.Rows[lnNewRowIndex].Cells[m_strBPMNColumnName].Value = subject.BPM.NumberOfValues;
         SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBPMMeanColumnName], subject.BPM.Mean);
         SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strBPMSEMColumnName], subject.BPM.SEM);
      }


      #endregion // Private Methods

      #region Event Handlers

      /// <summary>
      /// Any selection is dropped as soon as it is made.
      /// </summary>
      private void Grid_SelectionChanged(object sender, EventArgs e)
      {
         Grid.ClearSelection();
      }

      #endregion // Event Handlers
   }
}
