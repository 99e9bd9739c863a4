/*
 * Tests the experiment service directly on the test experiment: opening its XML and its
 * measurement data files, burst detection, the activity parameters, the cardiology spectrum, the
 * simple statistics, the variable lookups, and the errors raised by bad input. Each test opens a
 * fresh copy through the test experiment helper. The expected numbers are worked from the test
 * data and traced in the comments below.
 */
using System;
using System.IO;
using System.Linq;
using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
using Melbelor.ZAF.Experiment.Service;
using Melbelor.ZAF.Flow.Service.DataClasses;
using Melbelor.ZAF.VariableList.Service;
using Xunit;

namespace Melbelor.ZAF.Tests
{
    /// <summary>
    /// The experiment service: reading the experiment and its measurement data, and the rules
    /// the trial statistics are computed by.
    /// </summary>
    public class NZCExperimentServiceTests
    {
        /// <summary>
        /// Finds the activity subject by name among the data-selected subjects; Single throws if
        /// the name is missing or repeated, and the cast fails for a subject of another type.
        /// </summary>
        private static NZCActSActivitySubject GetActivitySubject(NZCExpSExperiment experiment, string strName)
        {
            int iCount;
            return experiment.GetDataSelectedSubjects(MeasurementType.Activity, out iCount).Cast<NZCActSActivitySubject>().Single(s => s.Name == strName);
        }

        [Fact]
        public void OpenReadsTheExperimentAndComputesTheTrialStatistics()
        {
            NZCExpSExperiment experiment = NZCTestExperiment.Open();

            Assert.Equal("Test", experiment.Name);
            Assert.Equal(4, experiment.GetNumberOfSelectedMeasurementTypes());
            Assert.Equal(5.0, experiment.ActivitySettings.ActivityOnsetThreshold);
            int iCount;
            Assert.Equal(new[] { "S1", "S2", "S3" }, experiment.GetDataSelectedSubjects(MeasurementType.Activity, out iCount).Select(s => s.Name));
            // The out count matches the three subjects returned.
            Assert.Equal(3, iCount);

            NZCActSActivitySubject subject = GetActivitySubject(experiment, "S1");
            // The statistics are already computed after Open, while the trial still reports its
            // measurement data as not loaded.
            Assert.False(subject.Trial.IsMeasurementDataLoaded);
            // Over the two acquired measurements, 20 % and 40 % of their frames in bursts.
            Assert.Equal(2, subject.BurstActivityPercentage.NumberOfValues);
            Assert.Equal(30.0, subject.BurstActivityPercentage.Mean, 6);
            // SEM of 20 and 40: the sample deviation is sqrt(((20 - 30)² + (40 - 30)²) / 1) =
            // sqrt(200), and dividing it by sqrt(2) gives 10.
            Assert.Equal(10.0, subject.BurstActivityPercentage.SEM, 6);

            NZCFlwSFlowSubject flowSubject = (NZCFlwSFlowSubject)experiment.GetDataSelectedSubjects(MeasurementType.Flow, out iCount).Single();
            Assert.Equal(50.0, flowSubject.FlowActivityPercentage.Mean, 6);
        }

        [Fact]
        public void BurstsStartAboveTheOnsetThresholdAndLastWhileAtOrAboveTheOffsetThreshold()
        {
            NZCActSActivitySubject subject = GetActivitySubject(NZCTestExperiment.Open(), "S1");
            NZCActSActivityMeasurement m1 = (NZCActSActivityMeasurement)subject.Measurements[0];
            // Each tuple is a start frame and a length in frames. M1's burst covers frames 1 and
            // 2; M2's bursts cover frame 10 and frames 16 to 18, which is 4 of 10 frames, the 40 %
            // in S1's statistics.
            NZCActSActivityMeasurement m2 = (NZCActSActivityMeasurement)subject.Measurements[1];

            // M1: 6 starts, 2 goes on, 1.9 ends it; the 5 later on is not above the onset.
            Assert.Equal(new[] { Tuple.Create(1L, 2L) }, m1.Bursts);
            // M2 starts at frame 10: its bursts are at absolute frames.
            Assert.Equal(new[] { Tuple.Create(10L, 1L), Tuple.Create(16L, 3L) }, m2.Bursts);
        }

        [Fact]
        public void ActivityParametersComeFromTheBurstsFramesAndFrameRate()
        {
            // 20.0 and 80.0 are 2 and 8 of 10 frames as percentages, 0.2 and 0.8 are the same
            // frames in seconds at 10 frames per second, and parameter 5, 1.0, is the burst count,
            // as the comparison settings test names it.
            NZCActSActivityMeasurement m1 = (NZCActSActivityMeasurement)GetActivitySubject(NZCTestExperiment.Open(), "S1").Measurements[0];

            // 2 of 10 frames at 10 frames per second, in one burst.
            double[] adExpected = { 20.0, 80.0, 0.2, 0.2, 0.8, 1.0, 60.0 };
            for (int i = 0; i < adExpected.Length; i++)
            {
                // Parameters are read by index, 0 to 6, in the order of the expected values, to
                // six decimals.
                Assert.Equal(adExpected[i], m1.GetParameter(i), 6);
            }
            NZCActSActivityMeasurement burstlessMeasurement = (NZCActSActivityMeasurement)GetActivitySubject(NZCTestExperiment.Open(), "S2").Measurements[0];
            // For S2's measurement, which has no bursts, parameter 3 is exactly 0 rather than NaN.
            Assert.Equal(0.0, burstlessMeasurement.GetParameter(3));
        }

        [Fact]
        public void BeatsComeFromTheHighestPowerAboveZeroHertz()
        {
            int iCount;
            NZCCrdSCardiologySubject subject = (NZCCrdSCardiologySubject)NZCTestExperiment.Open().GetDataSelectedSubjects(MeasurementType.Cardiology, out iCount).Single();
            NZCCrdSCardiologyMeasurement measurement = (NZCCrdSCardiologyMeasurement)subject.Measurements[0];

            // The values beat at 2 Hz around a mean of 10, whose power sits at 0 Hz.
            Assert.Equal(2.0, measurement.BPS, 6);
            // BPM = BPS × 60 = 2 × 60 = 120.
            Assert.Equal(120.0, measurement.BPM, 6);
            // The spectrum has 21 frequencies, and the last is 10 Hz.
            Assert.Equal(21, measurement.Frequencies.Count);
            Assert.Equal(10.0, measurement.Frequencies[20], 6);
            // The subject's mean BPM, over its one measurement, is the same 120.
            Assert.Equal(120.0, subject.BPM.Mean, 6);
        }

        [Fact]
        public void SimpleStatisticsOfNoneOneAndSeveralValues()
        {
            NZCBaseSSimpleStatistics none = new NZCBaseSSimpleStatistics(new double[0]);
            Assert.Equal(0, none.NumberOfValues);
            // With no values, both the mean and the SEM are NaN, not 0.
            Assert.True(double.IsNaN(none.Mean) && double.IsNaN(none.SEM));

            NZCBaseSSimpleStatistics one = new NZCBaseSSimpleStatistics(new[] { 4.0 });
            Assert.Equal(4.0, one.Mean);
            // One value gives a mean but no SEM, since a sample deviation needs at least two
            // values.
            Assert.True(double.IsNaN(one.SEM));

            NZCBaseSSimpleStatistics several = new NZCBaseSSimpleStatistics(new[] { 1.0, 2.0, 3.0, 6.0 });
            Assert.Equal(3.0, several.Mean);
            // For 1, 2, 3 and 6 the mean is 3, the squared deviations are 4 + 1 + 0 + 9 = 14, the
            // sample variance is 14 / 3, and SEM = sqrt(14 / 3) / sqrt(4).
            Assert.Equal(Math.Sqrt(14.0 / 3.0) / 2.0, several.SEM, 9);
        }

        [Fact]
        public void VariablesByTypeAndMeasurementType()
        {
            NZCExpSExperiment experiment = NZCTestExperiment.Open();

            Assert.Equal(new long[] { 1, 2 }, experiment.GetVariablesOfType(VariableType.Independent).Select(v => v.ID));
            Assert.Equal(new long[] { 10, 11, 13 }, experiment.GetVariablesOfType(VariableType.Frequency).Select(v => v.ID));
            Assert.Equal(new long[] { 12 }, experiment.GetVariablesOfType(VariableType.Qualification).Select(v => v.ID));
            // Morphology takes the frequency variables 10 and 11 and the qualification variable
            // 12, but not frequency variable 13; flow takes only independent variable 1.
            Assert.Equal(new long[] { 10, 11, 12 }, experiment.GetVariablesSelectedForMeasurementType(VariableType.DepVariable, MeasurementType.Morphology).Select(v => v.ID));
            Assert.Equal(new long[] { 1 }, experiment.GetVariablesSelectedForMeasurementType(VariableType.Independent, MeasurementType.Flow).Select(v => v.ID));
        }

        [Fact]
        public void MissingOrMalformedFilesGiveErrors()
        {
            // A missing experiment file gives FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => NZCExpSExperiment.Open("/nonexistent/Test.xml", null));

            string strFile = NZCTestExperiment.Write();
            // Truncated XML, a non-numeric frame rate and an unknown shape name each give
            // InvalidDataException.
            File.WriteAllText(strFile, "<Experiment name='x'>");
            Assert.Throws<InvalidDataException>(() => NZCExpSExperiment.Open(strFile, null));
            File.WriteAllText(strFile, NZCTestExperiment.Xml.Replace("frameRate='10'", "frameRate='ten'"));
            Assert.Throws<InvalidDataException>(() => NZCExpSExperiment.Open(strFile, null));
            File.WriteAllText(strFile, NZCTestExperiment.Xml.Replace("shape='Dot'", "shape='Star'"));
            Assert.Throws<InvalidDataException>(() => NZCExpSExperiment.Open(strFile, null));

            // Restores the valid experiment so that only the flow data file is at fault: a
            // non-numeric field gives FormatException, and a deleted data file gives
            // FileNotFoundException, so Open reads the data files as well.
            File.WriteAllText(strFile, NZCTestExperiment.Xml);
            string strData = Path.Combine(Path.GetDirectoryName(strFile), "Flow", "f1.txt");
            File.WriteAllText(strData, "F1\tM1\t1\tx\t3\n");
            Assert.Throws<FormatException>(() => NZCExpSExperiment.Open(strFile, null));
            File.Delete(strData);
            Assert.Throws<FileNotFoundException>(() => NZCExpSExperiment.Open(strFile, null));
        }
    }
}
