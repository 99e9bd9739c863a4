using System;
using System.Drawing;
using VideoDecoding;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// The video of the active trial: its size, frame rate and current frame, read through the
    /// video decoder.
    /// </summary>
    public class NZCBaseSVideoFileSource
    {
        private Bitmap m_currentFrameImage;

        /// <summary>
        /// Raised after the current frame has changed.
        /// </summary>
        public event EventHandler FrameChanged;

        public string VideoFilePath { get; private set; }

        public int VideoWidth { get; private set; }

        public int VideoHeight { get; private set; }

        public double VideoFrameRate { get; private set; }

        public long CurrentFrameNumber { get; private set; }

        public bool IsOpen
        {
            get { return VideoFilePath != null; }
        }

        /// <summary>
        /// The image of the current frame, or null when no video is open.
        /// </summary>
        public Bitmap CurrentFrameImage
        {
            get { return m_currentFrameImage; }
        }

        public void Open(string strVideoFilePath, int iWidth, int iHeight, double dFrameRate)
        {
            VideoFilePath = strVideoFilePath;
            VideoWidth = iWidth;
            VideoHeight = iHeight;
            VideoFrameRate = dFrameRate;
            JumpFrame(0);
        }

        /// <summary>
        /// Makes the given frame the current one and raises FrameChanged.
        /// </summary>
        public void JumpFrame(long lFrameNumber)
        {
            if (!IsOpen)
            {
                return;
            }
            CurrentFrameNumber = lFrameNumber;
            m_currentFrameImage = NVideoDecoder.DecodeFrame(VideoFilePath, lFrameNumber, VideoWidth, VideoHeight);
            FrameChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
