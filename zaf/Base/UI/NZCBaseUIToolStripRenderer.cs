using System.Drawing;
using System.Windows.Forms;

namespace Melbelor.ZAF.Base.UI
{
    /// <summary>
    /// Renders the modules' tool strips flat: a plain background in the tool strip's BackColor
    /// and BackgroundImage, without the system's theming or gradient, and without a border.
    /// </summary>
    public class NZCBaseUIToolStripRenderer : ToolStripProfessionalRenderer
    {
        #region Constructors

        public NZCBaseUIToolStripRenderer()
        {
            RoundedEdges = false;
        }

        #endregion // Constructors

        #region Protected Methods

        /// <summary>
        /// Fills the tool strip with its BackColor, then draws its BackgroundImage, stretched
        /// over the tool strip when its layout is Stretch and tiled otherwise.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(e.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }

            Image backgroundImage = e.ToolStrip.BackgroundImage;
            if (backgroundImage == null)
            {
                return;
            }
            Rectangle rcToolStrip = new Rectangle(Point.Empty, e.ToolStrip.Size);
            if (e.ToolStrip.BackgroundImageLayout == ImageLayout.Stretch)
            {
                e.Graphics.DrawImage(backgroundImage, rcToolStrip);
            }
            else
            {
                using (TextureBrush brush = new TextureBrush(backgroundImage))
                {
                    e.Graphics.FillRectangle(brush, rcToolStrip);
                }
            }
        }

        /// <summary>
        /// Draws no border.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        #endregion // Protected Methods
    }
}
