/*
 * Lets the user pick up to two independent variables to group by, one for the chart X axis and one
 * for the chart series, from the given variables plus an added none entry. Each combo box is bound
 * through its own binding source to its own list, and a variable picked in one box is left out of
 * the other box's list. A selection change reads both boxes into the two ID fields, rebuilds both
 * lists, rebinds, restores the selections and updates the swap button. A flag keeps that rebinding
 * from re-entering the handler, and callers read the chosen IDs from the two properties once the
 * dialog closes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Melbelor.ZAF.VariableList.Service.DataClasses;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Analysis.UI {
    /// <summary>
    /// Class containing the dialog for setting up the grouping.
    /// </summary>
    public class NZCAnaUIDlgGroupSettings : Form {
        #region constructors

        /// <summary>
        /// Either given ID may be the none ID. The lists are filled before they are handed to the
        /// binding sources, and the handler is attached last, so the constructor's own
        /// SelectedValue assignments do not run the rebuild logic.
        /// </summary>
        public NZCAnaUIDlgGroupSettings(long lID1, long lID2, ReadOnlyCollection<NZCVlstSVariable> rocIndependentVariables) {
            InitializeComponent();
            m_lstAllIndependentVariables = new List<NZCVlstSVariable>();
            // The variables go into a list the dialog owns, so the none entry is added here and
            // not to the caller's read-only collection.
            m_lstAllIndependentVariables.AddRange(rocIndependentVariables);
            // Add none option.
            m_lstAllIndependentVariables.Add(new NZCVlstSVariable(NZCVlstSVariable.IDNone,
                NZCTxtStrings.ValueNone, VariableList.Service.VariableType.Independent, VariableList.Service.VariableValueType.Value,
                VariableList.Service.VariableScope.TrackVariable));
            m_lGroupIndependentVariableID1 = lID1;
            m_lGroupIndependentVariableID2 = lID2;
            m_lstAvailableIndependentVariables1 = new List<NZCVlstSVariable>();
            m_lstAvailableIndependentVariables2 = new List<NZCVlstSVariable>();
            // Example: with variables A (1), B (2) and none, lID1 = 1 and lID2 = none, list 1
            // holds A, B and none while list 2 holds B and none.
            UpdateAvailableValues();
            UpdateSwapButtonState();
            bindingSource1.DataSource = m_lstAvailableIndependentVariables1;
            bindingSource2.DataSource = m_lstAvailableIndependentVariables2;
            comboBox1.DataSource = bindingSource1;
            // SelectedValue therefore reads and writes variable IDs, which the handler casts back
            // to long.
            comboBox1.DisplayMember = "Name";
            comboBox1.ValueMember = "ID";
            comboBox2.DataSource = bindingSource2;
            comboBox2.DisplayMember = "Name";
            comboBox2.ValueMember = "ID";
            // Then set the value, takes precedence over validation.
            comboBox1.SelectedValue = m_lGroupIndependentVariableID1;
            comboBox2.SelectedValue = m_lGroupIndependentVariableID2;
            comboBox1.SelectedValueChanged += comboBox_SelectedValueChanged;
            comboBox2.SelectedValueChanged += comboBox_SelectedValueChanged;
        }
        #endregion constructors

        #region public methods

        #endregion public methods

        #region public properties and events

        /// <summary>
        /// Gets the ID of the independent variable that will be displayed on the horizontal axis.
        /// </summary>
        public long GroupIndependentVariableID1 {
            get { return (m_lGroupIndependentVariableID1); }
        }
        /// <summary>
        /// Gets the ID of the independent variable that will be used to group the results in series.
        /// </summary>
        public long GroupIndependentVariableID2 {
            get { return (m_lGroupIndependentVariableID2); }
        }
        #endregion public properties and events

        #region private and protected methods
        /// <summary>
        /// Both lists are rebuilt from the full list each time, so a variable released in one box
        /// reappears in the other. The none ID is never removed, which keeps none selectable in
        /// both boxes.
        /// </summary>
        private void UpdateAvailableValues() {
            // First reset both available values.
            m_lstAvailableIndependentVariables1.Clear();
            m_lstAvailableIndependentVariables1.AddRange(m_lstAllIndependentVariables);
            m_lstAvailableIndependentVariables2.Clear();
            m_lstAvailableIndependentVariables2.AddRange(m_lstAllIndependentVariables);
            // Remove if already in use.
            if (m_lGroupIndependentVariableID1 != NZCVlstSVariable.IDNone) {
                m_lstAvailableIndependentVariables2.RemoveAll((iv) => (iv.ID == m_lGroupIndependentVariableID1));
            }
            if (m_lGroupIndependentVariableID2 != NZCVlstSVariable.IDNone) {
                m_lstAvailableIndependentVariables1.RemoveAll((iv) => (iv.ID == m_lGroupIndependentVariableID2));
            }
        }
        private void UpdateBindingsAndSelectedValues() {
            // Plain List objects raise no change notices, so the binding sources are told to
            // reread them; false means the item shape is unchanged.
            bindingSource1.ResetBindings(false);
            bindingSource2.ResetBindings(false);
            // Resetting can move a box to another item, so the stored IDs are written back. These
            // assignments raise SelectedValueChanged again, which the handler's flag absorbs.
            comboBox1.SelectedValue = m_lGroupIndependentVariableID1;
            comboBox2.SelectedValue = m_lGroupIndependentVariableID2;
        }

        private void UpdateSwapButtonState() {
            // Swapping needs a real variable in both boxes; with none in either box the button is
            // disabled.
            btnSwapIVs.Enabled = (m_lGroupIndependentVariableID1 != NZCVlstSVariable.IDNone &&
                m_lGroupIndependentVariableID2 != NZCVlstSVariable.IDNone);
        }

        private void comboBox_SelectedValueChanged(object sender, EventArgs e) {
            // Skips events raised while it is already running, since the rebinding below changes
            // the selections and would otherwise recurse. Both boxes are read whichever one raised
            // the event, so one handler serves both.
            if (!m_bHandlingSelectedValueChanged) {
                m_bHandlingSelectedValueChanged = true;
                // Update other variables.
                if (comboBox1.SelectedValue != null) {
                    // Can be null in the designer.
                    m_lGroupIndependentVariableID1 = (long)comboBox1.SelectedValue;
                }
                else {
                    m_lGroupIndependentVariableID1 = NZCVlstSVariable.IDNone;
                }
                if (comboBox2.SelectedValue != null) {
                    // Can be null in the designer.
                    m_lGroupIndependentVariableID2 = (long)comboBox2.SelectedValue;
                }
                else {
                    m_lGroupIndependentVariableID2 = NZCVlstSVariable.IDNone;
                }
                // The order matters: the lists must be rebuilt before rebinding, and rebinding
                // must happen before the IDs are reselected.
                UpdateAvailableValues();
                UpdateBindingsAndSelectedValues();
                UpdateSwapButtonState();
                m_bHandlingSelectedValueChanged = false;
            }
        }

        private void btnSwapIVs_Click(object sender, EventArgs e) {
            // The flag is set here so the events raised while rebinding cannot overwrite the
            // swapped IDs halfway through.
            m_bHandlingSelectedValueChanged = true;
            // Example: with 1 on the X axis and 2 for the series, ID1 becomes 2 and ID2 becomes 1.
            m_lGroupIndependentVariableID1 = (long)comboBox2.SelectedValue;
            m_lGroupIndependentVariableID2 = (long)comboBox1.SelectedValue;
            UpdateAvailableValues();
            UpdateBindingsAndSelectedValues();
            UpdateSwapButtonState();
            m_bHandlingSelectedValueChanged = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The binding sources were created with this container, so disposing it also disposes
            // them.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK and Cancel buttons carry DialogResult values, so clicking either closes the
        /// modally shown dialog with that result. Cancel is also the form's CancelButton, so it
        /// answers the Escape key.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.bindingSource1 = new BindingSource(this.components);
            this.bindingSource2 = new BindingSource(this.components);
            this.btnSwapIVs = new Button();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.bindingSource2)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(176, 109);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(257, 109);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(154, 46);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(178, 21);
            this.comboBox1.TabIndex = 4;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new Point(154, 73);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(178, 21);
            this.comboBox2.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(316, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select the Independent Variable(s) over which you want to group:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(28, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(95, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "IV 1 (Chart X-Axis):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(28, 76);
            this.label3.Name = "label3";
            this.label3.Size = new Size(95, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "IV 2 (Chart Series):";
            // 
            // btnSwapIVs
            // 
            this.btnSwapIVs.Location = new Point(31, 109);
            this.btnSwapIVs.Name = "btnSwapIVs";
            this.btnSwapIVs.Size = new Size(75, 23);
            this.btnSwapIVs.TabIndex = 10;
            this.btnSwapIVs.Text = "Swap IVs";
            this.btnSwapIVs.UseVisualStyleBackColor = true;
            this.btnSwapIVs.Click += this.btnSwapIVs_Click;
            // 
            // NZCAnaUIDlgGroupSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(344, 144);
            this.Controls.Add(this.btnSwapIVs);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NZCAnaUIDlgGroupSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Group Settings";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.bindingSource2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion private and protected methods

        #region fields
        /// <summary>
        /// List of independent variables that can be used to group the results.
        /// </summary>
        private List<NZCVlstSVariable> m_lstAllIndependentVariables;
        /// <summary>
        /// The ID of the independent variable that will be displayed on the horizontal axis.
        /// </summary>
        private long m_lGroupIndependentVariableID1;
        /// <summary>
        /// Then ID of the independent variable that will be used to group the results in series.
        /// </summary>
        private long m_lGroupIndependentVariableID2;

        /// <summary>
        /// The IVs available for selection in the first combobox.
        /// </summary>
        private List<NZCVlstSVariable> m_lstAvailableIndependentVariables1;
        /// <summary>
        /// The IVs available for selection in the second combobox.
        /// </summary>
        private List<NZCVlstSVariable> m_lstAvailableIndependentVariables2;
        /// <summary>
        /// Flag used to check if the selected value changed event handler is handling an event.
        /// </summary>
        private bool m_bHandlingSelectedValueChanged;

        private IContainer components;
        private Button okButton;
        private Button cancelButton;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Label label1;
        private Label label2;
        private Label label3;
        private BindingSource bindingSource1;
        private BindingSource bindingSource2;
        private Button btnSwapIVs;
        #endregion fields
    }
}
