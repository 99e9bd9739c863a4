namespace Melbelor.ZAF.Morphology.Service
{
    /// <summary>
    /// The calibration of a morphology image: how many micrometers one pixel is.
    /// </summary>
    public class NZCMphSCalibrationProfile
    {
        public double MicrometersPerPixel { get; set; }

        /// <summary>
        /// A calibration is valid when it gives a positive size to a pixel.
        /// </summary>
        public bool IsValid
        {
            get { return MicrometersPerPixel > 0.0; }
        }
    }
}
