// Stand-in for the Nevron chart/UI library, which can't be had here: the line control that the
// module designers place under their titles. It draws a horizontal line across its width.

#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Nevron.UI.WinForm.Controls
{
	// ---------------------------------------------------------------

	/// <summary>
	/// A control that draws a horizontal line through its middle, as wide as the control.
	/// </summary>
	public class NLineControl : Control
	{
		#region Construction and destruction
		public NLineControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			TabStop = false;
		}
		#endregion // Construction and destruction

		#region Methods
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int iY = (Height - 1) / 2;
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, iY, Width, iY);
			if (Height > 1)
			{
				e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, iY + 1, Width, iY + 1);
			}
		}
		#endregion // Methods
	}
}
