// Stand-in for the Nevron chart/UI library, which can't be had here: the panels of a chart control
// (labels, legend, the base of the charts), their collections and paint callbacks, with the
// members that the code calls and a plain drawing of their own.

#region Using directives

using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion // Using directives

namespace Nevron.Chart
{
	// ---------------------------------------------------------------

	#region Enumerations

	/// <summary>How a panel fills the bounds it is given (the stand-in treats both alike).</summary>
	public enum BoundsMode
	{
		Fit,
		Stretch
	}

	/// <summary>Automatic: a legend lists the series of the charts that display on it.</summary>
	public enum LegendMode
	{
		Automatic
	}

	/// <summary>RowsFixed: a legend puts one item on each row.</summary>
	public enum LegendExpandMode
	{
		RowsFixed
	}

	#endregion // Enumerations

	#region Paint callbacks

	/// <summary>Called around the painting of a panel, to draw under or over it.</summary>
	public interface INPaintCallback
	{
		void OnBeforePaint(NPanel panel, NPanelPaintEventArgs eventArgs);

		void OnAfterPaint(NPanel panel, NPanelPaintEventArgs eventArgs);
	}

	/// <summary>The surface a paint callback draws on: the Graphics the control is drawn on.</summary>
	public class NPanelPaintEventArgs : EventArgs
	{
		internal NPanelPaintEventArgs(Graphics graphics)
		{
			Graphics = new NGraphics(graphics);
		}

		public NGraphics Graphics { get; }
	}

	#endregion // Paint callbacks

	#region Panels

	/// <summary>
	/// A rectangular part of a chart control. A docked panel takes a side of the room left by the
	/// panels docked before it (Fill takes what is left at the end); an undocked panel sits at its
	/// Location, in the direction of its ContentAlignment from that point (BottomRight, the
	/// default: the point is its upper left corner). Only charts use Size.
	/// </summary>
	public abstract class NPanel
	{
		public NPointL Location { get; set; } = new NPointL(0, 0);
		public NSizeL Size { get; set; } = new NSizeL(new NLength(100, NRelativeUnit.ParentPercentage), new NLength(100, NRelativeUnit.ParentPercentage));
		public DockStyle Dock { get; set; } = DockStyle.None;
		public NMarginsL Margins { get; set; }
		public ContentAlignment ContentAlignment { get; set; } = ContentAlignment.BottomRight;
		public BoundsMode BoundsMode { get; set; }

		/// <summary>Called before and after the panel paints itself; null for none.</summary>
		public INPaintCallback OverlayPaintCallback { get; set; }

		/// <summary>The size in pixels that the panel needs, without margins.</summary>
		internal virtual SizeF Measure(Graphics graphics, NChartControl chartControl)
		{
			return SizeF.Empty;
		}

		/// <summary>Paints the panel into its bounds (margins taken off).</summary>
		internal abstract void Paint(Graphics graphics, RectangleF bounds, NChartControl chartControl);
	}

	/// <summary>The style of a label's text.</summary>
	public class NTextStyle
	{
		public NFontStyle FontStyle { get; set; } = new NFontStyle("Arial", new NLength(10));
	}

	/// <summary>A panel that shows a line of text, centered in its bounds.</summary>
	public class NLabel : NPanel
	{
		public string Text { get; set; } = string.Empty;
		public NTextStyle TextStyle { get; set; } = new NTextStyle();

		internal override SizeF Measure(Graphics graphics, NChartControl chartControl)
		{
			if (string.IsNullOrEmpty(Text))
			{
				return SizeF.Empty;
			}
			using (Font font = TextStyle.FontStyle.CreateFont())
			{
				return graphics.MeasureString(Text, font);
			}
		}

		internal override void Paint(Graphics graphics, RectangleF bounds, NChartControl chartControl)
		{
			using (Font font = TextStyle.FontStyle.CreateFont())
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				graphics.DrawString(Text, font, Brushes.Black, bounds, format);
			}
		}
	}

	/// <summary>The data part of a legend.</summary>
	public class NLegendData
	{
		public LegendExpandMode ExpandMode { get; set; }
	}

	/// <summary>
	/// A panel that lists, one a row, the series of the charts whose DisplayOnLegend is this
	/// legend (not those with SeriesLegendMode.None): a color swatch and the series name.
	/// </summary>
	public class NLegend : NPanel
	{
		private const float m_fSwatchSize = 10f;
		private const float m_fPadding = 4f;

		public LegendMode Mode { get; set; }
		public NLegendData Data { get; } = new NLegendData();

		/// <summary>The series shown, each with its chart.</summary>
		private List<Tuple<NChart, NSeriesBase>> GetItems(NChartControl chartControl)
		{
			List<Tuple<NChart, NSeriesBase>> lstItems = new List<Tuple<NChart, NSeriesBase>>();
			for (int i = 0; i < chartControl.Charts.Count; i++)
			{
				NChart chart = chartControl.Charts[i];
				if (chart.DisplayOnLegend == this)
				{
					lstItems.AddRange(chart.Series.Where(s => s.Legend.Mode != SeriesLegendMode.None).Select(s => Tuple.Create(chart, s)));
				}
			}
			return lstItems;
		}

		internal override SizeF Measure(Graphics graphics, NChartControl chartControl)
		{
			List<Tuple<NChart, NSeriesBase>> lstItems = GetItems(chartControl);
			if (lstItems.Count == 0)
			{
				return SizeF.Empty;
			}
			using (Font font = NChart.CreateAxisFont())
			{
				float fTextWidth = lstItems.Max(item => graphics.MeasureString(item.Item2.Name, font).Width);
				float fRowHeight = Math.Max(m_fSwatchSize, font.GetHeight(graphics)) + 2f;
				return new SizeF(3 * m_fPadding + m_fSwatchSize + fTextWidth, 2 * m_fPadding + lstItems.Count * fRowHeight);
			}
		}

		internal override void Paint(Graphics graphics, RectangleF bounds, NChartControl chartControl)
		{
			List<Tuple<NChart, NSeriesBase>> lstItems = GetItems(chartControl);
			if (lstItems.Count == 0)
			{
				return;
			}
			float fRowHeight = (bounds.Height - 2 * m_fPadding) / lstItems.Count;
			graphics.FillRectangle(Brushes.White, bounds);
			graphics.DrawRectangle(Pens.DarkGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
			using (Font font = NChart.CreateAxisFont())
			using (StringFormat format = new StringFormat())
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				float fY = bounds.Y + m_fPadding;
				foreach (Tuple<NChart, NSeriesBase> item in lstItems)
				{
					RectangleF rectSwatch = new RectangleF(bounds.X + m_fPadding, fY + (fRowHeight - m_fSwatchSize) / 2, m_fSwatchSize, m_fSwatchSize);
					using (SolidBrush brush = new SolidBrush(item.Item1.GetSeriesColor(item.Item2)))
					{
						graphics.FillRectangle(brush, rectSwatch);
					}
					graphics.DrawRectangle(Pens.Gray, rectSwatch.X, rectSwatch.Y, rectSwatch.Width, rectSwatch.Height);
					RectangleF rectText = RectangleF.FromLTRB(rectSwatch.Right + m_fPadding, fY, bounds.Right - m_fPadding, fY + fRowHeight);
					graphics.DrawString(item.Item2.Name, font, Brushes.Black, rectText, format);
					fY += fRowHeight;
				}
			}
		}
	}

	#endregion // Panels

	#region Collections

	/// <summary>The panels of a chart control, painted in this order.</summary>
	public class NPanelCollection : Collection<NPanel>
	{
	}

	/// <summary>The panels of one kind among a chart control's panels, in panel order.</summary>
	public abstract class NPanelSubset<T> where T : NPanel
	{
		internal NPanelSubset(NPanelCollection panels)
		{
			Panels = panels;
		}

		protected NPanelCollection Panels { get; }

		public int Count
		{
			get { return Panels.OfType<T>().Count(); }
		}

		public T this[int iIndex]
		{
			get { return Panels.OfType<T>().ElementAt(iIndex); }
		}
	}

	/// <summary>The charts among a chart control's panels.</summary>
	public class NChartCollection : NPanelSubset<NChart>
	{
		internal NChartCollection(NPanelCollection panels) : base(panels)
		{
		}
	}

	/// <summary>The labels among a chart control's panels.</summary>
	public class NLabelCollection : NPanelSubset<NLabel>
	{
		internal NLabelCollection(NPanelCollection panels) : base(panels)
		{
		}

		/// <summary>Adds a label with the text at the end of the panels and returns it.</summary>
		public NLabel AddHeader(string strText)
		{
			NLabel label = new NLabel();
			label.Text = strText;
			Panels.Add(label);
			return label;
		}
	}

	#endregion // Collections
}
