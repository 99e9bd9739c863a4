/*
 * Shows per-group statistics for every dependent variable selected for the morphology measurement
 * type, with no per-variable show flag. Numeric variables get N, mean and SEM columns labelled
 * with a unit where their tag is Area or Length. Other variables get an N column, one frequency
 * column per predefined value and an undefined column, with labels supplied through spanned-header
 * entries. FillGrid fetches the same variable list again and rebuilds each column name from the
 * variable's name, so the selection must not change between the two calls.
 */
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    internal class NZCAnaUIGridControllerGroupStatisticsMorphology : NZCAnaUIGridControllerGroupStatisticsBase
    {
        public NZCAnaUIGridControllerGroupStatisticsMorphology(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) : base(dataGridView, mainInterface)
        { }
        protected override void CreateColumns()
        {
            base.CreateColumns();
            // The columns appear in the order the variables are returned, after the base columns.
            foreach (VariableList.Service.DataClasses.NZCVlstSVariable variable in this.Experiment.GetVariablesSelectedForMeasurementType(VariableList.Service.VariableType.DepVariable, Base.Service.MeasurementType.Morphology))
            {
                // Value variables get three numeric columns. Every other value type takes the
                // frequency layout.
                if (variable.ValueType == VariableList.Service.VariableValueType.Value)
                {
                    String colNName = variable.Name + "NColumnName";
                    String colMeanName = variable.Name + "MeanColumnName";
                    String colSEMName = variable.Name + "SEMColumnName";
                    // Only the label carries a unit suffix. Cell names use the raw Name. A null
                    // Tag, or one that is neither Area nor Length, gives no suffix, and a Tag that
                    // cannot be cast to MorphologyVariableType throws.
                    String varName = variable.Name;
                    if (variable.Tag != null)
                    {
                        if ((MorphologyVariableType)variable.Tag == MorphologyVariableType.Area)
                        {
                            varName = varName + " (" + NZCTxtStrings.MicrometerSquareAbbreviation + ")";
                        }
                        else if ((MorphologyVariableType)variable.Tag == MorphologyVariableType.Length)
                        {
                            varName = varName + " (" + NZCTxtStrings.MicrometerAbbreviation + ")";
                        }
                    }
                    this.AddNMeanSEMColumns(varName, colNName, colMeanName, colSEMName);
                }
                else
                {
                    // Frequency variables add 2 + (number of predefined values) columns, added
                    // with empty headers.
                    String colNName = variable.Name + "NColumnName";
                    String undefinedFreqColName = variable.Name + "UndefinedFreqColumnName";
                    this.AddTextBoxColumn(String.Empty, colNName, true, true);
                    // This entry shares the current index with the N entry below and records a
                    // fourth item equal to the column count. With three predefined values starting
                    // at index 5, for example, the columns are 5 to 9 and the counter ends at 10.
                    m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(0, this.m_iColumnIndex, 1, 2 + variable.PredefinedValues.Count, variable.Name));
                    m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(1, this.m_iColumnIndex++, 1, 1, NZCTxtStrings.N));
                    foreach (VariableList.Service.DataClasses.NZCVlstSPredefinedValue val in variable.PredefinedValues)
                    {
                        // The name uses the predefined value's ToString, while FillGrid uses
                        // PredefinedValueStrings. Each value's text must match its string there.
                        String colFreqName = variable.Name + val + "FreqColumnName";
                        this.AddTextBoxColumn(String.Empty, colFreqName, true, true);
                        m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(1, this.m_iColumnIndex++, 1, 1, "Freq " + val));
                    }
                    this.AddTextBoxColumn(String.Empty, undefinedFreqColName, true, true);
                    m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(1, this.m_iColumnIndex++, 1, 1, "Freq <Undefined>"));
                }
            }
        }
        /// <summary>
        /// Rows are not added here. One row per group must already exist from index 2 onward, and
        /// every name built below must match a column created by CreateColumns.
        /// </summary>
        protected override void FillGrid()
        {
            base.FillGrid();
            this.IsFillingGrid = true;
            Dictionary<Tuple<String, String>, NZCAnaSGroupStatistics> groupStatsList = this.Experiment.GroupStatistics;
            if (groupStatsList != null)
            {
                int rowIndex = 2;
                foreach (Tuple<String, String> groupName in groupStatsList.Keys)
                {
                    NZCAnaSGroupStatistics stats = groupStatsList[groupName];
                    // The list is fetched again for each group row, so it must yield the same
                    // variables for every row and match the list CreateColumns used.
                    foreach (VariableList.Service.DataClasses.NZCVlstSVariable variable in this.Experiment.GetVariablesSelectedForMeasurementType(VariableList.Service.VariableType.DepVariable, Base.Service.MeasurementType.Morphology))
                    {
                        if (variable.ValueType == VariableList.Service.VariableValueType.Value)
                        {
                            String colNName = variable.Name + "NColumnName";
                            String colMeanName = variable.Name + "MeanColumnName";
                            String colSEMName = variable.Name + "SEMColumnName";
                            this.Grid.Rows[rowIndex].Cells[colNName].Value = stats.GetStatisticsForParameter(variable.ID).NumberOfValues;
                            this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[colMeanName], stats.GetStatisticsForParameter(variable.ID).Mean);
                            this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[colSEMName], stats.GetStatisticsForParameter(variable.ID).SEM);
                        }
                        else
                        {
                            String colNName = variable.Name + "NColumnName";
                            String undefinedFreqColName = variable.Name + "UndefinedFreqColumnName";
                            this.Grid.Rows[rowIndex].Cells[colNName].Value = stats.GetFrequencyStatisticsForParameter(variable.ID).NumberOfValues;
                            // Each string builds the same frequency column name as in
                            // CreateColumns, and its occurrence count is written into that column.
                            foreach (String val in variable.PredefinedValueStrings)
                            {
                                String colFreqName = variable.Name + val + "FreqColumnName";
                                this.Grid.Rows[rowIndex].Cells[colFreqName].Value = stats.GetFrequencyStatisticsForParameter(variable.ID).GetNumberOfOccurrencesOf(val);
                            }
                            // Values recorded as NZCTxtStrings.ValueUndefined are counted into the
                            // undefined column, which was created last for each variable.
                            this.Grid.Rows[rowIndex].Cells[undefinedFreqColName].Value = stats.GetFrequencyStatisticsForParameter(variable.ID).GetNumberOfOccurrencesOf(NZCTxtStrings.ValueUndefined);
                        }
                    }
                    rowIndex++;
                }

            }
            this.IsFillingGrid = false;
        }
    }
}
