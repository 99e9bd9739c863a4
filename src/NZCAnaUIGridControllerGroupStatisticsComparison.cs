/*
 * Builds a comparison grid of per-group statistics whose columns depend on the open experiment's
 * "show in comparison" flags. There are ten fixed parameters, ids 0 to 9, each with N, mean and
 * SEM columns, followed by the selected dependent morphology variables. Numeric morphology
 * variables get N, mean and SEM columns; any other value type gets an N column plus one frequency
 * column per predefined value and one for undefined values. FillGrid repeats the same flag checks
 * and rebuilds the same column names from variable data, so the set of columns and the set of
 * cells written stay in step. When group statistics change, HandleApplicationEvent rebuilds the
 * columns and then refills the grid.
 */
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    internal class NZCAnaUIGridControllerGroupStatisticsComparison : NZCAnaUIGridControllerGroupStatisticsBase
    {
        /// <summary>
        /// The first seven groups of names match those in the activity grid, so a cell is found by
        /// the same name in either grid.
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
        /// These names end in "Column" rather than "ColumnName". Only their use, identical in
        /// CreateColumns and FillGrid, matters for lookup.
        /// </summary>
        private const String m_strBPSNColumnName = "BPSNColumn";
        private const String m_strBPSMeanColumnName = "BPSMeanColumn";
        private const String m_strBPSSEMColumnName = "BPSSEMColumn";
        private const String m_strBPMNColumnName = "BPMNColumn";
        private const String m_strBPMMeanColumnName = "BPMMeanColumn";
        private const String m_strBPMSEMColumnName = "BPMSEMColumn";
        private const String m_strFAPNColumnName = "FAPNColumnName";
        private const String m_strFAPMeanColumnName = "FAPMeanColumnName";
        private const String m_strFAPSEMColumnName = "FAPSEMColumnName";
        /// <summary>
        /// These are the keys for GetStatisticsForParameter and for the per-parameter show flags.
        /// Morphology variables are looked up through the same two calls by their own ID.
        /// </summary>
        private const long m_lBurstActivityParameterId = 0L;
        private const long m_lInactivityParameterId = 1L;
        private const long m_lTotalBurstDurationParameterId = 2L;
        private const long m_lMeanBurstDurationParameterId = 3L;
        private const long m_lInactivityDurationParameterId = 4L;
        private const long m_lBurstCountParameterId = 5L;
        private const long m_lBurstCountPerMinuteParameterId = 6L;
        private const long m_lBPSParameterId = 7L;
        private const long m_lBPMParameterId = 8L;
        private const long m_lFlowActivityParameterId = 9L;
        public NZCAnaUIGridControllerGroupStatisticsComparison(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface) : base(dataGridView, mainInterface)
        {
        }
        /// <summary>
        /// The base columns come first, then each enabled parameter adds its columns in id order,
        /// then the morphology variables follow. A parameter whose flag is off gets no columns at
        /// all, so FillGrid must skip it too.
        /// </summary>
        protected override void CreateColumns()
        {
            base.CreateColumns();
            // With no experiment open, only the base columns exist. The flags and variable list
            // below all read the open experiment.
            if (!this.MainInterface.IsExperimentOpen)
            {
                return;
            }
            // The flag is read here through MainInterface.Experiment, but FillGrid reads it
            // through this.Experiment. Both reads must give the same answer, or FillGrid will look
            // up a column that was never created.
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lBurstActivityParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.BurstActivityPercentage, m_strBAPNColumnName, m_strBAPMeanColumnName, m_strBAPSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lInactivityParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.InactivityPercentage, m_strIPNColumnName, m_strIPMeanColumnName, m_strIPSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lTotalBurstDurationParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.TotalBurstDurationInSeconds, m_strTBDSNColumnName, m_strTBDSMeanColumnName, m_strTBDSSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lMeanBurstDurationParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.MeanBurstDurationInSeconds, m_strMBDSNColumnName, m_strMBDSMeanColumnName, m_strMBDSSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lInactivityDurationParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.InactivityDurationInSeconds, m_strIDSNColumnName, m_strIDSMeanColumnName, m_strIDSSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lBurstCountParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.BurstCount, m_strBCNColumnName, m_strBCMeanColumnName, m_strBCSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lBurstCountPerMinuteParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.BurstCountPerMinute, m_strBCPMNColumnName, m_strBCPMMeanColumnName, m_strBCPMSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lBPSParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.BPS, m_strBPSNColumnName, m_strBPSMeanColumnName, m_strBPSSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lBPMParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.BPM, m_strBPMNColumnName, m_strBPMMeanColumnName, m_strBPMSEMColumnName);
            }
            if (this.MainInterface.Experiment.GetShowParameterInComparison(m_lFlowActivityParameterId))
            {
                this.AddNMeanSEMColumns(NZCTxtStrings.FlowActivityPercentage, m_strFAPNColumnName, m_strFAPMeanColumnName, m_strFAPSEMColumnName);
            }
            // Only dependent variables selected for the morphology measurement type are listed
            // here. FillGrid fetches the same list again, so the selection must not change between
            // column creation and filling.
            foreach (VariableList.Service.DataClasses.NZCVlstSVariable variable in this.Experiment.GetVariablesSelectedForMeasurementType(VariableList.Service.VariableType.DepVariable, Base.Service.MeasurementType.Morphology))
            {
                // The variable's own ID serves as its show-flag key, just as the fixed ids do for
                // the parameters above.
                if (this.MainInterface.Experiment.GetShowParameterInComparison(variable.ID))
                {
                    // Only the Value type gets N, mean and SEM columns. Every other value type
                    // takes the frequency branch below.
                    if (variable.ValueType == VariableList.Service.VariableValueType.Value)
                    {
                        // Cell names are built from the raw variable name, not the unit-suffixed
                        // label, so FillGrid can rebuild them from Name alone. A variable named
                        // "Width", for example, gets "WidthNColumnName".
                        String colNName = variable.Name + "NColumnName";
                        String colMeanName = variable.Name + "MeanColumnName";
                        String colSEMName = variable.Name + "SEMColumnName";
                        // The unit suffix changes only the shown label. A null Tag, or a tag that
                        // is neither Area nor Length, leaves the name as it is, and a Tag that
                        // cannot be cast to MorphologyVariableType throws.
                        String varName = variable.Name;
                        if (variable.Tag != null)
                        {
                            // For example, an Area-tagged variable "Size" is labelled "Size ("
                            // followed by the square-micrometre abbreviation and ")".
                            if ((Base.Service.MorphologyVariableType)variable.Tag == Base.Service.MorphologyVariableType.Area)
                            {
                                varName = varName + " (" + NZCTxtStrings.MicrometerSquareAbbreviation + ")";
                            }
                            else if ((Base.Service.MorphologyVariableType)variable.Tag == Base.Service.MorphologyVariableType.Length)
                            {
                                varName = varName + " (" + NZCTxtStrings.MicrometerAbbreviation + ")";
                            }
                        }
                        // The label computed above is shared by the variable's three columns.
                        this.AddNMeanSEMColumns(varName, colNName, colMeanName, colSEMName);
                    }
                    else
                    {
                        // Frequency variables add 2 + (number of predefined values) columns: N
                        // first, one per predefined value, and an undefined column last.
                        String colNName = variable.Name + "NColumnName";
                        String undefinedFreqColName = variable.Name + "UndefinedFreqColumnName";
                        // The column is added with an empty header. Its visible label comes from
                        // the spanned-header entries recorded next to it.
                        this.AddTextBoxColumn(String.Empty, colNName, true, true);
                        // This entry uses the current column index without advancing it, so it
                        // starts at the same index as the N entry that follows. Its fourth item, 2
                        // + count, equals the number of columns this variable adds. For example,
                        // starting at index 10 with two predefined values, it spans 4, the entries
                        // are at 10, 11, 12 and 13, and the counter ends at 14.
                        m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(0, this.m_iColumnIndex, 1, 2 + variable.PredefinedValues.Count, variable.Name));
                        // The post-increment advances the shared counter once for each column
                        // added in this branch, keeping it in step with the columns.
                        m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(1, this.m_iColumnIndex++, 1, 1, NZCTxtStrings.N));
                        foreach (VariableList.Service.DataClasses.NZCVlstSPredefinedValue val in variable.PredefinedValues)
                        {
                            // String concatenation uses the predefined value's ToString. FillGrid
                            // rebuilds this name from PredefinedValueStrings, so each value's text
                            // must equal its entry in that list, or the lookup there fails.
                            String colFreqName = variable.Name + val + "FreqColumnName";
                            this.AddTextBoxColumn(String.Empty, colFreqName, true, true);
                            m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(1, this.m_iColumnIndex++, 1, 1, "Freq " + val));
                        }
                        // The last column holds the count of values equal to
                        // NZCTxtStrings.ValueUndefined.
                        this.AddTextBoxColumn(String.Empty, undefinedFreqColName, true, true);
                        m_lstSpannedHeaders.Add(new Tuple<int, int, int, int, String>(1, this.m_iColumnIndex++, 1, 1, "Freq <Undefined>"));
                    }
                }
            }
        }
        /// <summary>
        /// The flag checks and name building here mirror CreateColumns exactly. A column skipped
        /// there must be skipped here as well, or the lookup by name throws. Rows are not added
        /// here; one must exist per group from row 2 onward.
        /// </summary>
        protected override void FillGrid()
        {
            base.FillGrid();
            this.IsFillingGrid = true;
            // A null dictionary leaves the grid as the base class filled it, with IsFillingGrid
            // still cleared at the end.
            Dictionary<Tuple<String, String>, NZCAnaSGroupStatistics> groupStatsList = this.Experiment.GroupStatistics;
            if (groupStatsList != null)
            {
                // Rows 0 and 1 are never written here. Groups fill rows 2, 3 and so on, in the
                // dictionary's enumeration order.
                int rowIndex = 2;
                foreach (Tuple<String, String> groupName in groupStatsList.Keys)
                {
                    NZCAnaSGroupStatistics stats = groupStatsList[groupName];
                    // Each parameter's flag is checked again for every group row, and a hidden
                    // parameter's cells are simply not written.
                    if (this.Experiment.GetShowParameterInComparison(m_lBurstActivityParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strBAPNColumnName].Value = stats.GetStatisticsForParameter(m_lBurstActivityParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBAPMeanColumnName], stats.GetStatisticsForParameter(m_lBurstActivityParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBAPSEMColumnName], stats.GetStatisticsForParameter(m_lBurstActivityParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lInactivityParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strIPNColumnName].Value = stats.GetStatisticsForParameter(m_lInactivityParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIPMeanColumnName], stats.GetStatisticsForParameter(m_lInactivityParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIPSEMColumnName], stats.GetStatisticsForParameter(m_lInactivityParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lTotalBurstDurationParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strTBDSNColumnName].Value = stats.GetStatisticsForParameter(m_lTotalBurstDurationParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strTBDSMeanColumnName], stats.GetStatisticsForParameter(m_lTotalBurstDurationParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strTBDSSEMColumnName], stats.GetStatisticsForParameter(m_lTotalBurstDurationParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lMeanBurstDurationParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strMBDSNColumnName].Value = stats.GetStatisticsForParameter(m_lMeanBurstDurationParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strMBDSMeanColumnName], stats.GetStatisticsForParameter(m_lMeanBurstDurationParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strMBDSSEMColumnName], stats.GetStatisticsForParameter(m_lMeanBurstDurationParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lInactivityDurationParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strIDSNColumnName].Value = stats.GetStatisticsForParameter(m_lInactivityDurationParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIDSMeanColumnName], stats.GetStatisticsForParameter(m_lInactivityDurationParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strIDSSEMColumnName], stats.GetStatisticsForParameter(m_lInactivityDurationParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lBurstCountParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strBCNColumnName].Value = stats.GetStatisticsForParameter(m_lBurstCountParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCMeanColumnName], stats.GetStatisticsForParameter(m_lBurstCountParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCSEMColumnName], stats.GetStatisticsForParameter(m_lBurstCountParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lBurstCountPerMinuteParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strBCPMNColumnName].Value = stats.GetStatisticsForParameter(m_lBurstCountPerMinuteParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCPMMeanColumnName], stats.GetStatisticsForParameter(m_lBurstCountPerMinuteParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBCPMSEMColumnName], stats.GetStatisticsForParameter(m_lBurstCountPerMinuteParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lBPSParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strBPSNColumnName].Value = stats.GetStatisticsForParameter(m_lBPSParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPSMeanColumnName], stats.GetStatisticsForParameter(m_lBPSParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPSSEMColumnName], stats.GetStatisticsForParameter(m_lBPSParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lBPMParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strBPMNColumnName].Value = stats.GetStatisticsForParameter(m_lBPMParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPMMeanColumnName], stats.GetStatisticsForParameter(m_lBPMParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strBPMSEMColumnName], stats.GetStatisticsForParameter(m_lBPMParameterId).SEM);
                    }
                    if (this.Experiment.GetShowParameterInComparison(m_lFlowActivityParameterId))
                    {
                        this.Grid.Rows[rowIndex].Cells[m_strFAPNColumnName].Value = stats.GetStatisticsForParameter(m_lFlowActivityParameterId).NumberOfValues;
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strFAPMeanColumnName], stats.GetStatisticsForParameter(m_lFlowActivityParameterId).Mean);
                        this.SetCellDoubleValue(this.Grid.Rows[rowIndex].Cells[m_strFAPSEMColumnName], stats.GetStatisticsForParameter(m_lFlowActivityParameterId).SEM);
                    }
                    // The variable list is fetched again for every group. It must give the same
                    // variables, names and flags that CreateColumns saw.
                    foreach (VariableList.Service.DataClasses.NZCVlstSVariable variable in this.Experiment.GetVariablesSelectedForMeasurementType(VariableList.Service.VariableType.DepVariable, Base.Service.MeasurementType.Morphology))
                    {
                        if (this.Experiment.GetShowParameterInComparison(variable.ID))
                        {
                            // The Value type reads GetStatisticsForParameter, while the other
                            // types read GetFrequencyStatisticsForParameter. This matches the two
                            // column layouts built in CreateColumns.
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
                                // These names are built the same way as in CreateColumns, so they
                                // address the same N and undefined columns.
                                String colNName = variable.Name + "NColumnName";
                                String undefinedFreqColName = variable.Name + "UndefinedFreqColumnName";
                                // For frequency variables, N comes from the frequency statistics,
                                // not from the mean/SEM statistics used above.
                                this.Grid.Rows[rowIndex].Cells[colNName].Value = stats.GetFrequencyStatisticsForParameter(variable.ID).NumberOfValues;
                                // Each string here must equal the ToString of the matching
                                // predefined value used when the frequency columns were named.
                                foreach (String val in variable.PredefinedValueStrings)
                                {
                                    String colFreqName = variable.Name + val + "FreqColumnName";
                                    this.Grid.Rows[rowIndex].Cells[colFreqName].Value = stats.GetFrequencyStatisticsForParameter(variable.ID).GetNumberOfOccurrencesOf(val);
                                }
                                // Values recorded as NZCTxtStrings.ValueUndefined are counted into
                                // the separate undefined column.
                                this.Grid.Rows[rowIndex].Cells[undefinedFreqColName].Value = stats.GetFrequencyStatisticsForParameter(variable.ID).GetNumberOfOccurrencesOf(NZCTxtStrings.ValueUndefined);
                            }
                        }
                    }
                    // The row advances once per group, whichever parameters are shown.
                    rowIndex++;
                }
            }
            this.IsFillingGrid = false;
        }
        /// <summary>
        /// The base class handles the event first. Only GroupStatisticsValueChanged adds work here.
        /// </summary>
        protected override void HandleApplicationEvent(Base.Service.ApplicationEvent e, Base.Service.NZCBaseSEventHintBase hint)
        {
            base.HandleApplicationEvent(e, hint);
            if (e == Base.Service.ApplicationEvent.GroupStatisticsValueChanged)
            {
                // The columns are rebuilt before the refill, so the column set reflects the
                // current show flags and variable list by the time FillGrid looks cells up by
                // name.
                this.CreateColumns();
                this.FillGrid();
            }
        }
    }
}
