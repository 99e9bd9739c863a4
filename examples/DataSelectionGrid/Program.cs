/*
 * Opens the experiment named by the only command-line argument and fills the grid control's view
 * with a row per data-selected subject, for every measurement type in turn. A wrong argument count
 * or a failed open shows a message and returns 1 without any window. The footer shows the sum of
 * the counts reported per type, and the form runs until closed, then 0 is returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melbelor.ZAF.Analysis.UI;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Experiment.Service;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Examples.DataSelectionGrid
{
    /// <summary>
    /// An example that hosts the data selection grid control: it opens the experiment file given
    /// on the command line and lists its data-selected subjects, with their count in the footer.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length != 1)
            {
                MessageBox.Show(NZCTxtMessages.UsageOpenExperiment, NZCTxtStrings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 1;
            }
            NZCExpSExperiment experiment;
            try
            {
                // The mediator is only needed by Open; nothing subscribes to it here.
                experiment = NZCExpSExperiment.Open(args[0], new NZCBaseSEventMediator());
            }
            catch (Exception ex)
            {
                MessageBox.Show(NZCTxtMessages.ErrorOpeningExperiment + Environment.NewLine + ex.Message, NZCTxtStrings.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            NZCAnaUICtrlDataSelectionGrid grid = new NZCAnaUICtrlDataSelectionGrid();
            grid.Dock = DockStyle.Fill;
            DataGridView dataGridView = grid.DataGridView;
            // Without the empty new-row line, the rows hold subjects only.
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView.Columns.Add("MeasurementType", NZCTxtStrings.MeasurementType);
            dataGridView.Columns.Add("Trial", NZCTxtStrings.Trial);
            dataGridView.Columns.Add("Subject", NZCTxtStrings.Subject);
            int iTotalNumberOfSubjects = 0;
            // A type with no data-selected subjects adds no rows and adds its reported count to
            // the total.
            foreach (MeasurementType eMeasurementType in Enum.GetValues(typeof(MeasurementType)))
            {
                int iNumberOfSubjects;
                List<NZCBaseSSubjectBase> lstSubjects = experiment.GetDataSelectedSubjects(eMeasurementType, out iNumberOfSubjects);
                foreach (NZCBaseSSubjectBase subject in lstSubjects)
                {
                    dataGridView.Rows.Add(eMeasurementType.ToString(), subject.Trial.Name, subject.Name);
                }
                // The total adds the out count, not lstSubjects.Count.
                iTotalNumberOfSubjects += iNumberOfSubjects;
            }
            grid.SetFooterText(NZCTxtStrings.NumberOfSubjects + NZCTxtStrings.Space + iTotalNumberOfSubjects);
            // Disposing the form after Run returns also disposes the grid it holds.
            using (Form form = new Form())
            {
                form.Text = experiment.Name;
                form.ClientSize = new Size(600, 400);
                form.Controls.Add(grid);
                Application.Run(form);
            }
            return 0;
        }
    }
}
