/*
 * Builds a checked list whose items line up by index with m_lstParameterIDs. The constructor adds
 * the fixed IDs 0 to 9 for whichever of activity, cardiology and flow are selected, then the IDs
 * of the selected morphology dependent variables, each checked as the experiment reports. On OK
 * the click handler compares each check with the experiment and writes back only those that
 * differ; Cancel writes nothing. Every read goes through the main interface's Experiment, so an
 * experiment must be open when the dialog is made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.UI;
using Melbelor.ZAF.Experiment.Service;
using Melbelor.ZAF.Text;
using Melbelor.ZAF.VariableList.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;

namespace Melbelor.ZAF.Analysis.UI
{
    /// <summary>
    /// Dialog for choosing the parameters shown in the comparison: the parameters of the
    /// experiment's measurement types and its morphology variables, each checked as it is shown
    /// now. OK applies the changes through the experiment.
    /// </summary>
    public class NZCAnaUIDlgComparisonSettings : Form
    {
        #region constructors

        public NZCAnaUIDlgComparisonSettings(NZIBaseUIMainInterface mainInterface)
        {
            InitializeComponent();
            m_mainInterface = mainInterface;
            // IDs 0 to 9 are fixed per parameter; the cardiology group statistics grid reads 7 and
            // 8 as BPS and BPM. The list shows parameters in the order they are added here.
            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Activity))
            {
                AddParameter(0, NZCTxtStrings.BurstActivityPercentage);
                AddParameter(1, NZCTxtStrings.InactivityPercentage);
                AddParameter(2, NZCTxtStrings.TotalBurstDurationInSeconds);
                AddParameter(3, NZCTxtStrings.MeanBurstDurationInSeconds);
                AddParameter(4, NZCTxtStrings.InactivityDurationInSeconds);
                AddParameter(5, NZCTxtStrings.BurstCount);
                AddParameter(6, NZCTxtStrings.BurstCountPerMinute);
            }
            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Cardiology))
            {
                AddParameter(7, NZCTxtStrings.BPS);
                AddParameter(8, NZCTxtStrings.BPM);
            }
            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Flow))
            {
                AddParameter(9, NZCTxtStrings.FlowActivityPercentage);
            }
            if (Experiment.IsMeasurementTypeSelected(MeasurementType.Morphology))
            {
                // Morphology variables use their own ID as parameter ID, in the same ID space as
                // the fixed ones above.
                foreach (NZCVlstSVariable variable in Experiment.GetVariablesSelectedForMeasurementType(VariableType.DepVariable, MeasurementType.Morphology))
                {
                    AddParameter(variable.ID, variable.Name);
                }
            }
            // Hooked up once the list is filled; the button's DialogResult of OK closes the dialog
            // after the click is handled.
            okButton.Click += okButton_Click;
        }
        #endregion constructors

        #region private and protected methods

        private NZCExpSExperiment Experiment
        {
            get { return m_mainInterface.Experiment; }
        }

        /// <summary>
        /// Adds a parameter to the list, checked when it is shown in the comparison now.
        /// </summary>
        private void AddParameter(long lParameterID, string strName)
        {
            // The ID is added before the item, so index i of the list box and index i of
            // m_lstParameterIDs name the same parameter.
            m_lstParameterIDs.Add(lParameterID);
            parametersCheckedListBox.Items.Add(strName, Experiment.GetShowParameterInComparison(lParameterID));
        }

        /// <summary>
        /// Applies every check that differs from what the experiment shows.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Relies on the list box keeping insertion order; sorting it would pair checks with
            // the wrong IDs.
            for (int i = 0; i < m_lstParameterIDs.Count; i++)
            {
                bool bChecked = parametersCheckedListBox.GetItemChecked(i);
                // Unchanged parameters are skipped, so SetShowParameterInComparison is only called
                // for real changes.
                if (bChecked != Experiment.GetShowParameterInComparison(m_lstParameterIDs[i]))
                {
                    Experiment.SetShowParameterInComparison(m_lstParameterIDs[i], bChecked);
                }
            }
        }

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

        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.label1 = new Label();
            this.parametersCheckedListBox = new CheckedListBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(176, 289);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(257, 289);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(260, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the parameters to show in the comparison:";
            // 
            // parametersCheckedListBox
            // 
            this.parametersCheckedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.parametersCheckedListBox.CheckOnClick = true;
            this.parametersCheckedListBox.FormattingEnabled = true;
            this.parametersCheckedListBox.Location = new Point(15, 36);
            this.parametersCheckedListBox.Name = "parametersCheckedListBox";
            this.parametersCheckedListBox.Size = new Size(317, 244);
            this.parametersCheckedListBox.TabIndex = 1;
            // 
            // NZCAnaUIDlgComparisonSettings
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(344, 324);
            this.Controls.Add(this.parametersCheckedListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NZCAnaUIDlgComparisonSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Comparison Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion private and protected methods

        #region fields
        /// <summary>
        /// The main interface whose experiment the settings are read from and applied to.
        /// </summary>
        private NZIBaseUIMainInterface m_mainInterface;
        /// <summary>
        /// The parameter ID of each item of the list, in the same order.
        /// </summary>
        private List<long> m_lstParameterIDs = new List<long>();

        private System.ComponentModel.IContainer components = null;
        private Button okButton;
        private Button cancelButton;
        private Label label1;
        private CheckedListBox parametersCheckedListBox;
        #endregion fields
    }
}
