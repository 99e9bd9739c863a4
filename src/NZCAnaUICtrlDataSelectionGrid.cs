/*
 * Shows a grid that fills the control, above a 25-pixel footer panel holding one label. Callers
 * reach the grid through the DataGridView property and set the label with SetFooterText. The
 * footer panel draws its own border each time it paints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
	/// <summary>
	/// A user control that shows a simple table of data
	/// </summary>
	public class NZCAnaUICtrlDataSelectionGrid : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.Label lblFooter;
		private System.Windows.Forms.Panel pnlResults;

		/// <summary>
		/// Constructor
		/// </summary>
		public NZCAnaUICtrlDataSelectionGrid()
		{
			InitializeComponent();

			// Replaces the designer's placeholder text, so the footer starts empty.
			this.lblFooter.Text = string.Empty;
		}

		/// <summary>
		/// Reference to the inner datagridview
		/// </summary>
		public DataGridView DataGridView
		{
			get
			{
				return this.dataGridView;
			}
		}


		/// <summary>
		/// Sets the footer text
		/// </summary>
		/// <param name="strText">The footer text, may be null</param>
		public void SetFooterText( string strText)
		{
			this.lblFooter.Text = strText;
		}

		private void pnlResults_Paint(object sender, PaintEventArgs e)
		{
			// For a full repaint of a 441x25 panel, this draws from (0,-2) at size 440x25. The top
			// edge falls outside the panel, the bottom edge lands at y=23 and the right edge at
			// x=440, so the three visible sides stay inside the panel.
			Rectangle rect = new Rectangle( e.ClipRectangle.X, e.ClipRectangle.Y - 2, this.pnlResults.Width - 1, this.pnlResults.Height);
			e.Graphics.DrawRectangle( Pens.Black, rect);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.lblFooter = new System.Windows.Forms.Label();
			this.pnlResults = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.pnlResults.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(0, 0);
			this.dataGridView.Margin = new System.Windows.Forms.Padding(0);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.Size = new System.Drawing.Size(441, 90);
			this.dataGridView.TabIndex = 0;
			// 
			// lblFooter
			// 
			this.lblFooter.AutoSize = true;
			this.lblFooter.Location = new System.Drawing.Point(3, 5);
			this.lblFooter.Name = "lblResults";
			this.lblFooter.Size = new System.Drawing.Size(35, 13);
			this.lblFooter.TabIndex = 0;
			this.lblFooter.Text = "label1";
			// 
			// pnlResults
			// 
			this.pnlResults.Controls.Add(this.lblFooter);
			this.pnlResults.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlResults.Location = new System.Drawing.Point(0, 90);
			this.pnlResults.Margin = new System.Windows.Forms.Padding(0);
			this.pnlResults.Name = "pnlResults";
			this.pnlResults.Size = new System.Drawing.Size(441, 25);
			this.pnlResults.TabIndex = 1;
			this.pnlResults.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlResults_Paint);
			// 
			// NZCAnaUICtrlDataSelectionGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridView);
			this.Controls.Add(this.pnlResults);
			this.Name = "NZCAnaUICtrlDataSelectionGrid";
			this.Size = new System.Drawing.Size(441, 115);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.pnlResults.ResumeLayout(false);
			this.pnlResults.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
