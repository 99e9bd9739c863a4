/*
 * Builds a labelled thumbnail bitmap for a shape measurement. The name is centred in a 30-pixel
 * left margin, the thumbnail is drawn after it, and the shape is outlined in yellow on top. Shape
 * coordinates come from the full-size image and are scaled by thumbnail width over original width,
 * then shifted right by the margin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Experiment.Service;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// Utilities that simplify the work of ZAF analysis user interface module developers.
    /// </summary>
    public static class NZCAnaUIUtils
    {
        /// <summary>
        /// Generates a bitmap that shows the measurement with its shape.
        /// </summary>
        /// <param name="measurement">The measurement to create a thumbnail for.</param>
        /// <param name="iOriginalImageWidth">Width of the original picture used to zoom the measurement.</param>
        /// <returns>The created bitmap (thumbnail).</returns>
        public static Bitmap GenerateMeasurementThumbnail(NZCBaseSShapeMeasurementBase measurement, int iOriginalImageWidth)
        {            
            // Worked example: a thumbnail 200 wide from an original 800 wide gives dScale 0.25, so
            // a rectangle at X=400 is drawn at 400*0.25+30=130. With an original width of zero,
            // dScale is infinite, and the shape branches then throw OverflowException in
            // Convert.ToInt32.
            double dScale = (double)measurement.Thumbnail.Width / iOriginalImageWidth;            
            int marginsOffset = 30;            
            // The width is the thumbnail plus the 30-pixel name margin plus 10 more pixels on the
            // right; the height matches the thumbnail, so Y coordinates are never shifted.
            Bitmap bitmap = new Bitmap(measurement.Thumbnail.Width + marginsOffset + 10, measurement.Thumbnail.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // The margin and the right strip get no image, so clearing first gives them a
                // white background.
                g.Clear(Color.White);

                //paint image to bitmap canvas
                g.DrawImage(measurement.Thumbnail, marginsOffset, 0, measurement.Thumbnail.Width, measurement.Thumbnail.Height);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                //paint measurement name to bitmap canvas
                g.DrawString(measurement.Name, SystemFonts.DefaultFont, Brushes.Black, new Rectangle(0, 0, marginsOffset, measurement.Thumbnail.Height), format);
                format.Dispose();

                //paint shape to bitmap canvas                
                switch (measurement.ShapeType)
                {
                    case ShapeType.Rectangle:
                        // Convert.ToInt32 rounds each scaled value to the nearest integer, with
                        // ties going to the even number, rather than truncating it.
                        g.DrawRectangle(Pens.Yellow, Convert.ToInt32(measurement.ShapeBounds.X * dScale) + marginsOffset, Convert.ToInt32(measurement.ShapeBounds.Y * dScale),
                            Convert.ToInt32(measurement.ShapeBounds.Width * dScale), Convert.ToInt32(measurement.ShapeBounds.Height * dScale));
                        break;
                    case ShapeType.Ellipse:
                    // A Dot falls through to the ellipse case and is drawn as an ellipse of its
                    // scaled bounds.
                    case ShapeType.Dot:
                        g.DrawEllipse(Pens.Yellow, Convert.ToInt32(measurement.ShapeBounds.X * dScale) + marginsOffset, Convert.ToInt32(measurement.ShapeBounds.Y * dScale),
                            Convert.ToInt32(measurement.ShapeBounds.Width * dScale), Convert.ToInt32(measurement.ShapeBounds.Height * dScale));
                        break;
                    case ShapeType.Polygon:
                        // Polygons use ShapePoints instead of ShapeBounds, and each vertex gets
                        // the same scaling and margin shift as the other shapes.
                        GraphicsPath graphicsPath = new GraphicsPath();
                        List<Point> polygonPoints = new List<Point>();
                        foreach (Point point in measurement.ShapePoints)
                        {
                            polygonPoints.Add(new Point(Convert.ToInt32(point.X * dScale) + marginsOffset, Convert.ToInt32(point.Y * dScale)));
                        }

                        graphicsPath.AddPolygon(polygonPoints.ToArray());
                        g.DrawPath(Pens.Yellow, graphicsPath);
                        graphicsPath.Dispose();
                        break;
                    // Any other shape type gets the name and the image but no outline.
                    default:
                        break;
                }
            }    
            // The caller gets a new Bitmap and is responsible for disposing it.
            return bitmap;
        }
    }
}
