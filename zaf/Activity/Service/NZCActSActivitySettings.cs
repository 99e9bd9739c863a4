namespace Melbelor.ZAF.Activity.Service
{
    /// <summary>
    /// The thresholds that decide where a burst of activity starts and ends.
    /// </summary>
    public class NZCActSActivitySettings
    {
        /// <summary>
        /// A burst starts at a frame whose activity is above this value.
        /// </summary>
        public double ActivityOnsetThreshold { get; set; }

        /// <summary>
        /// A burst lasts while the activity stays at or above this value.
        /// </summary>
        public double ActivityOffsetThreshold { get; set; }
    }
}
