// Stand-in for the Nevron chart/UI library, which can't be had here: the lengths, points, styles,
// image formats and the paint surface that the code calls, and no more.

#region Using directives

using System;
using System.Drawing;

#endregion // Using directives

namespace Nevron.GraphicsCore
{
	// ---------------------------------------------------------------

	#region Lengths and layout

	/// <summary>The unit of a relative length: percent of the parent's width or height.</summary>
	public enum NRelativeUnit
	{
		ParentPercentage
	}

	/// <summary>A length in points, or relative to the parent in percent.</summary>
	public struct NLength
	{
		private readonly float m_fValue;
		private readonly bool m_bRelative;

		/// <summary>An absolute length in points.</summary>
		public NLength(float fValue)
		{
			m_fValue = fValue;
			m_bRelative = false;
		}

		public NLength(float fValue, NRelativeUnit unit)
		{
			m_fValue = fValue;
			m_bRelative = true;
		}

		/// <summary>The value as given (points for a font size).</summary>
		internal float Value
		{
			get { return m_fValue; }
		}

		/// <summary>The length in pixels, for a parent of the given size in pixels.</summary>
		internal float ToPixels(float fParentPixels, float fDpi)
		{
			return m_bRelative ? fParentPixels * m_fValue / 100f : m_fValue * fDpi / 72f;
		}
	}

	/// <summary>A position made of two lengths.</summary>
	public struct NPointL
	{
		public NPointL(NLength x, NLength y)
		{
			X = x;
			Y = y;
		}

		/// <summary>A position in points.</summary>
		public NPointL(float x, float y) : this(new NLength(x), new NLength(y))
		{
		}

		public NLength X { get; }
		public NLength Y { get; }
	}

	/// <summary>A size made of two lengths.</summary>
	public struct NSizeL
	{
		public NSizeL(NLength width, NLength height)
		{
			Width = width;
			Height = height;
		}

		public NLength Width { get; }
		public NLength Height { get; }
	}

	/// <summary>Margins in points around a panel.</summary>
	public struct NMarginsL
	{
		public NMarginsL(float fLeft, float fTop, float fRight, float fBottom)
		{
			Left = fLeft;
			Top = fTop;
			Right = fRight;
			Bottom = fBottom;
		}

		public float Left { get; }
		public float Top { get; }
		public float Right { get; }
		public float Bottom { get; }
	}

	#endregion // Lengths and layout

	#region Points and rectangles

	/// <summary>A point in pixels.</summary>
	public struct NPointF
	{
		public NPointF(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }
		public float Y { get; set; }
	}

	/// <summary>A point in data coordinates.</summary>
	public struct NVector2DD
	{
		public NVector2DD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
	}

	/// <summary>A rectangle in pixels; Y grows downwards, so RightTop is the upper right corner.</summary>
	public struct NRectangleF
	{
		public NRectangleF(float x, float y, float width, float height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }

		public NPointF RightTop
		{
			get { return new NPointF(X + Width, Y); }
		}
	}

	#endregion // Points and rectangles

	#region Styles and image formats

	/// <summary>A font by name and size in points.</summary>
	public class NFontStyle
	{
		public NFontStyle(string strName, NLength size)
		{
			Name = strName;
			Size = size;
		}

		public string Name { get; }
		public NLength Size { get; }

		/// <summary>A new font for this style; the caller disposes it.</summary>
		internal Font CreateFont()
		{
			return new Font(Name, Math.Max(1f, Size.Value), GraphicsUnit.Point);
		}
	}

	/// <summary>A fill of one color.</summary>
	public class NColorFillStyle
	{
		public NColorFillStyle(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
	}

	/// <summary>A line of one color, Width pixels wide.</summary>
	public class NStrokeStyle
	{
		public NStrokeStyle(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
		public float Width { get; set; } = 1f;
	}

	/// <summary>The format of an exported picture.</summary>
	public interface INImageFormat
	{
	}

	/// <summary>PNG.</summary>
	public class NPngImageFormat : INImageFormat
	{
	}

	/// <summary>A plain bitmap (BMP in a file).</summary>
	public class NBitmapImageFormat : INImageFormat
	{
	}

	#endregion // Styles and image formats

	#region Paint surface

	/// <summary>Paints onto the System.Drawing.Graphics that the chart control is drawn on.</summary>
	public class NGraphics
	{
		private readonly Graphics m_graphics;

		internal NGraphics(Graphics graphics)
		{
			m_graphics = graphics;
		}

		/// <summary>Fills the rectangle and strokes its outline; a transparent style paints nothing.</summary>
		public void PaintRectangle(NColorFillStyle fillStyle, NStrokeStyle strokeStyle, NRectangleF rect)
		{
			if (fillStyle != null && fillStyle.Color.A > 0)
			{
				using (SolidBrush brush = new SolidBrush(fillStyle.Color))
				{
					m_graphics.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
			if (strokeStyle != null && strokeStyle.Color.A > 0)
			{
				using (Pen pen = new Pen(strokeStyle.Color, strokeStyle.Width))
				{
					m_graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
		}

		/// <summary>Draws a line from one point to the other.</summary>
		public void DrawLine(NStrokeStyle strokeStyle, NPointF ptFrom, NPointF ptTo)
		{
			using (Pen pen = new Pen(strokeStyle.Color, strokeStyle.Width))
			{
				m_graphics.DrawLine(pen, ptFrom.X, ptFrom.Y, ptTo.X, ptTo.Y);
			}
		}
	}

	#endregion // Paint surface
}
