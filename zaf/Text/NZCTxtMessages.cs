/*
 * Holds the interface's message and context-menu texts as compile-time constants, so code in other
 * assemblies keeps the old text until it is rebuilt.
 */
namespace Melbelor.ZAF.Text
{
    /// <summary>
    /// The messages and menu texts of the user interface.
    /// </summary>
    public static class NZCTxtMessages
    {
        public const string ContextMenuSaveToFile = "Save to File...";
        public const string ContextMenuCopyToClipboard = "Copy to Clipboard";
        public const string ErrorExportingRawData = "The raw data could not be exported.";
        public const string ErrorExportingStatistics = "The statistics could not be exported.";
        public const string ExportingRawData = "Exporting raw data...";
        /// <summary>
        /// The trailing colon makes this read as a lead-in to further text rather than a full
        /// sentence.
        /// </summary>
        public const string ErrorOpeningExperiment = "The experiment file could not be opened:";
        public const string UsageOpenExperiment = "Give the experiment file to open on the command line.";
    }
}
