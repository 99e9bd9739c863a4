namespace Melbelor.ZAF.Analysis.UI
{
    partial class NZCAnaUIModuleVisualizations
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.moduleTitleLabel = new System.Windows.Forms.Label();
            this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
            this.visualizationsTabControl = new System.Windows.Forms.TabControl();
            this.activityTabPage = new System.Windows.Forms.TabPage();
            this.dgvActivity = new System.Windows.Forms.DataGridView();
            this.toolStripActivity = new System.Windows.Forms.ToolStrip();
            this.cardiologyTabPage = new System.Windows.Forms.TabPage();
            this.dgvCardiology = new System.Windows.Forms.DataGridView();
            this.toolStripCardiology = new System.Windows.Forms.ToolStrip();
            this.flowTabPage = new System.Windows.Forms.TabPage();
            this.dgvFlow = new System.Windows.Forms.DataGridView();
            this.toolStripFlow = new System.Windows.Forms.ToolStrip();
            this.morphologyTabPage = new System.Windows.Forms.TabPage();
            this.dgvMorphology = new System.Windows.Forms.DataGridView();
            this.toolStripMorphology = new System.Windows.Forms.ToolStrip();
            this.tableLayoutPanel1.SuspendLayout();
            this.visualizationsTabControl.SuspendLayout();
            this.activityTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActivity)).BeginInit();
            this.cardiologyTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCardiology)).BeginInit();
            this.flowTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFlow)).BeginInit();
            this.morphologyTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMorphology)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.moduleTitleLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nLineControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.visualizationsTabControl, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(822, 417);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // moduleTitleLabel
            // 
            this.moduleTitleLabel.AutoSize = true;
            this.moduleTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleTitleLabel.Location = new System.Drawing.Point(3, 0);
            this.moduleTitleLabel.Name = "moduleTitleLabel";
            this.moduleTitleLabel.Size = new System.Drawing.Size(131, 24);
            this.moduleTitleLabel.TabIndex = 0;
            this.moduleTitleLabel.Text = "-visualizations-";
            // 
            // nLineControl1
            // 
            this.nLineControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.nLineControl1.Location = new System.Drawing.Point(3, 27);
            this.nLineControl1.Name = "nLineControl1";
            this.nLineControl1.Size = new System.Drawing.Size(816, 2);
            this.nLineControl1.Text = "nLineControl1";
            // 
            // visualizationsTabControl
            // 
            this.visualizationsTabControl.Controls.Add(this.activityTabPage);
            this.visualizationsTabControl.Controls.Add(this.cardiologyTabPage);
            this.visualizationsTabControl.Controls.Add(this.flowTabPage);
            this.visualizationsTabControl.Controls.Add(this.morphologyTabPage);
            this.visualizationsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.visualizationsTabControl.Location = new System.Drawing.Point(3, 45);
            this.visualizationsTabControl.Name = "visualizationsTabControl";
            this.visualizationsTabControl.SelectedIndex = 0;
            this.visualizationsTabControl.Size = new System.Drawing.Size(816, 369);
            this.visualizationsTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.visualizationsTabControl.TabIndex = 2;
            // 
            // activityTabPage
            // 
            this.activityTabPage.Controls.Add(this.dgvActivity);
            this.activityTabPage.Controls.Add(this.toolStripActivity);
            this.activityTabPage.Location = new System.Drawing.Point(4, 22);
            this.activityTabPage.Name = "activityTabPage";
            this.activityTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.activityTabPage.Size = new System.Drawing.Size(808, 343);
            this.activityTabPage.TabIndex = 0;
            this.activityTabPage.Text = "Activity";
            this.activityTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvActivity
            // 
            this.dgvActivity.AllowUserToAddRows = false;
            this.dgvActivity.AllowUserToDeleteRows = false;
            this.dgvActivity.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvActivity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvActivity.Location = new System.Drawing.Point(3, 28);
            this.dgvActivity.Name = "dgvActivity";
            this.dgvActivity.ReadOnly = true;
            this.dgvActivity.RowHeadersVisible = false;
            this.dgvActivity.Size = new System.Drawing.Size(802, 312);
            this.dgvActivity.TabIndex = 3;
            // 
            // toolStripActivity
            // 
            this.toolStripActivity.BackgroundImage = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.toolStripActivity.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripActivity.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripActivity.Location = new System.Drawing.Point(3, 3);
            this.toolStripActivity.Name = "toolStripActivity";
            this.toolStripActivity.Size = new System.Drawing.Size(802, 25);
            this.toolStripActivity.TabIndex = 2;
            this.toolStripActivity.Text = "toolStrip1";
            // 
            // cardiologyTabPage
            // 
            this.cardiologyTabPage.Controls.Add(this.dgvCardiology);
            this.cardiologyTabPage.Controls.Add(this.toolStripCardiology);
            this.cardiologyTabPage.Location = new System.Drawing.Point(4, 22);
            this.cardiologyTabPage.Name = "cardiologyTabPage";
            this.cardiologyTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.cardiologyTabPage.Size = new System.Drawing.Size(808, 343);
            this.cardiologyTabPage.TabIndex = 1;
            this.cardiologyTabPage.Text = "Cardiology";
            this.cardiologyTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvCardiology
            // 
            this.dgvCardiology.AllowUserToAddRows = false;
            this.dgvCardiology.AllowUserToDeleteRows = false;
            this.dgvCardiology.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvCardiology.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCardiology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCardiology.Location = new System.Drawing.Point(3, 28);
            this.dgvCardiology.Name = "dgvCardiology";
            this.dgvCardiology.ReadOnly = true;
            this.dgvCardiology.RowHeadersVisible = false;
            this.dgvCardiology.Size = new System.Drawing.Size(802, 312);
            this.dgvCardiology.TabIndex = 0;
            // 
            // toolStripCardiology
            // 
            this.toolStripCardiology.BackgroundImage = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.toolStripCardiology.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripCardiology.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripCardiology.Location = new System.Drawing.Point(3, 3);
            this.toolStripCardiology.Name = "toolStripCardiology";
            this.toolStripCardiology.Size = new System.Drawing.Size(802, 25);
            this.toolStripCardiology.TabIndex = 1;
            this.toolStripCardiology.Text = "toolStrip1";
            // 
            // flowTabPage
            // 
            this.flowTabPage.Controls.Add(this.dgvFlow);
            this.flowTabPage.Controls.Add(this.toolStripFlow);
            this.flowTabPage.Location = new System.Drawing.Point(4, 22);
            this.flowTabPage.Name = "flowTabPage";
            this.flowTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.flowTabPage.Size = new System.Drawing.Size(808, 343);
            this.flowTabPage.TabIndex = 2;
            this.flowTabPage.Text = "Flow";
            this.flowTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvFlow
            // 
            this.dgvFlow.AllowUserToAddRows = false;
            this.dgvFlow.AllowUserToDeleteRows = false;
            this.dgvFlow.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFlow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFlow.Location = new System.Drawing.Point(3, 28);
            this.dgvFlow.Name = "dgvFlow";
            this.dgvFlow.ReadOnly = true;
            this.dgvFlow.RowHeadersVisible = false;
            this.dgvFlow.Size = new System.Drawing.Size(802, 312);
            this.dgvFlow.TabIndex = 4;
            // 
            // toolStripFlow
            // 
            this.toolStripFlow.BackgroundImage = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.toolStripFlow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripFlow.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFlow.Location = new System.Drawing.Point(3, 3);
            this.toolStripFlow.Name = "toolStripFlow";
            this.toolStripFlow.Size = new System.Drawing.Size(802, 25);
            this.toolStripFlow.TabIndex = 3;
            this.toolStripFlow.Text = "toolStrip1";
            // 
            // morphologyTabPage
            // 
            this.morphologyTabPage.Controls.Add(this.dgvMorphology);
            this.morphologyTabPage.Controls.Add(this.toolStripMorphology);
            this.morphologyTabPage.Location = new System.Drawing.Point(4, 22);
            this.morphologyTabPage.Name = "morphologyTabPage";
            this.morphologyTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.morphologyTabPage.Size = new System.Drawing.Size(808, 343);
            this.morphologyTabPage.TabIndex = 3;
            this.morphologyTabPage.Text = "Morphology";
            this.morphologyTabPage.UseVisualStyleBackColor = true;
            // 
            // dgvMorphology
            // 
            this.dgvMorphology.AllowUserToAddRows = false;
            this.dgvMorphology.AllowUserToDeleteRows = false;
            this.dgvMorphology.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMorphology.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMorphology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMorphology.Location = new System.Drawing.Point(3, 28);
            this.dgvMorphology.Name = "dgvMorphology";
            this.dgvMorphology.ReadOnly = true;
            this.dgvMorphology.RowHeadersVisible = false;
            this.dgvMorphology.Size = new System.Drawing.Size(802, 312);
            this.dgvMorphology.TabIndex = 4;
            // 
            // toolStripMorphology
            // 
            this.toolStripMorphology.BackgroundImage = global::Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.toolStripMorphology.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripMorphology.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMorphology.Location = new System.Drawing.Point(3, 3);
            this.toolStripMorphology.Name = "toolStripMorphology";
            this.toolStripMorphology.Size = new System.Drawing.Size(802, 25);
            this.toolStripMorphology.TabIndex = 3;
            this.toolStripMorphology.Text = "toolStrip1";
            // 
            // NZCAnaUIModuleVisualizations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NZCAnaUIModuleVisualizations";
            this.Size = new System.Drawing.Size(837, 432);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.visualizationsTabControl.ResumeLayout(false);
            this.activityTabPage.ResumeLayout(false);
            this.activityTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActivity)).EndInit();
            this.cardiologyTabPage.ResumeLayout(false);
            this.cardiologyTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCardiology)).EndInit();
            this.flowTabPage.ResumeLayout(false);
            this.flowTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFlow)).EndInit();
            this.morphologyTabPage.ResumeLayout(false);
            this.morphologyTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMorphology)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label moduleTitleLabel;
        private Nevron.UI.WinForm.Controls.NLineControl nLineControl1;
        private System.Windows.Forms.TabControl visualizationsTabControl;
        private System.Windows.Forms.TabPage activityTabPage;
        private System.Windows.Forms.TabPage cardiologyTabPage;
        private System.Windows.Forms.TabPage flowTabPage;
        private System.Windows.Forms.TabPage morphologyTabPage;
        private System.Windows.Forms.DataGridView dgvCardiology;
        private System.Windows.Forms.ToolStrip toolStripCardiology;
        private System.Windows.Forms.DataGridView dgvActivity;
        private System.Windows.Forms.ToolStrip toolStripActivity;
        private System.Windows.Forms.DataGridView dgvFlow;
        private System.Windows.Forms.ToolStrip toolStripFlow;
        private System.Windows.Forms.DataGridView dgvMorphology;
        private System.Windows.Forms.ToolStrip toolStripMorphology;
    }
}
