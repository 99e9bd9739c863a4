/*
 * Checks, on the small experiment that NZCTestExperiment writes to disk, how subjects are grouped
 * by the two independent variables, what each group's statistics hold, which events the experiment
 * sends, and what the grid and raw-data exporters write. Each test opens its own copy of the
 * experiment, so a test that changes grouping or comparison settings leaves the others untouched.
 * The expected numbers are traced by hand from the XML and the activity, cardiology and flow data
 * in NZCTestExperiment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Experiment.Service;
using Melbelor.ZAF.Export.Service;
using Melbelor.ZAF.Text;
using Melbelor.ZAF.VariableList.Service.DataClasses;
using Xunit;

namespace Melbelor.ZAF.Tests
{
    /// <summary>
    /// Grouping the subjects, the statistics of each group, the events the experiment sends,
    /// and the two exporters.
    /// </summary>
    public class NZCGroupStatisticsAndExportTests
    {
        /// <summary>
        /// Looks up one group by its pair of values: first the value of grouping variable 1, then
        /// the value of variable 2 (or the none value).
        /// </summary>
        private static NZCAnaSGroupStatistics Group(NZCExpSExperiment experiment, string strValue1, string strValue2)
        {
            return experiment.GroupStatistics[Tuple.Create(strValue1, strValue2)];
        }

        [Fact]
        public void AGroupForEveryCombinationOfTheTwoVariablesValues()
        {
            NZCExpSExperiment experiment = NZCTestExperiment.Open();

            // The value lists follow the order of the predefined values in the XML.
            Assert.Equal(new[] { "WT", "MUT" }, experiment.GroupIndependentVariableValuesID1);
            Assert.Equal(new[] { "Low", "High" }, experiment.GroupIndependentVariableValuesID2);
            // Keys run over variable 1's values outside and variable 2's values inside, so every
            // combination gets a group even when no subject falls into it.
            Assert.Equal(new[] { "WT|Low", "WT|High", "MUT|Low", "MUT|High" },
                experiment.GroupStatistics.Keys.Select(k => k.Item1 + "|" + k.Item2));
            // No WT subject has a high dose: the group is there, and empty.
            Assert.Equal(0, Group(experiment, "WT", "High").GetStatisticsForParameter(0).NumberOfValues);
            // Parameter 9 is the flow activity, and F1 is the only MUT subject with a high dose.
            Assert.Equal(1, Group(experiment, "MUT", "High").GetStatisticsForParameter(9).NumberOfValues);
        }

        [Fact]
        public void WithoutASecondVariableTheGroupsHaveTheNoneValue()
        {
            NZCExpSExperiment experiment = NZCTestExperiment.Open();
            // Index 1 is the second grouping variable; setting it to none collapses the groups to
            // one per genotype.
            experiment.SetGroupIndependentVariables(1, NZCVlstSVariable.IDNone);

            Assert.Empty(experiment.GroupIndependentVariableValuesID2);
            Assert.Equal(new[] { Tuple.Create("WT", NZCTxtStrings.ValueNone), Tuple.Create("MUT", NZCTxtStrings.ValueNone) },
                experiment.GroupStatistics.Keys);
            // S1 and S3 are the WT activity subjects, and both have a low dose, so the count
            // matches the WT|Low group.
            Assert.Equal(2, Group(experiment, "WT", NZCTxtStrings.ValueNone).GetStatisticsForParameter(0).NumberOfValues);
        }

        [Fact]
        public void GroupStatisticsAreOverTheSubjectsMeans()
        {
            NZCAnaSGroupStatistics group = Group(NZCTestExperiment.Open(), "WT", "Low");

            // S1 has a mean burst activity of 30 % over its two measurements, S3 100 %.
            Assert.Equal(2, group.GetStatisticsForParameter(0).NumberOfValues);
            // With onset 5 and offset 2, S1/M1 (0, 6, 2, 1.9, 5, 0...) has one burst at frames 1
            // and 2, which is 20 %. S1/M2 has bursts of 1 and 3 frames, which is 40 %. M3 is not
            // acquired, so it is left out. S3 stays at 6 for all 10 frames, which is 100 %. The
            // mean of 30 and 100 is 65.
            Assert.Equal(65.0, group.GetStatisticsForParameter(0).Mean, 6);
            // Parameters 7 and 8 come from H1 alone: its sine beats twice a second, giving 2 beats
            // per second and 2 × 60 = 120 per minute.
            Assert.Equal(2.0, group.GetStatisticsForParameter(7).Mean, 6);
            Assert.Equal(120.0, group.GetStatisticsForParameter(8).Mean, 6);
        }

        [Fact]
        public void MorphologyValuesNeedAValidCalibrationForLengthAndArea()
        {
            NZCAnaSGroupStatistics group = Group(NZCTestExperiment.Open(), "WT", "Low");

            // L3's trial has no valid calibration: its length is undefined, its somite count is not.
            Assert.Equal(2, group.GetStatisticsForParameter(10).NumberOfValues);
            // Only L1 (3000) and L2 (3500) count: (3000 + 3500) / 2 = 3250. L3's 9000 would
            // otherwise raise the mean.
            Assert.Equal(3250.0, group.GetStatisticsForParameter(10).Mean, 6);
            Assert.Equal(3, group.GetStatisticsForParameter(11).NumberOfValues);
            // Somites is a Frequency morphology variable and needs no calibration, so L3 counts
            // too: (30 + 32 + 34) / 3 = 32.
            Assert.Equal(32.0, group.GetStatisticsForParameter(11).Mean, 6);
        }

        [Fact]
        public void FrequencyStatisticsCountUndefinedValues()
        {
            NZCBaseSFrequencyStatistics edema = Group(NZCTestExperiment.Open(), "WT", "Low").GetFrequencyStatisticsForParameter(12);

            Assert.Equal(3, edema.NumberOfValues);
            Assert.Equal(1, edema.GetNumberOfOccurrencesOf("Yes"));
            Assert.Equal(1, edema.GetNumberOfOccurrencesOf("No"));
            // L2 has no Edema value, so the subject gives the undefined text for it, and that text
            // is counted like any other value instead of being dropped.
            Assert.Equal(1, edema.GetNumberOfOccurrencesOf(NZCTxtStrings.ValueUndefined));
        }

        [Fact]
        public void TheExperimentSendsItsEvents()
        {
            NZCBaseSEventMediator mediator = new NZCBaseSEventMediator();
            List<ApplicationEvent> lstEvents = new List<ApplicationEvent>();
            // The hint is ignored; each event is kept in the order it is sent and compared by its
            // text.
            mediator.Subscribe((e, hint) => lstEvents.Add(e));
            NZCExpSExperiment experiment = NZCTestExperiment.Open(mediator);

            object first = experiment.GroupStatistics;
            object second = experiment.GroupStatistics;
            // Two reads send only one completion event, so the groups are computed once and reused
            // on the next read.
            Assert.Equal("GroupStatisticsCompleted", string.Join(",", lstEvents));

            lstEvents.Clear();
            experiment.SetGroupIndependentVariables(2, 1);
            Assert.Equal("ExperimentSettingsChanged", string.Join(",", lstEvents));
            // After the settings change, the groups are computed anew rather than reused.
            Assert.NotSame(first, experiment.GroupStatistics);

            lstEvents.Clear();
            experiment.SetShowParameterInComparison(0, true);
            experiment.SetShowParameterInComparison(1, true);
            experiment.SetShowParameterInComparison(9, false);
            // The XML already shows parameters 0 and 9, so only the changes for 1 and 9 send an
            // event; showing 0 again sends none.
            Assert.Equal("GroupStatisticsValueChanged,GroupStatisticsValueChanged", string.Join(",", lstEvents));
            Assert.True(experiment.GetShowParameterInComparison(1));
            Assert.False(experiment.GetShowParameterInComparison(9));
        }

        [Fact]
        public void TheGridExporterWritesTheGridAsShown()
        {
            DataGridView dgv = new DataGridView();
            // Without this, the grid keeps a row for new entries, which would be written as an
            // extra line.
            dgv.AllowUserToAddRows = false;
            dgv.Columns.Add("a", "A");
            dgv.Columns.Add("b", "B");
            dgv.Columns.Add("c", "C");
            dgv.Columns["b"].Visible = false;
            dgv.Columns["c"].DefaultCellStyle.Format = "F1";
            dgv.Rows.Add("x", "hidden", 1.26);
            dgv.Rows.Add(null, "hidden", null);
            string strFile = Path.GetTempFileName();

            Assert.Equal(NZResult.True, new NZCEpoSDataGridViewExporter(ExportFormat.TXT, ";").Export(dgv, strFile));
            // Hidden column B is left out, column C is written with its F1 format (1.26 becomes
            // 1.3), and empty cells become empty fields.
            Assert.Equal(new[] { "A;C", "x;1.3", ";" }, File.ReadAllLines(strFile));
            // A file that cannot be written gives False rather than an exception.
            Assert.Equal(NZResult.False, new NZCEpoSDataGridViewExporter(ExportFormat.TXT, ";").Export(dgv, "/nonexistent/dir/out.txt"));
        }

        [Fact]
        public void TheRawDataExporterWritesEveryFrameOfTheAcquiredMeasurements()
        {
            NZCExpSExperiment experiment = NZCTestExperiment.Open();
            int iCount;
            // Only the first subject, S1, is exported.
            List<NZCBaseSSubjectBase> lstSubjects = experiment.GetDataSelectedSubjects(MeasurementType.Activity, out iCount).Take(1).ToList();
            NZCBaseSVideoTrialBase trial = (NZCBaseSVideoTrialBase)lstSubjects[0].Trial;
            // The exporter writes the activity values held in memory, so the trial's data is
            // loaded first.
            trial.LoadMeasurementData(experiment.GetTrialMeasurementDataFolder(MeasurementType.Activity));
            Dictionary<NZCBaseSVideoTrialBase, List<NZCBaseSSubjectBase>> dicTrials = new Dictionary<NZCBaseSVideoTrialBase, List<NZCBaseSSubjectBase>> { { trial, lstSubjects } };
            string strFile = Path.GetTempFileName();

            NZCEpoSRawDataExporter exporter = new NZCEpoSRawDataExporter(ExportFormat.TXT, "\t");
            Assert.Equal(NZResult.True, exporter.Export(experiment, dicTrials, strFile));
            string[] astrLines = File.ReadAllLines(strFile);
            // A header, then 10 frames of each of S1's two acquired measurements; M3 is left out.
            Assert.Equal(21, astrLines.Length);
            // Each line holds trial, subject, measurement, absolute frame and value. Index 2 is
            // M1's frame 1, whose value is 6.
            Assert.Equal("a1\tS1\tM1\t1\t6", astrLines[2]);
            // M2 starts at frame 10, so its first value, 9, is written with frame 10 at index 11,
            // after M1's ten lines.
            Assert.Equal("a1\tS1\tM2\t10\t9", astrLines[11]);
            Assert.Equal(NZResult.False, exporter.Export(experiment, dicTrials, "/nonexistent/dir/out.txt"));
        }
    }
}
