/*
 * Builds a complete experiment on disk for the tests: an XML file plus measurement data files for
 * its activity, cardiology and flow trials, in a fresh temporary folder on each call. Write
 * produces the files and gives the XML's path, and Open passes that path to NZCExpSExperiment.Open
 * together with an event mediator. The data are chosen so that bursts, beat rates, calibration and
 * undefined values give numbers the tests can trace by hand.
 */
using System;
using System.IO;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Experiment.Service;

namespace Melbelor.ZAF.Tests
{
    /// <summary>
    /// Writes a small experiment file and its measurement data into a new temporary folder.
    /// Activity at 10 frames per second, onset threshold 5, offset threshold 2; grouped by
    /// Genotype (WT, MUT) and Dose (Low, High).
    /// </summary>
    internal static class NZCTestExperiment
    {
        /// <summary>
        /// Grouping uses variables 1 (Genotype) and 2 (Dose), and Comparison lists the parameters
        /// shown in comparisons at the start, 0 and 9. S1's M3 is NotAcquired, so it is left out of
        /// statistics and export. Trial m2 has micrometersPerPixel 0, which the tests treat as no
        /// valid calibration, so L3's length drops out while its somite count stays. L2 has no
        /// Edema value, and no WT subject has a high dose.
        /// </summary>
        public const string Xml = @"<Experiment name='Test' onsetThreshold='5' offsetThreshold='2' groupVariable1='1' groupVariable2='2'>
  <MeasurementTypes>Activity Cardiology Flow Morphology</MeasurementTypes>
  <DataSelection>Activity Cardiology Flow Morphology</DataSelection>
  <Comparison>0 9</Comparison>
  <Variable id='1' name='Genotype' type='Independent' valueType='PredefinedValue' measurementTypes='Activity Cardiology Flow Morphology'>
    <PredefinedValue>WT</PredefinedValue><PredefinedValue>MUT</PredefinedValue>
  </Variable>
  <Variable id='2' name='Dose' type='Independent' valueType='PredefinedValue' measurementTypes='Activity Morphology'>
    <PredefinedValue>Low</PredefinedValue><PredefinedValue>High</PredefinedValue>
  </Variable>
  <Variable id='10' name='Length' type='Frequency' valueType='Value' morphology='Length' measurementTypes='Morphology' />
  <Variable id='11' name='Somites' type='Frequency' valueType='Value' morphology='Frequency' measurementTypes='Morphology' />
  <Variable id='12' name='Edema' type='Qualification' valueType='PredefinedValue' measurementTypes='Morphology'>
    <PredefinedValue>Yes</PredefinedValue><PredefinedValue>No</PredefinedValue>
  </Variable>
  <Variable id='13' name='Tail' type='Frequency' valueType='Value' morphology='Length' measurementTypes='Activity' />
  <Trial name='a1' type='Activity' video='a1.avi' width='200' height='100' frameRate='10'>
    <Subject name='S1'><Value variable='1'>WT</Value><Value variable='2'>Low</Value>
      <Measurement name='M1' shape='Rectangle' bounds='10 10 40 20' start='0' stop='9' status='Acquired' />
      <Measurement name='M2' shape='Polygon' points='10 10 50 10 30 40' start='10' stop='19' status='Acquired' />
      <Measurement name='M3' shape='Ellipse' bounds='10 10 40 20' start='0' stop='9' status='NotAcquired' />
    </Subject>
    <Subject name='S2'><Value variable='1'>MUT</Value><Value variable='2'>Low</Value>
      <Measurement name='M1' shape='Rectangle' bounds='60 10 40 20' start='0' stop='9' status='Acquired' />
    </Subject>
    <Subject name='S3'><Value variable='1'>WT</Value><Value variable='2'>Low</Value>
      <Measurement name='M1' shape='Dot' bounds='60 10 4 4' start='0' stop='9' status='Acquired' />
    </Subject>
  </Trial>
  <Trial name='c1' type='Cardiology' video='c1.avi' width='200' height='100' frameRate='20'>
    <Subject name='H1'><Value variable='1'>WT</Value><Value variable='2'>Low</Value>
      <Measurement name='M1' shape='Circle' bounds='10 10 40 40' start='0' stop='39' status='Acquired' />
    </Subject>
  </Trial>
  <Trial name='f1' type='Flow' video='f1.avi' width='200' height='100' frameRate='10'>
    <Subject name='F1'><Value variable='1'>MUT</Value><Value variable='2'>High</Value>
      <Measurement name='M1' shape='Rectangle' bounds='10 10 40 20' start='0' stop='9' status='Acquired' />
    </Subject>
  </Trial>
  <Trial name='m1' type='Morphology' image='m1.png' micrometersPerPixel='2'>
    <Subject name='L1'><Value variable='1'>WT</Value><Value variable='2'>Low</Value><Value variable='10'>3000</Value><Value variable='11'>30</Value><Value variable='12'>Yes</Value></Subject>
    <Subject name='L2'><Value variable='1'>WT</Value><Value variable='2'>Low</Value><Value variable='10'>3500</Value><Value variable='11'>32</Value></Subject>
  </Trial>
  <Trial name='m2' type='Morphology' image='m2.png' micrometersPerPixel='0'>
    <Subject name='L3'><Value variable='1'>WT</Value><Value variable='2'>Low</Value><Value variable='10'>9000</Value><Value variable='11'>34</Value><Value variable='12'>No</Value></Subject>
  </Trial>
</Experiment>";

        /// <summary>
        /// S1/M1 has one burst of 2 frames, S1/M2 two bursts of 1 and 3 frames, S2/M1 none, S3/M1
        /// one of all 10 frames; the cardiology values beat at 2 Hz; the flow measurement is half
        /// in a burst.
        /// </summary>
        public static readonly string[] ActivityData =
        {
            "S1\tM1\t0\t6\t2\t1.9\t5\t0\t0\t0\t0\t0",
            "S1\tM2\t9\t0\t0\t0\t0\t0\t7\t3\t2\t0",
            "S1\tM3\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0",
            "S2\tM1\t0\t1\t0\t1\t0\t1\t0\t1\t0\t1",
            "S3\tM1\t6\t6\t6\t6\t6\t6\t6\t6\t6\t6",
        };

        /// <summary>
        /// Five frames of 6 and then five of 0, so half of the 10 frames lie above the onset
        /// threshold 5.
        /// </summary>
        public static readonly string[] FlowData = { "F1\tM1\t6\t6\t6\t6\t6\t0\t0\t0\t0\t0" };

        /// <summary>
        /// Writes the experiment into a new folder and gives the path of its file.
        /// </summary>
        public static string Write()
        {
            // A new folder per call, named with a GUID, keeps tests from reading or overwriting
            // each other's files.
            string strFolder = Path.Combine(Path.GetTempPath(), "zaf-test-" + Guid.NewGuid().ToString("N"));
            // Each video measurement type gets its own data folder holding one file per trial,
            // named after the trial; the morphology values are in the XML itself.
            Directory.CreateDirectory(Path.Combine(strFolder, "Activity"));
            Directory.CreateDirectory(Path.Combine(strFolder, "Cardiology"));
            Directory.CreateDirectory(Path.Combine(strFolder, "Flow"));
            File.WriteAllLines(Path.Combine(strFolder, "Activity", "a1.txt"), ActivityData);
            File.WriteAllLines(Path.Combine(strFolder, "Flow", "f1.txt"), FlowData);
            // 40 frames at the trial's 20 frames per second make 2 seconds of data.
            string[] astrHeart = new string[40];
            for (int t = 0; t < 40; t++)
            {
                // A sine at 2 Hz around 10 with amplitude 5: sin(2π·2·t/20) repeats every 10
                // frames, which gives 4 beats in 40 frames, 2 per second and 120 per minute. The
                // invariant culture keeps the decimal point whatever the machine's culture is.
                astrHeart[t] = (10 + 5 * Math.Sin(2 * Math.PI * 2.0 * t / 20.0)).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // The cardiology file is a single line: subject, measurement, then all 40 values.
            File.WriteAllText(Path.Combine(strFolder, "Cardiology", "c1.txt"), "H1\tM1\t" + string.Join("\t", astrHeart) + "\n");
            // The XML goes next to the data folders.
            string strFile = Path.Combine(strFolder, "Test.xml");
            File.WriteAllText(strFile, Xml);
            return strFile;
        }

        public static NZCExpSExperiment Open(NZCBaseSEventMediator eventMediator = null)
        {
            // When the caller gives no mediator, a new one is made, so tests that don't watch
            // events need not create one.
            return NZCExpSExperiment.Open(Write(), eventMediator ?? new NZCBaseSEventMediator());
        }
    }
}
