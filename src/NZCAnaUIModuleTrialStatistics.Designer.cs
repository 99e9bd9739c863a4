namespace Melbelor.ZAF.Analysis.UI
{
    partial class NZCAnaUIModuleTrialStatistics
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnExportStatistics = new System.Windows.Forms.ToolStripButton();
            this.trialStatisticsTabControl = new System.Windows.Forms.TabControl();
            this.cardiologyTabPage = new System.Windows.Forms.TabPage();
            this.cardiologyDataGridView = new System.Windows.Forms.DataGridView();
            this.activityTabPage = new System.Windows.Forms.TabPage();
            this.activityDataGridView = new System.Windows.Forms.DataGridView();
            this.flowTabPage = new System.Windows.Forms.TabPage();
            this.flowDataGridView = new System.Windows.Forms.DataGridView();
            this.morphologyTabPage = new System.Windows.Forms.TabPage();
            this.morphologyDataGridView = new System.Windows.Forms.DataGridView();
            this.btnExportRawData = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.trialStatisticsTabControl.SuspendLayout();
            this.cardiologyTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cardiologyDataGridView)).BeginInit();
            this.activityTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityDataGridView)).BeginInit();
            this.flowTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowDataGridView)).BeginInit();
            this.morphologyTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.morphologyDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.moduleTitleLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nLineControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(683, 365);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // moduleTitleLabel
            // 
            this.moduleTitleLabel.AutoSize = true;
            this.moduleTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moduleTitleLabel.Location = new System.Drawing.Point(3, 0);
            this.moduleTitleLabel.Name = "moduleTitleLabel";
            this.moduleTitleLabel.Size = new System.Drawing.Size(122, 24);
            this.moduleTitleLabel.TabIndex = 0;
            this.moduleTitleLabel.Text = "-trial statistics-";
            // 
            // nLineControl1
            // 
            this.nLineControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nLineControl1.Location = new System.Drawing.Point(3, 27);
            this.nLineControl1.Name = "nLineControl1";
            this.nLineControl1.Size = new System.Drawing.Size(677, 2);
            this.nLineControl1.Text = "nLineControl1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.trialStatisticsTabControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(677, 317);
            this.panel1.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackgroundImage = Melbelor.ZAF.Analysis.UI.Properties.Resources.ToolstripBackgroundImage;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExportStatistics,
            this.btnExportRawData});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(675, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnExportStatistics
            // 
            this.btnExportStatistics.Image = Melbelor.ZAF.Analysis.UI.Properties.Resources.StatisticsExport;
            this.btnExportStatistics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportStatistics.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.btnExportStatistics.Name = "btnExportStatistics";
            this.btnExportStatistics.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnExportStatistics.Size = new System.Drawing.Size(124, 22);
            this.btnExportStatistics.Text = "Export Statistics...";
            this.btnExportStatistics.Click += new System.EventHandler(this.btnExportStatistics_Click);
            // 
            // trialStatisticsTabControl
            // 
            this.trialStatisticsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trialStatisticsTabControl.Controls.Add(this.activityTabPage);
            this.trialStatisticsTabControl.Controls.Add(this.cardiologyTabPage);
            this.trialStatisticsTabControl.Controls.Add(this.flowTabPage);
            this.trialStatisticsTabControl.Controls.Add(this.morphologyTabPage);
            this.trialStatisticsTabControl.Location = new System.Drawing.Point(3, 28);
            this.trialStatisticsTabControl.Name = "trialStatisticsTabControl";
            this.trialStatisticsTabControl.SelectedIndex = 0;
            this.trialStatisticsTabControl.Size = new System.Drawing.Size(669, 284);
            this.trialStatisticsTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.trialStatisticsTabControl.TabIndex = 2;
            this.trialStatisticsTabControl.SelectedIndexChanged += new System.EventHandler(this.trialStatisticsTabControl_SelectedIndexChanged);
            // 
            // cardiologyTabPage
            // 
            this.cardiologyTabPage.Controls.Add(this.cardiologyDataGridView);
            this.cardiologyTabPage.Location = new System.Drawing.Point(4, 22);
            this.cardiologyTabPage.Name = "cardiologyTabPage";
            this.cardiologyTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.cardiologyTabPage.Size = new System.Drawing.Size(661, 258);
            this.cardiologyTabPage.TabIndex = 0;
            this.cardiologyTabPage.Text = "Cardiology";
            this.cardiologyTabPage.UseVisualStyleBackColor = true;
            // 
            // cardiologyDataGridView
            // 
            this.cardiologyDataGridView.AllowUserToAddRows = false;
            this.cardiologyDataGridView.AllowUserToDeleteRows = false;
            this.cardiologyDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cardiologyDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardiologyDataGridView.Location = new System.Drawing.Point(3, 3);
            this.cardiologyDataGridView.Name = "cardiologyDataGridView";
            this.cardiologyDataGridView.ReadOnly = true;
            this.cardiologyDataGridView.Size = new System.Drawing.Size(655, 252);
            this.cardiologyDataGridView.TabIndex = 0;
            // 
            // activityTabPage
            // 
            this.activityTabPage.Controls.Add(this.activityDataGridView);
            this.activityTabPage.Location = new System.Drawing.Point(4, 22);
            this.activityTabPage.Name = "activityTabPage";
            this.activityTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.activityTabPage.Size = new System.Drawing.Size(661, 258);
            this.activityTabPage.TabIndex = 1;
            this.activityTabPage.Text = "Activity";
            this.activityTabPage.UseVisualStyleBackColor = true;
            // 
            // activityDataGridView
            // 
            this.activityDataGridView.AllowUserToAddRows = false;
            this.activityDataGridView.AllowUserToDeleteRows = false;
            this.activityDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.activityDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityDataGridView.Location = new System.Drawing.Point(3, 3);
            this.activityDataGridView.Name = "activityDataGridView";
            this.activityDataGridView.ReadOnly = true;
            this.activityDataGridView.Size = new System.Drawing.Size(655, 252);
            this.activityDataGridView.TabIndex = 0;
            // 
            // flowTabPage
            // 
            this.flowTabPage.Controls.Add(this.flowDataGridView);
            this.flowTabPage.Location = new System.Drawing.Point(4, 22);
            this.flowTabPage.Name = "flowTabPage";
            this.flowTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.flowTabPage.Size = new System.Drawing.Size(661, 258);
            this.flowTabPage.TabIndex = 2;
            this.flowTabPage.Text = "Flow";
            this.flowTabPage.UseVisualStyleBackColor = true;
            // 
            // flowDataGridView
            // 
            this.flowDataGridView.AllowUserToAddRows = false;
            this.flowDataGridView.AllowUserToDeleteRows = false;
            this.flowDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.flowDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowDataGridView.Location = new System.Drawing.Point(3, 3);
            this.flowDataGridView.Name = "flowDataGridView";
            this.flowDataGridView.ReadOnly = true;
            this.flowDataGridView.Size = new System.Drawing.Size(655, 252);
            this.flowDataGridView.TabIndex = 0;
            // 
            // morphologyTabPage
            // 
            this.morphologyTabPage.Controls.Add(this.morphologyDataGridView);
            this.morphologyTabPage.Location = new System.Drawing.Point(4, 22);
            this.morphologyTabPage.Name = "morphologyTabPage";
            this.morphologyTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.morphologyTabPage.Size = new System.Drawing.Size(661, 258);
            this.morphologyTabPage.TabIndex = 3;
            this.morphologyTabPage.Text = "Morphology";
            this.morphologyTabPage.UseVisualStyleBackColor = true;
            // 
            // morphologyDataGridView
            // 
            this.morphologyDataGridView.AllowUserToAddRows = false;
            this.morphologyDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.morphologyDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.morphologyDataGridView.Location = new System.Drawing.Point(3, 3);
            this.morphologyDataGridView.Name = "morphologyDataGridView";
            this.morphologyDataGridView.ReadOnly = true;
            this.morphologyDataGridView.Size = new System.Drawing.Size(655, 252);
            this.morphologyDataGridView.TabIndex = 0;
            // 
            // btnExportRawData
            // 
            this.btnExportRawData.Image = Melbelor.ZAF.Analysis.UI.Properties.Resources.StatisticsExport;
            this.btnExportRawData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportRawData.Name = "btnExportRawData";
            this.btnExportRawData.Size = new System.Drawing.Size(121, 22);
            this.btnExportRawData.Text = "Export Raw Data...";
            this.btnExportRawData.Click += new System.EventHandler(this.btnExportRawData_Click);
            // 
            // NZCAnaUIModuleTrialStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NZCAnaUIModuleTrialStatistics";
            this.Size = new System.Drawing.Size(698, 380);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.trialStatisticsTabControl.ResumeLayout(false);
            this.cardiologyTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cardiologyDataGridView)).EndInit();
            this.activityTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityDataGridView)).EndInit();
            this.flowTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowDataGridView)).EndInit();
            this.morphologyTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.morphologyDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private NZCAnaUIGridControllerTrialStatisticsActivity m_gridControllerActivity;
        private NZCAnaUIGridControllerTrialStatisticsCardiology m_gridControllerCardiology;
        private NZCAnaUIGridControllerTrialStatisticsFlow m_gridControllerFlow;
        private NZCAnaUIGridControllerTrialStatisticsMorphology m_gridControllerMorphology;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label moduleTitleLabel;
        private Nevron.UI.WinForm.Controls.NLineControl nLineControl1;
        private System.Windows.Forms.TabControl trialStatisticsTabControl;
        private System.Windows.Forms.TabPage cardiologyTabPage;
        private System.Windows.Forms.DataGridView cardiologyDataGridView;
        private System.Windows.Forms.TabPage activityTabPage;
        private System.Windows.Forms.DataGridView activityDataGridView;
        private System.Windows.Forms.TabPage flowTabPage;
        private System.Windows.Forms.DataGridView flowDataGridView;
        private System.Windows.Forms.TabPage morphologyTabPage;
        private System.Windows.Forms.DataGridView morphologyDataGridView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnExportStatistics;
        private System.Windows.Forms.ToolStripButton btnExportRawData;
    }
}
