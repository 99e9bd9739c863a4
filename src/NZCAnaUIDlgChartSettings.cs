/*
 * A fixed-size dialog whose single OK button is both its accept and cancel button, so Enter and
 * Escape both close it with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// Dialog for the chart settings. Its tool strip button is hidden, and there are no settings
    /// to edit yet.
    /// </summary>
    public class NZCAnaUIDlgChartSettings : Form
    {
        public NZCAnaUIDlgChartSettings()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(257, 109);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // NZCAnaUIDlgChartSettings
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new Size(344, 144);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NZCAnaUIDlgChartSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Chart Settings";
            this.ResumeLayout(false);
        }

        private Button okButton;
    }
}
