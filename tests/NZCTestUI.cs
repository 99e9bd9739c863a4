using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melbelor.ZAF.App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melbelor.ZAF.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: opens the main window on an experiment,
    /// chooses modules, clicks buttons and cells, and handles the modal dialogs they open.
    /// </summary>
    internal static class NZCTestUI
    {
        public static NZCAppUIMainWindow OpenMainWindow()
        {
            NZCAppUIMainWindow window = new NZCAppUIMainWindow();
            window.OpenExperiment(NZCTestExperiment.Write());
            window.Show();
            Application.DoEvents();
            return window;
        }

        public static void ShowModule(NZCAppUIMainWindow window, string strButtonName)
        {
            Click(window, "moduleToolStrip", strButtonName);
        }

        public static T Find<T>(Control root, string strName) where T : Control
        {
            return (T)root.Controls.Find(strName, true).Single();
        }

        /// <summary>
        /// Clicks a button of a tool strip.
        /// </summary>
        public static void Click(Control root, string strToolStripName, string strButtonName)
        {
            Find<ToolStrip>(root, strToolStripName).Items[strButtonName].PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks a grid cell, as the mouse does.
        /// </summary>
        public static void ClickCell(DataGridView grid, string strColumnName, int iRowIndex)
        {
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[strColumnName].Index, iRowIndex) });
        }

        /// <summary>
        /// Opens a cell's context menu with the cursor over the cell, as a right click does, then
        /// clicks one of its items with the cursor away from the cell, as it is over the menu.
        /// </summary>
        public static void ClickCellMenuItem(DataGridView grid, string strColumnName, int iRowIndex, int iItemIndex)
        {
            DataGridViewCell cell = grid.Rows[iRowIndex].Cells[strColumnName];
            Rectangle cellBounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, iRowIndex, false);
            Point ptCell = new Point(cellBounds.X + cellBounds.Width / 2, cellBounds.Y + cellBounds.Height / 2);
            Cursor.Position = grid.PointToScreen(ptCell);
            cell.ContextMenuStrip.Show(grid, ptCell);
            Cursor.Position = grid.PointToScreen(new Point(-5, -5));
            cell.ContextMenuStrip.Items[iItemIndex].PerformClick();
            cell.ContextMenuStrip.Close();
        }

        /// <summary>
        /// Runs the action that opens a modal dialog; once a form of type T is shown, handles it
        /// and closes it if it is still open. Gives the dialog.
        /// </summary>
        public static T WithDialog<T>(Action open, Action<T> handle) where T : Form
        {
            return (T)WithDialog(open, f => f is T, f => handle((T)f));
        }

        public static Form WithDialog(Action open, Func<Form, bool> isDialog, Action<Form> handle)
        {
            Form dialog = null;
            Exception error = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && isDialog(f));
                if (form == null)
                {
                    return;
                }
                timer.Stop();
                dialog = form;
                try
                {
                    handle(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (form.Visible)
                {
                    form.Close();
                }
            };
            timer.Start();
            open();
            timer.Stop();
            timer.Dispose();
            if (error != null)
            {
                throw new InvalidOperationException("Handling the dialog failed.", error);
            }
            Assert.NotNull(dialog);
            return dialog;
        }
    }
}
