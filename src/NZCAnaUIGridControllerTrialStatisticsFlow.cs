/*
 * Builds a grid of flow activity statistics with one row per subject selected for the flow
 * measurement, under two header rows that span several cells. CreateColumns adds the video file
 * and subject columns, one column per independent variable selected for flow, and a single N, Mean
 * and SEM group for flow activity percentage. Each column also gets a header entry kept in line by
 * a running column index. FillGrid clears the rows, adds the header rows and then fills one row
 * per subject. Any selection is cleared as soon as it happens.
 */
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Flow.Service.DataClasses;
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
   internal class NZCAnaUIGridControllerTrialStatisticsFlow : NZCBaseUIGridControllerBase
   {
      #region Data Members

      private const string m_strVideoFileColumnName = "VideoFileColumn";
      private const string m_strSubjectColumnName = "SubjectColumn";
      private const string m_strFASNColumnName = "FlowActivityNColumn";
      private const string m_strFAMeanColumnName = "FlowActivityMeanColumn";
      private const string m_strFASEMColumnName = "FlowActivitySEMColumn";

      /// <summary>
      /// Each entry holds header row, first column, rows covered, columns covered and text. The
      /// single columns span both header rows, and the flow activity group spans three columns on
      /// row 0.
      /// </summary>
      private List<Tuple<int, int, int, int, string>> m_lstSpannedHeaders = new List<Tuple<int, int, int, int, string>>();
      private List<string> m_lstIVColumnNames = new List<string>();
      #endregion // Data Members

      #region Constructors
      public NZCAnaUIGridControllerTrialStatisticsFlow(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) :
       base(dataGridView, mainInterface, Color.White)
      {
         // FillGrid depends on the columns and header entries that CreateColumns has already set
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
         // The index must move once per column added. With no independent variables, the flow
         // activity group covers indexes 2 to 4.
         int lnCurrentColumn = 0;

         DataGridViewTextBoxColumn lcolVideoFileColumn = base.AddTextBoxColumn(string.Empty, m_strVideoFileColumnName, true, true, DataGridViewAutoSizeColumnMode.None);
         lcolVideoFileColumn.Width = 100;
			m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, NZCTxtStrings.VideoFile));
			base.AddTextBoxColumn(NZCTxtStrings.Subject, m_strSubjectColumnName, true, true);
			m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, NZCTxtStrings.Subject));

			foreach (NZCVlstSVariable lcurVariable in Experiment.GetVariablesSelectedForMeasurementType(VariableType.Independent, MeasurementType.Flow))
			{
				string lstrVariableColumnName = lcurVariable.Name + "Column";
				m_lstIVColumnNames.Add(lstrVariableColumnName);

				DataGridViewTextBoxColumn lcolVariableColumn = base.AddTextBoxColumn(lcurVariable.Name, lstrVariableColumnName, true, true);
            lcolVariableColumn.Tag = lcurVariable;
            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn++, 2, 1, lcurVariable.Name));
         }

         base.AddTextBoxColumn(string.Empty, m_strFASNColumnName, true, true);
         base.AddTextBoxColumn(string.Empty, m_strFAMeanColumnName, true, true);
         base.AddTextBoxColumn(string.Empty, m_strFASEMColumnName, true, true);
         // The group title is recorded without moving the index, and the N, Mean and SEM entries
         // that follow move it across the three columns.
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(0, lnCurrentColumn, 1, 3, NZCTxtStrings.FlowActivityPercentage));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.N));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.Mean));
         m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, string>(1, lnCurrentColumn++, 1, 1, NZCTxtStrings.SEM));
      }

      /// <summary>
      /// Every row, header rows included, is rebuilt from the current subject selection.
      /// </summary>
      protected override void FillGrid()
      {
         IsFillingGrid = true;
         Grid.Rows.Clear();

			AddSpannedHeaderRows(2, m_lstSpannedHeaders);

         int lnNumberOfSubjects;
         // The cast is applied during the loop, so a subject that is not a flow subject stops the
         // fill after the rows already added. The subject count is not used.
         IEnumerable<NZCFlwSFlowSubject> lenmrSubjects = Experiment.GetDataSelectedSubjects(MeasurementType.Flow, out lnNumberOfSubjects).Cast<NZCFlwSFlowSubject>();
         foreach (NZCFlwSFlowSubject lcurSubject in lenmrSubjects)
         {
            AddSubjectToGrid(lcurSubject);
         }

         IsFillingGrid = false;
      }

		   #endregion // Public Methods and Operators.

		   #region Private Methods

		   /// <summary>
		   /// Adds one row holding the video file name, the subject's name, the
		   /// independent-variable values and the flow activity statistics.
		   /// </summary>
		   private void AddSubjectToGrid(NZCFlwSFlowSubject subject)
      {
         int lnNewRowIndex = Grid.Rows.Add();

         // Only the file name is displayed.
         Grid.Rows[lnNewRowIndex].Cells[m_strVideoFileColumnName].Value = Path.GetFileName(subject.Trial.VideoFilePath);
         Grid.Rows[lnNewRowIndex].Cells[m_strSubjectColumnName].Value = subject.Name;

			foreach (string lstrColumName in m_lstIVColumnNames)
			{
				NZCVlstSVariable lvarVariable = (NZCVlstSVariable)Grid.Columns[lstrColumName].Tag;
				// The variable ID comes from the NZCVlstSVariable that CreateColumns stored in the
				// column's Tag.
				Grid.Rows[lnNewRowIndex].Cells[lstrColumName].Value = subject.GetVariableValue(lvarVariable.ID);
			}


			// The count is written as it is, while Mean and SEM go through SetCellDoubleValue.
			Grid.Rows[lnNewRowIndex].Cells[m_strFASNColumnName].Value = subject.FlowActivityPercentage.NumberOfValues;
         SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strFAMeanColumnName], subject.FlowActivityPercentage.Mean);
         SetCellDoubleValue(Grid.Rows[lnNewRowIndex].Cells[m_strFASEMColumnName], subject.FlowActivityPercentage.SEM);
      }


      #endregion // Private Methods



      #region Event Handlers

      /// <summary>
      /// Any selection is removed as soon as it is made.
      /// </summary>
      private void Grid_SelectionChanged(object sender, EventArgs e)
      {
         Grid.ClearSelection();
      }

      #endregion // Event Handlers
   }
}
