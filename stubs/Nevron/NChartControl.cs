// Stand-in for the Nevron chart/UI library, which can't be had here: the chart control, which
// lays out and really draws its panels (labels, legend, charts) in OnPaint, and its image
// exporter, with the members that the code calls.

#region Using directives

using Nevron.GraphicsCore;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

#endregion // Using directives

namespace Nevron.Chart.WinForm
{
	// ---------------------------------------------------------------

	#region Helper classes

	/// <summary>The saved settings of a chart control (the stand-in keeps none; null is accepted).</summary>
	[Serializable]
	public class NState
	{
	}

	/// <summary>The frame drawn around a chart control.</summary>
	public class NFrameStyle
	{
		public bool Visible { get; set; } = true;
	}

	/// <summary>The background of a chart control.</summary>
	public class NBackgroundStyle
	{
		public NFrameStyle FrameStyle { get; } = new NFrameStyle();
	}

	/// <summary>The view of a chart control.</summary>
	public class NChartView
	{
		public NChartViewContext Context { get; } = new NChartViewContext();
	}

	/// <summary>Renders a chart control into a picture for a file or the clipboard.</summary>
	public class NImageExporter
	{
		private readonly NChartControl m_chartControl;

		internal NImageExporter(NChartControl chartControl)
		{
			m_chartControl = chartControl;
		}

		/// <summary>Writes the picture of the control to the file: a PNG (a BMP for NBitmapImageFormat).</summary>
		public void SaveToFile(string strFileName, INImageFormat imageFormat)
		{
			using (Bitmap bitmap = m_chartControl.RenderBitmap())
			{
				bitmap.Save(strFileName, (imageFormat is NBitmapImageFormat) ? ImageFormat.Bmp : ImageFormat.Png);
			}
		}

		/// <summary>Puts the picture of the control on the clipboard.</summary>
		public void CopyToClipboard(INImageFormat imageFormat)
		{
			using (Bitmap bitmap = m_chartControl.RenderBitmap())
			{
				Clipboard.SetImage(bitmap);
			}
		}
	}

	#endregion // Helper classes

	/// <summary>
	/// A control that draws its panels: a new control holds one NCartesianChart. Docked panels take
	/// their side in panel order, Fill panels what is left, undocked panels sit at their Location
	/// (in percent of the control, or in points). Each panel's OverlayPaintCallback is called
	/// before and after it paints, on the same Graphics.
	/// </summary>
	public class NChartControl : Control
	{
		#region Construction and destruction
		public NChartControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			Charts = new NChartCollection(Panels);
			Labels = new NLabelCollection(Panels);
			ImageExporter = new NImageExporter(this);
			Panels.Add(new NCartesianChart());
		}
		#endregion // Construction and destruction

		#region Properties
		public NPanelCollection Panels { get; } = new NPanelCollection();
		public NChartCollection Charts { get; }
		public NLabelCollection Labels { get; }
		public NBackgroundStyle BackgroundStyle { get; } = new NBackgroundStyle();
		public NChartView View { get; } = new NChartView();
		public NImageExporter ImageExporter { get; }

		/// <summary>Kept only: the stand-in draws whenever it is painted.</summary>
		public bool AutoRefresh { get; set; }

		/// <summary>Kept only.</summary>
		public Keys[] InputKeys { get; set; } = new Keys[0];

		/// <summary>Kept only; may be null.</summary>
		public NState State { get; set; }
		#endregion // Properties

		#region Methods
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Everything is painted in OnPaint.
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PaintContent(e.Graphics, new Rectangle(0, 0, Width, Height));
			base.OnPaint(e);
		}

		/// <summary>A new bitmap of the control's size with the control drawn on it.</summary>
		internal Bitmap RenderBitmap()
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				PaintContent(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			}
			return bitmap;
		}

		/// <summary>Draws the background, every panel with its callbacks, and the frame.</summary>
		private void PaintContent(Graphics graphics, Rectangle rect)
		{
			GraphicsState state = graphics.Save();
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (SolidBrush brush = new SolidBrush(BackColor))
			{
				graphics.FillRectangle(brush, rect);
			}

			Dictionary<NPanel, RectangleF> dicBounds = LayoutPanels(graphics, rect);
			foreach (NPanel panel in new List<NPanel>(Panels))
			{
				NPanelPaintEventArgs eventArgs = new NPanelPaintEventArgs(graphics);
				if (panel.OverlayPaintCallback != null)
				{
					panel.OverlayPaintCallback.OnBeforePaint(panel, eventArgs);
				}
				RectangleF bounds = dicBounds[panel];
				if (bounds.Width > 0f && bounds.Height > 0f)
				{
					panel.Paint(graphics, bounds, this);
				}
				if (panel.OverlayPaintCallback != null)
				{
					panel.OverlayPaintCallback.OnAfterPaint(panel, eventArgs);
				}
			}

			if (BackgroundStyle.FrameStyle.Visible)
			{
				graphics.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			}
			graphics.Restore(state);
		}

		/// <summary>The bounds of every panel, margins taken off.</summary>
		private Dictionary<NPanel, RectangleF> LayoutPanels(Graphics graphics, Rectangle rect)
		{
			Dictionary<NPanel, RectangleF> dicBounds = new Dictionary<NPanel, RectangleF>();
			float fDpi = graphics.DpiX;
			RectangleF rectRest = rect;

			// Docked to a side, in panel order: the panel takes the room it measures from that side
			foreach (NPanel panel in Panels.Where(p => p.Dock != DockStyle.None && p.Dock != DockStyle.Fill))
			{
				SizeF size = panel.Measure(graphics, this);
				Padding margins = ToPixels(panel.Margins, fDpi);
				float fWidth = Math.Min(rectRest.Width, size.Width + margins.Horizontal);
				float fHeight = Math.Min(rectRest.Height, size.Height + margins.Vertical);
				RectangleF rectArea = rectRest;
				switch (panel.Dock)
				{
					case DockStyle.Top:
						rectArea.Height = fHeight;
						rectRest = RectangleF.FromLTRB(rectRest.Left, rectRest.Top + fHeight, rectRest.Right, rectRest.Bottom);
						break;
					case DockStyle.Bottom:
						rectArea = RectangleF.FromLTRB(rectRest.Left, rectRest.Bottom - fHeight, rectRest.Right, rectRest.Bottom);
						rectRest.Height -= fHeight;
						break;
					case DockStyle.Left:
						rectArea.Width = fWidth;
						rectRest = RectangleF.FromLTRB(rectRest.Left + fWidth, rectRest.Top, rectRest.Right, rectRest.Bottom);
						break;
					default:
						rectArea = RectangleF.FromLTRB(rectRest.Right - fWidth, rectRest.Top, rectRest.Right, rectRest.Bottom);
						rectRest.Width -= fWidth;
						break;
				}
				// Top and bottom panels are centered, left and right ones aligned as their content
				RectangleF rectContent = Deflate(rectArea, margins);
				SizeF sizeShown = new SizeF(Math.Min(size.Width, rectContent.Width), Math.Min(size.Height, rectContent.Height));
				bool bHorizontal = (panel.Dock == DockStyle.Top || panel.Dock == DockStyle.Bottom);
				dicBounds[panel] = new RectangleF(
					rectContent.X + (rectContent.Width - sizeShown.Width) * (bHorizontal ? 0.5f : 0f),
					rectContent.Y + (rectContent.Height - sizeShown.Height) * (bHorizontal ? 0f : GetAlignment(panel.ContentAlignment, false)),
					sizeShown.Width, sizeShown.Height);
			}

			foreach (NPanel panel in Panels)
			{
				Padding margins = ToPixels(panel.Margins, fDpi);
				if (panel.Dock == DockStyle.Fill)
				{
					// What the docked panels left
					dicBounds[panel] = Deflate(rectRest, margins);
				}
				else if (panel.Dock == DockStyle.None)
				{
					// At the location, in the direction of the content alignment
					float fX = rect.X + panel.Location.X.ToPixels(rect.Width, fDpi);
					float fY = rect.Y + panel.Location.Y.ToPixels(rect.Height, fDpi);
					SizeF size = (panel is NChart)
						? new SizeF(panel.Size.Width.ToPixels(rect.Width, fDpi), panel.Size.Height.ToPixels(rect.Height, fDpi))
						: panel.Measure(graphics, this);
					fX -= size.Width * (1f - GetAlignment(panel.ContentAlignment, true));
					fY -= size.Height * (1f - GetAlignment(panel.ContentAlignment, false));
					dicBounds[panel] = Deflate(new RectangleF(fX, fY, size.Width, size.Height), margins);
				}
			}
			return dicBounds;
		}

		/// <summary>0 for left (top), 0.5 for center (middle), 1 for right (bottom).</summary>
		private static float GetAlignment(ContentAlignment alignment, bool bHorizontal)
		{
			string strName = alignment.ToString();
			if (bHorizontal)
			{
				return strName.EndsWith("Left") ? 0f : strName.EndsWith("Center") ? 0.5f : 1f;
			}
			return strName.StartsWith("Top") ? 0f : strName.StartsWith("Middle") ? 0.5f : 1f;
		}

		private static Padding ToPixels(NMarginsL margins, float fDpi)
		{
			return new Padding((int)Math.Round(margins.Left * fDpi / 72f), (int)Math.Round(margins.Top * fDpi / 72f),
				(int)Math.Round(margins.Right * fDpi / 72f), (int)Math.Round(margins.Bottom * fDpi / 72f));
		}

		private static RectangleF Deflate(RectangleF rect, Padding margins)
		{
			return new RectangleF(rect.X + margins.Left, rect.Y + margins.Top,
				Math.Max(0f, rect.Width - margins.Horizontal), Math.Max(0f, rect.Height - margins.Vertical));
		}
		#endregion // Methods
	}
}
