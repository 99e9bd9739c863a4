using System;

namespace Melbelor.ZAF.Base.UI
{
    /// <summary>
    /// Helpers shared by the user interface modules.
    /// </summary>
    public static class NZCBaseUIUtils
    {
        /// <summary>
        /// The time of a frame from the start of the video, as minutes, seconds and milliseconds
        /// (mm:ss.fff); frame 50 at 25 frames per second gives 00:02.000.
        /// </summary>
        public static string ConvertFrameNumberToTimeStampString(long lFrameNumber, double dFrameRate)
        {
            TimeSpan time = TimeSpan.FromSeconds(lFrameNumber / dFrameRate);
            return string.Format("{0:00}:{1:00}.{2:000}", (int)time.TotalMinutes, time.Seconds, time.Milliseconds);
        }
    }

    /// <summary>
    /// Constants shared by the user interface modules.
    /// </summary>
    public static class NZCBaseUISharedConstants
    {
        public const int SecondsPerMinute = 60;
    }
}
