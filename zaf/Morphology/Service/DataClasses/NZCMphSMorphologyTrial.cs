using System;
using System.Collections.Generic;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;

namespace Melbelor.ZAF.Morphology.Service.DataClasses
{
    /// <summary>
    /// A trial on one image, whose subjects are measured with the morphology variables.
    /// </summary>
    public class NZCMphSMorphologyTrial : NZCBaseSTrialBase
    {
        public string ImageFilePath { get; set; }

        public NZCMphSCalibrationProfile CalibrationProfile { get; set; }

        /// <summary>
        /// The values of the trial's measurement data file, by subject and measurement name, or
        /// null while it is not loaded.
        /// </summary>
        public Dictionary<Tuple<string, string>, List<double>> MeasurementDataFinal { get; private set; }

        /// <summary>
        /// Reads the trial's measurement data file from the given folder, reporting 100 to the
        /// progress when done.
        /// </summary>
        public void LoadMeasurementData(string strFolder, IProgress<int> progress)
        {
            MeasurementDataFinal = NZCBaseSMeasurementDataFile.Read(strFolder, Name);
            if (progress != null)
            {
                progress.Report(100);
            }
        }
    }
}
