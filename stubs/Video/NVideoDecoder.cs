// Stand-in for the video decoder, which can't be had here. It decodes no video: for a file and a
// frame number it gives a plain frame of the video's size with the frame number drawn on it.
using System.Drawing;
using System.IO;

namespace VideoDecoding
{
    public static class NVideoDecoder
    {
        public static Bitmap DecodeFrame(string strVideoFile, long lFrameNumber, int iWidth, int iHeight)
        {
            Bitmap bitmap = new Bitmap(iWidth, iHeight);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16f))
            {
                g.Clear(Color.DimGray);
                g.DrawString(Path.GetFileName(strVideoFile) + "  frame " + lFrameNumber, font, Brushes.White, 10f, 10f);
            }
            return bitmap;
        }
    }
}
