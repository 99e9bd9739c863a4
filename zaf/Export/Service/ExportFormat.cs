namespace Melbelor.ZAF.Export.Service
{
    /// <summary>
    /// The file formats an export can write.
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>A text file with the fields separated by the text export delimiter.</summary>
        TXT
    }
}
