using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Experiment.Service;

namespace Melbelor.ZAF.Base.UI
{
    /// <summary>
    /// Base of the controllers that fill a read-only grid. The constructor sets the grid up
    /// (SetupGrid), creates its columns (CreateColumns) and subscribes the controller to the event
    /// mediator; the derived constructors then call FillGrid themselves. Text columns use
    /// NZCBaseUISpannedDataGridViewTextBoxCell, so a cell can span several rows or columns, and
    /// AddSpannedHeaderRows puts header rows with spanned titles on top of the grid.
    /// </summary>
    public abstract class NZCBaseUIGridControllerBase
    {
        #region Data Members

        /// <summary>
        /// The format of the numbers that SetCellDoubleValue writes: three decimals.
        /// </summary>
        private const string m_strDoubleFormat = "F3";

        private readonly DataGridView m_dataGridView;
        private readonly NZIBaseUIMainInterface m_mainInterface;
        private readonly Color m_backgroundColor;

        /// <summary>
        /// The handler given to the event mediator, kept so that the same one is unsubscribed.
        /// </summary>
        private readonly ApplicationEventHandler m_applicationEventHandler;

        private bool m_bIsFillingGrid;

        #endregion // Data Members

        #region Constructors

        /// <summary>
        /// Takes control of the grid: sets it up, creates its columns and subscribes to the main
        /// interface's event mediator. SetupGrid and CreateColumns are called from here, before the
        /// derived constructor runs; the derived constructor calls FillGrid itself.
        /// </summary>
        protected NZCBaseUIGridControllerBase(DataGridView dataGridView, NZIBaseUIMainInterface mainInterface, Color backgroundColor)
        {
            m_dataGridView = dataGridView;
            m_mainInterface = mainInterface;
            m_backgroundColor = backgroundColor;

            SetupGrid();
            CreateColumns();
            m_dataGridView.CellValueChanged += Grid_CellValueChanged;

            m_applicationEventHandler = new ApplicationEventHandler(OnApplicationEvent);
            m_mainInterface.EventMediator.Subscribe(m_applicationEventHandler);
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// The grid this controller fills.
        /// </summary>
        protected DataGridView Grid
        {
            get { return m_dataGridView; }
        }

        /// <summary>
        /// The main window.
        /// </summary>
        protected NZIBaseUIMainInterface MainInterface
        {
            get { return m_mainInterface; }
        }

        /// <summary>
        /// The open experiment of the main window.
        /// </summary>
        protected NZCExpSExperiment Experiment
        {
            get { return MainInterface.Experiment; }
        }

        /// <summary>
        /// True while the controller writes the grid, so that handlers can tell a fill from a
        /// change made by the user.
        /// </summary>
        protected bool IsFillingGrid
        {
            get { return m_bIsFillingGrid; }
            set { m_bIsFillingGrid = value; }
        }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Stops listening to application events; called when the grid's module closes.
        /// </summary>
        public void UnsubscribeFromEventMediator()
        {
            m_mainInterface.EventMediator.Unsubscribe(m_applicationEventHandler);
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Gives the grid its plain read-only look: no rows added or deleted by the user, no row
        /// headers, the controller's background color. The column headers stay as the grid has
        /// them, with the header texts given to the columns.
        /// </summary>
        protected virtual void SetupGrid()
        {
            Grid.ReadOnly = true;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AllowUserToOrderColumns = false;
            Grid.AllowUserToResizeRows = false;
            Grid.RowHeadersVisible = false;
            Grid.BackgroundColor = m_backgroundColor;
        }

        /// <summary>
        /// Creates the grid's columns. Called once from the constructor, and again by controllers
        /// whose columns depend on the experiment's settings.
        /// </summary>
        protected abstract void CreateColumns();

        /// <summary>
        /// Fills the grid's rows from the experiment.
        /// </summary>
        protected abstract void FillGrid();

        /// <summary>
        /// Handles an application event sent through the event mediator. Does nothing here;
        /// controllers override it for the events they need.
        /// </summary>
        protected virtual void OnApplicationEvent(ApplicationEvent e, NZCBaseSEventHintBase hint)
        {
        }

        /// <summary>
        /// Adds a text column whose cells can span rows and columns
        /// (NZCBaseUISpannedDataGridViewTextBoxCell). The column can't be sorted, since sorting
        /// would move the header rows and break the spans.
        /// </summary>
        /// <param name="strHeaderText">Text of the column header.</param>
        /// <param name="strName">Name of the column, by which its cells are found.</param>
        /// <param name="bReadOnly">Whether the user can't edit the column's cells.</param>
        /// <param name="bVisible">Whether the column is shown.</param>
        /// <param name="eAutoSizeMode">How the column's width follows its content.</param>
        protected DataGridViewTextBoxColumn AddTextBoxColumn(string strHeaderText, string strName, bool bReadOnly, bool bVisible,
            DataGridViewAutoSizeColumnMode eAutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.CellTemplate = new NZCBaseUISpannedDataGridViewTextBoxCell();
            column.HeaderText = strHeaderText;
            column.Name = strName;
            column.ReadOnly = bReadOnly;
            column.Visible = bVisible;
            column.AutoSizeMode = eAutoSizeMode;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            Grid.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Adds a read-only column of images; each image is shown whole, scaled down to its cell
        /// when the cell is smaller, and the column is as wide as its widest image.
        /// </summary>
        protected DataGridViewImageColumn AddImageColumn(string strHeaderText, string strName)
        {
            DataGridViewImageColumn column = new DataGridViewImageColumn();
            column.HeaderText = strHeaderText;
            column.Name = strName;
            column.ReadOnly = true;
            column.ImageLayout = DataGridViewImageCellLayout.Zoom;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            // A row without an image shows an empty cell rather than the "missing image" icon.
            column.DefaultCellStyle.NullValue = null;
            Grid.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Adds header rows at the top of the grid, in place of the column headers, which are
        /// hidden. Each tuple is (header row, column index, row span, column span, text): the cell
        /// at that header row and column gets the text and spans the given rows and columns.
        /// Header rows are bold, grey, centred and frozen, so they stay in view when the grid
        /// scrolls.
        /// </summary>
        protected void AddSpannedHeaderRows(int iNumberOfHeaderRows, List<Tuple<int, int, int, int, string>> headers)
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.ForeColor = SystemColors.ControlText;
            headerStyle.SelectionBackColor = SystemColors.Control;
            headerStyle.SelectionForeColor = SystemColors.ControlText;
            headerStyle.Font = new Font(Grid.Font, FontStyle.Bold);
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.WrapMode = DataGridViewTriState.True;

            for (int iRowIndex = 0; iRowIndex < iNumberOfHeaderRows; iRowIndex++)
            {
                Grid.Rows.Insert(iRowIndex, 1);
                Grid.Rows[iRowIndex].DefaultCellStyle = headerStyle;
                Grid.Rows[iRowIndex].Frozen = true;
            }

            foreach (Tuple<int, int, int, int, string> header in headers)
            {
                NZCBaseUISpannedDataGridViewTextBoxCell cell = Grid.Rows[header.Item1].Cells[header.Item2] as NZCBaseUISpannedDataGridViewTextBoxCell;
                Grid.Rows[header.Item1].Cells[header.Item2].Value = header.Item5;
                if (cell != null)
                {
                    cell.RowSpan = header.Item3;
                    cell.ColumnSpan = header.Item4;
                }
            }

            // The header rows carry the titles.
            Grid.ColumnHeadersVisible = false;
        }

        /// <summary>
        /// Writes a number to a cell, shown with three decimals; NaN or infinity (a statistic
        /// without values) leaves the cell empty.
        /// </summary>
        protected void SetCellDoubleValue(DataGridViewCell cell, double dValue)
        {
            if (double.IsNaN(dValue) || double.IsInfinity(dValue))
            {
                cell.Value = null;
            }
            else
            {
                cell.Style.Format = m_strDoubleFormat;
                cell.Value = dValue;
            }
        }

        #endregion // Protected Methods

        #region Event Handlers

        /// <summary>
        /// Sizes a row to its content again when one of its cells gets a value, if the grid sizes
        /// its rows to their content: Mono's grid does not do it by itself, so rows of images
        /// would keep the default height.
        /// </summary>
        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && Grid.AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None)
            {
                Grid.AutoResizeRow(e.RowIndex);
            }
        }

        #endregion // Event Handlers
    }
}
