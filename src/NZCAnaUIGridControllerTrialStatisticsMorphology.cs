using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.VariableList.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;
using Melbelor.ZAF.Morphology.Service;
using Melbelor.ZAF.Morphology.Service.DataClasses;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// Grid controller of the grid for the analysis UI of the Morphology mode.
    /// </summary>
    internal class NZCAnaUIGridControllerTrialStatisticsMorphology : NZCBaseUIGridControllerBase
    {
        /// <summary>
        /// Image file column name.
        /// </summary>
        private const string m_strImageFileColumnName = "ImageFileColumn";
        /// <summary>
        /// Subject column name.
        /// </summary>
        private const string m_strSubjectColumnName = "SubjectColumn";
        /// <summary>
        /// Generated headers.
        /// </summary>
        private List<Tuple<Int32, Int32, Int32, Int32, String>> m_lstSpannedHeaders = new List<Tuple<Int32, Int32, Int32, Int32, String>>();
        /// <summary>
        /// All generated variable column names.
        /// </summary>
        private List<String> m_lstVariableColumnNames = new List<String>();

        /// <summary>
        /// Creates an instance of NZCAnaUIGridControllerTrialStatisticsMorphology.
        /// </summary>
        /// <param name="dataGridView">DataGridView to bind to.</param>
        /// <param name="mainInterface">Main interface object.</param>
        public NZCAnaUIGridControllerTrialStatisticsMorphology(DataGridView dataGridView,
            NZIBaseUIMainInterface mainInterface) :
            base(dataGridView, mainInterface, Color.White)
        {
            // Selection is cleared on every change so cells never show as selected; the grid is
            // display only.
            this.Grid.SelectionChanged += new EventHandler(Grid_SelectionChanged);

            // FillGrid runs last, after the handler is attached, so rows added here trigger the
            // selection clearing too.
            FillGrid();
        }

        #region Overriden methods

        /// <summary>
        /// Setup the grid.
        /// </summary>
        protected override void SetupGrid()
        {
            base.SetupGrid();

            // Cell selection keeps clicks on single cells, and the SelectionChanged handler then
            // clears them straight away.
            this.Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        }

        /// <summary>
        /// Create the grid columns.
        /// </summary>
        protected override void CreateColumns()
        {
            // Counts grid columns in step with the columns added, so each spanned header tuple
            // names the column it covers.
            Int32 iColumnIndex = 0;
            this.AddTextBoxColumn(String.Empty, m_strImageFileColumnName, true, true, DataGridViewAutoSizeColumnMode.None).Width = 100;
            // Tuple fields appear to be header row, column index, row span, column span and text;
            // here it is row 0, column 0, one cell wide.
            this.m_lstSpannedHeaders.Add(new Tuple<Int32, Int32, Int32, Int32, String>(0, iColumnIndex++, 1, 1, Text.NZCTxtStrings.ImageFile));
            this.AddTextBoxColumn(String.Empty, m_strSubjectColumnName, true, true);
            this.m_lstSpannedHeaders.Add(new Tuple<Int32, Int32, Int32, Int32, String>(0, iColumnIndex++, 1, 1, Text.NZCTxtStrings.Subject));

            // Frequency columns come before qualification columns, and m_lstVariableColumnNames
            // keeps that same order for filling rows.
            IList<NZCVlstSVariable> listFrequencyVariables = this.Experiment.GetVariablesSelectedForMeasurementType(VariableType.Frequency,
                MeasurementType.Morphology);
            foreach (NZCVlstSVariable frequencyVariable in listFrequencyVariables)
            {
                this.CreateColumnForVariable(frequencyVariable, ref iColumnIndex);
            }

            IList<NZCVlstSVariable> listQualificationVariables = this.Experiment.GetVariablesSelectedForMeasurementType(VariableType.Qualification,
                MeasurementType.Morphology);
            foreach (NZCVlstSVariable qualificationVariable in listQualificationVariables)
            {
                this.CreateColumnForVariable(qualificationVariable, ref iColumnIndex);
            }
        }

        /// <summary>
        /// Fill up the grid.
        /// </summary>
        protected override void FillGrid()
        {
            // IsFillingGrid stays true while rows are rebuilt, so handlers in the base class can
            // ignore changes made during the fill.
            this.IsFillingGrid = true;

            this.Grid.Rows.Clear();
            // The spanned header rows are added first, so subject rows always start below them.
            this.AddSpannedHeaderRows(1, m_lstSpannedHeaders);

            Int32 iSubjectCount = 0;
            // iSubjectCount is an out argument that receives the subject count; its value is not used
            // afterwards here.
            List<NZCMrphSMorphologySubject> listMorphologySubjects = this.Experiment.GetDataSelectedSubjects(MeasurementType.Morphology, out iSubjectCount).Cast<NZCMrphSMorphologySubject>().ToList();
            foreach (NZCMrphSMorphologySubject morphologySubject in listMorphologySubjects)
            {
                this.AddSubjectToGrid(morphologySubject);
            }

            this.IsFillingGrid = false;
        }

        #endregion //Overriden methods

        /// <summary>
        /// Creates a column for the specified variable.
        /// </summary>
        /// <param name="variable">Variable to create the column for.</param>
        /// <param name="iColumnIndex">Current column index.</param>
        private void CreateColumnForVariable(NZCVlstSVariable variable, ref Int32 iColumnIndex)
        {
            // The column name is built from the variable ID, for example ID 7 gives "7Column"; two
            // variables with the same ID would clash on one name.
            String strVariableColumn = variable.ID.ToString() + "Column";
            this.m_lstVariableColumnNames.Add(strVariableColumn);
            DataGridViewColumn variableColumn = this.AddTextBoxColumn(String.Empty, strVariableColumn, true, true);
            // AddSubjectToGrid reads the variable back from the column Tag, so this Tag must stay
            // set.
            variableColumn.Tag = variable;

            String strVariableName = variable.Name;
            // Only variables whose Tag is Area or Length get a unit suffix; a null Tag leaves
            // the plain name.
            if (variable.Tag != null)
            {
                if ((MorphologyVariableType)variable.Tag == MorphologyVariableType.Area)
                {
                    strVariableName = strVariableName + " (" + Text.NZCTxtStrings.MicrometerSquareAbbreviation + ")";
                }
                else if ((MorphologyVariableType)variable.Tag == MorphologyVariableType.Length)
                {
                    strVariableName = strVariableName + " (" + Text.NZCTxtStrings.MicrometerAbbreviation + ")";
                }
            }

            // iColumnIndex advances once per added column, so the next header lines up with the
            // next column.
            this.m_lstSpannedHeaders.Add(new Tuple<Int32, Int32, Int32, Int32, String>(0, iColumnIndex++, 1, 1, strVariableName));
        }

        /// <summary>
        /// Adds a subject to the grid.
        /// </summary>
        /// <param name="subject">Source subject.</param>
        private void AddSubjectToGrid(NZCMrphSMorphologySubject subject)
        {
            Int32 iRowIndex = this.Grid.Rows.Add();

            this.Grid.Rows[iRowIndex].Cells[m_strImageFileColumnName].Value = System.IO.Path.GetFileName(subject.Trial.ImageFilePath);
            this.Grid.Rows[iRowIndex].Cells[m_strSubjectColumnName].Value = subject.Name;

            // Area and distance values are only shown when a valid calibration profile exists;
            // without one they read as undefined.
            Boolean isCalibrationProfileValid = subject.Trial.CalibrationProfile != null && subject.Trial.CalibrationProfile.IsValid == true;

            foreach (String strVariableColumnName in m_lstVariableColumnNames)
            {
                // Relies on CreateColumnForVariable having stored the variable in the column Tag.
                NZCVlstSVariable variable = (NZCVlstSVariable)this.Grid.Columns[strVariableColumnName].Tag;
                String strVariableValue = subject.GetVariableValue(variable.ID);

                // The undefined text is passed through as is, since parsing it as a number would
                // fail.
                if (variable.ValueType == VariableValueType.Value &&
                    !String.Equals(strVariableValue, Text.NZCTxtStrings.ValueUndefined))
                {
                    // This casts variable.Tag with no null check, so a Value variable needs a
                    // morphology type in its Tag.
                    if ((MorphologyVariableType)variable.Tag == MorphologyVariableType.Frequency)
                    {
                        // Values are stored as invariant-culture strings, for example "12.5", so
                        // they are parsed with the invariant culture and not the user locale.
                        Double dVariableValue = Convert.ToDouble(strVariableValue, System.Globalization.CultureInfo.InvariantCulture);

                        this.SetCellDoubleValue(this.Grid.Rows[iRowIndex].Cells[strVariableColumnName], dVariableValue);
                    }
                    else if ((MorphologyVariableType)variable.Tag == MorphologyVariableType.Area || (MorphologyVariableType)variable.Tag == MorphologyVariableType.Length)
                    {
                        if (isCalibrationProfileValid == true)
                        {
                            Double dVariableValue = Convert.ToDouble(strVariableValue, System.Globalization.CultureInfo.InvariantCulture);

                            this.SetCellDoubleValue(this.Grid.Rows[iRowIndex].Cells[strVariableColumnName], dVariableValue);
                        }
                        else
                        {
                            this.Grid.Rows[iRowIndex].Cells[strVariableColumnName].Value = Text.NZCTxtStrings.ValueUndefined;
                        }
                    }
                }
                else
                {
                    // Predefined values, and numeric values that are already undefined, are shown
                    // as the raw string.
                    this.Grid.Rows[iRowIndex].Cells[strVariableColumnName].Value = strVariableValue;
                }
            }
        }

        #region Event handling

        /// <summary>
        /// Grid selection changed event handler.
        /// Clears the selection to avoid selected cells.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing the selection raises SelectionChanged again; when nothing is selected it
            // simply clears an empty selection.
            this.Grid.ClearSelection();
        }

        #endregion //Event handling
    }
}
