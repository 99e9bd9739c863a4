/*
 * Holds the interface's captions, axis titles, column labels, unit abbreviations, module names and
 * placeholder values as compile-time constants. Code in other assemblies copies these values when
 * it is built and keeps the old text until it is rebuilt.
 */
namespace Melbelor.ZAF.Text
{
    /// <summary>
    /// The texts of the user interface.
    /// </summary>
    public static class NZCTxtStrings
    {
        public const string ApplicationName = "Zebrafish Analysis";
        public const string ActivityPlot = "Activity Plot";
        /// <summary>
        /// The pattern in parentheses shows time as minutes, seconds and milliseconds.
        /// </summary>
        public const string ActivityPlotXAxisTitle = "Time (mm:ss.fff)";
        public const string ActivityPlotYAxisTitle = "Activity";
        public const string PowerSpectrumPlot = "Power Spectrum Plot";
        /// <summary>
        /// The power spectrum's x axis is in beats per minute, the same unit as BPM below.
        /// </summary>
        public const string PowerSpectrumPlotXAxisTitle = "Beats per minute";
        public const string PowerSpectrumPlotYAxisTitle = "Power";
        public const string BPM = "BPM";
        public const string BPS = "BPS";
        public const string BurstActivityPercentage = "Burst Activity (%)";
        public const string InactivityPercentage = "Inactivity (%)";
        public const string TotalBurstDurationInSeconds = "Total Burst Duration (s)";
        public const string MeanBurstDurationInSeconds = "Mean Burst Duration (s)";
        public const string InactivityDurationInSeconds = "Inactivity Duration (s)";
        public const string BurstCount = "Burst Count";
        public const string BurstCountPerMinute = "Burst Count per Minute";
        public const string FlowActivityPercentage = "Flow Activity (%)";
        public const string Chart = "Chart";
        public const string Comparison = "Comparison";
        public const string Export = "Export";
        /// <summary>
        /// Uses the description|pattern form of file dialog filters; the part after the bar matches
        /// files ending in .png.
        /// </summary>
        public const string FilterPNGImageFiles = "PNG image files (*.png)|*.png";
        public const string GroupStatistics = "Group Statistics";
        public const string TrialStatistics = "Trial Statistics";
        public const string RawData = "Raw Data";
        public const string ImageFile = "Image File";
        public const string VideoFile = "Video File";
        public const string Subject = "Subject";
        public const string Measurement = "Measurement";
        public const string Frame = "Frame";
        public const string Activity = "Activity";
        public const string Trial = "Trial";
        public const string MeasurementType = "Measurement Type";
        public const string NumberOfSubjects = "Number of subjects:";
        /// <summary>
        /// N is the usual label for a sample count, and SEM for the standard error of the mean.
        /// </summary>
        public const string N = "N";
        public const string Mean = "Mean";
        public const string SEM = "SEM";
        /// <summary>
        /// The escapes give the micro sign, and in the next constant a superscript two for square
        /// micrometers.
        /// </summary>
        public const string MicrometerAbbreviation = "\u00b5m";
        public const string MicrometerSquareAbbreviation = "\u00b5m\u00b2";
        /// <summary>
        /// Has the same text as Activity but is a separate constant, so the module name and the
        /// Activity label can be changed independently.
        /// </summary>
        public const string ModuleActivity = "Activity";
        public const string ModuleCardiology = "Cardiology";
        public const string ModuleFlow = "Flow";
        public const string ModuleMorphology = "Morphology";
        public const string ModuleTrialStatistics = "Trial Statistics";
        public const string ModuleVisualizations = "Visualizations";
        public const string ModuleGroupStatisticsAndCharts = "Group Statistics and Charts";
        public const string Space = " ";
        public const string SpacedHyphen = " - ";
        /// <summary>
        /// Angle brackets set these placeholders apart from real names or values.
        /// </summary>
        public const string ValueNone = "<None>";
        public const string ValueUndefined = "<Undefined>";
    }
}
