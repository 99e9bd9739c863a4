/*
 * Collects an export destination and format in a modal dialog. The constructor fills the controls
 * with the proposed values, the text boxes keep OK enabled only while both a file name and a
 * folder hold text, and OK's click handler builds FilePath and reads ExportFormat before the
 * button's DialogResult closes the form. The ".txt" extension is added whatever format is
 * selected. FilePath stays null unless OK was clicked, while ExportFormat keeps the proposed
 * format after Cancel.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Melbelor.ZAF.Export.Service;

namespace Melbelor.ZAF.Export.UI
{
    /// <summary>
    /// Asks where and how to export: a file name, a folder (typed or browsed for) and a format.
    /// After OK, FilePath is the folder and file name with the format's extension, and
    /// ExportFormat the chosen format.
    /// </summary>
    public class NZCEpoUIDlgExportSettings : Form
    {
        #region Constants

        /// <summary>
        /// The extension of a TXT export.
        /// </summary>
        private const string m_strTextFileExtension = ".txt";

        #endregion // Constants

        #region Data Members

        private string m_strFilePath;
        private ExportFormat m_eExportFormat;

        #endregion // Data Members

        #region Constructors

        /// <summary>
        /// Creates the dialog with the given title, proposing the file name, the format and the
        /// folder.
        /// </summary>
        public NZCEpoUIDlgExportSettings(string strTitle, string strDefaultFileName, ExportFormat eDefaultFormat, string strDefaultFolder)
        {
            // Must run first, because the lines below write into controls it creates.
            InitializeComponent();

            this.Text = strTitle;
            fileNameTextBox.Text = strDefaultFileName;
            folderTextBox.Text = strDefaultFolder;
            // One combo entry per ExportFormat value, so a value added to the enum shows up here
            // with no further change.
            foreach (ExportFormat eFormat in Enum.GetValues(typeof(ExportFormat)))
            {
                formatComboBox.Items.Add(eFormat);
            }
            formatComboBox.SelectedItem = eDefaultFormat;
            // Seeds the property so it holds the proposed format even when the dialog is
            // cancelled.
            m_eExportFormat = eDefaultFormat;
            // Called directly because assigning a text box the text it already holds, such as an
            // empty default, raises no TextChanged.
            UpdateOkButton();
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// The file to export to, set when the dialog is closed with OK: the folder and the file
        /// name, with ".txt" added unless the name already ends in it.
        /// </summary>
        public string FilePath
        {
            get { return m_strFilePath; }
        }

        /// <summary>
        /// The chosen format, set when the dialog is closed with OK.
        /// </summary>
        public ExportFormat ExportFormat
        {
            get { return m_eExportFormat; }
        }

        #endregion // Properties

        #region Private Methods

        /// <summary>
        /// OK needs a file name and a folder.
        /// </summary>
        private void UpdateOkButton()
        {
            // Whitespace-only input counts as empty, which matches the trimming done in
            // okButton_Click.
            okButton.Enabled = fileNameTextBox.Text.Trim().Length > 0 && folderTextBox.Text.Trim().Length > 0;
        }

        #endregion // Private Methods

        #region Event Handlers

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlgFolderBrowser = new FolderBrowserDialog())
            {
                // The browser opens on the typed folder only when that folder exists.
                if (Directory.Exists(folderTextBox.Text))
                {
                    dlgFolderBrowser.SelectedPath = folderTextBox.Text;
                }
                if (dlgFolderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting the text raises TextChanged, so the OK button state is refreshed. A
                    // cancelled browse leaves the typed folder as it was.
                    folderTextBox.Text = dlgFolderBrowser.SelectedPath;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string strFileName = fileNameTextBox.Text.Trim();
            // Example: "data" becomes "data.txt", while "Data.TXT" is kept as is because the
            // comparison ignores case.
            if (!strFileName.EndsWith(m_strTextFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                strFileName += m_strTextFileExtension;
            }
            // The folder is trimmed too, so stray spaces typed around either part do not end up in
            // the path.
            m_strFilePath = Path.Combine(folderTextBox.Text.Trim(), strFileName);
            // Null only if the proposed format was not among the listed values, in which case the
            // constructor's format is kept.
            if (formatComboBox.SelectedItem != null)
            {
                m_eExportFormat = (ExportFormat)formatComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Handles TextChanged for both the file name and the folder text boxes.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        #endregion // Event Handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Label fileNameLabel;
        private TextBox fileNameTextBox;
        private Label folderLabel;
        private TextBox folderTextBox;
        private Button browseButton;
        private Label formatLabel;
        private ComboBox formatComboBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.fileNameTextBox = new System.Windows.Forms.TextBox();
            this.folderLabel = new System.Windows.Forms.Label();
            this.folderTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.formatLabel = new System.Windows.Forms.Label();
            this.formatComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = true;
            this.fileNameLabel.Location = new System.Drawing.Point(12, 15);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new System.Drawing.Size(55, 13);
            this.fileNameLabel.TabIndex = 0;
            this.fileNameLabel.Text = "File name:";
            // 
            // fileNameTextBox
            // 
            this.fileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNameTextBox.Location = new System.Drawing.Point(80, 12);
            this.fileNameTextBox.Name = "fileNameTextBox";
            this.fileNameTextBox.Size = new System.Drawing.Size(352, 20);
            this.fileNameTextBox.TabIndex = 1;
            this.fileNameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // folderLabel
            // 
            this.folderLabel.AutoSize = true;
            this.folderLabel.Location = new System.Drawing.Point(12, 44);
            this.folderLabel.Name = "folderLabel";
            this.folderLabel.Size = new System.Drawing.Size(39, 13);
            this.folderLabel.TabIndex = 2;
            this.folderLabel.Text = "Folder:";
            // 
            // folderTextBox
            // 
            this.folderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderTextBox.Location = new System.Drawing.Point(80, 41);
            this.folderTextBox.Name = "folderTextBox";
            this.folderTextBox.Size = new System.Drawing.Size(271, 20);
            this.folderTextBox.TabIndex = 3;
            this.folderTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // browseButton
            // 
            this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseButton.Location = new System.Drawing.Point(357, 39);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 4;
            this.browseButton.Text = "Browse...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // formatLabel
            // 
            this.formatLabel.AutoSize = true;
            this.formatLabel.Location = new System.Drawing.Point(12, 73);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(42, 13);
            this.formatLabel.TabIndex = 5;
            this.formatLabel.Text = "Format:";
            // 
            // formatComboBox
            // 
            this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatComboBox.FormattingEnabled = true;
            this.formatComboBox.Location = new System.Drawing.Point(80, 70);
            this.formatComboBox.Name = "formatComboBox";
            this.formatComboBox.Size = new System.Drawing.Size(121, 21);
            this.formatComboBox.TabIndex = 6;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(276, 108);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(357, 108);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // NZCEpoUIDlgExportSettings
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(444, 143);
            this.Controls.Add(this.fileNameLabel);
            this.Controls.Add(this.fileNameTextBox);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.folderTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.formatLabel);
            this.Controls.Add(this.formatComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NZCEpoUIDlgExportSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Windows Form Designer generated code
    }
}
