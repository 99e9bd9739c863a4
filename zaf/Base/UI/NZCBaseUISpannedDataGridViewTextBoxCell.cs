using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melbelor.ZAF.Base.UI
{
    /// <summary>
    /// A text cell that can span several rows (RowSpan, downwards) and columns (ColumnSpan, to the
    /// right). The spanning cell is painted across its whole span, background and text over the
    /// merged rectangle with one border around it; the cells it covers show no text and no inner
    /// borders. Every cell of a span paints its own part of the merged rectangle, so the span looks
    /// the same whichever part of the grid is repainted. The covered cells must be cells of this
    /// class too, and columns are taken in their index order.
    /// </summary>
    public class NZCBaseUISpannedDataGridViewTextBoxCell : DataGridViewTextBoxCell
    {
        #region Data Members

        private int m_iRowSpan = 1;
        private int m_iColumnSpan = 1;

        /// <summary>
        /// The cell whose span covers this cell, or null.
        /// </summary>
        private NZCBaseUISpannedDataGridViewTextBoxCell m_ownerCell;

        #endregion // Data Members

        #region Properties

        /// <summary>
        /// Number of rows the cell spans, itself included; at least 1.
        /// </summary>
        public int RowSpan
        {
            get { return m_iRowSpan; }
            set { SetSpan(value, m_iColumnSpan); }
        }

        /// <summary>
        /// Number of columns the cell spans, itself included; at least 1.
        /// </summary>
        public int ColumnSpan
        {
            get { return m_iColumnSpan; }
            set { SetSpan(m_iRowSpan, value); }
        }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// A copy of the cell with the same spans; the copy is covered by no other cell.
        /// </summary>
        public override object Clone()
        {
            NZCBaseUISpannedDataGridViewTextBoxCell cell = (NZCBaseUISpannedDataGridViewTextBoxCell)base.Clone();
            cell.m_iRowSpan = m_iRowSpan;
            cell.m_iColumnSpan = m_iColumnSpan;
            cell.m_ownerCell = null;
            return cell;
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Paints the cell's part of its span, or the whole cell as usual when it is in no span.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            NZCBaseUISpannedDataGridViewTextBoxCell owner = GetSpanOwner(rowIndex);
            if (owner == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            Rectangle rcSpan = GetSpanBounds(owner, cellBounds, rowIndex);
            DataGridViewCellStyle ownerStyle = owner == this ? cellStyle : owner.InheritedStyle;
            object ownerFormattedValue = owner == this ? formattedValue : owner.FormattedValue;
            bool bSelected = owner == this ? (cellState & DataGridViewElementStates.Selected) != 0 : owner.Selected;

            GraphicsState state = graphics.Save();
            graphics.SetClip(cellBounds, CombineMode.Intersect);

            if ((paintParts & (DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground)) != 0)
            {
                Color backColor = bSelected && (paintParts & DataGridViewPaintParts.SelectionBackground) != 0
                    ? ownerStyle.SelectionBackColor : ownerStyle.BackColor;
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    graphics.FillRectangle(brush, rcSpan);
                }
            }

            string strText = ownerFormattedValue as string;
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && !string.IsNullOrEmpty(strText))
            {
                Rectangle rcText = new Rectangle(
                    rcSpan.Left + ownerStyle.Padding.Left + 2,
                    rcSpan.Top + ownerStyle.Padding.Top + 1,
                    rcSpan.Width - ownerStyle.Padding.Horizontal - 5,
                    rcSpan.Height - ownerStyle.Padding.Vertical - 3);
                TextRenderer.DrawText(graphics, strText, ownerStyle.Font, rcText,
                    bSelected ? ownerStyle.SelectionForeColor : ownerStyle.ForeColor,
                    GetTextFormatFlags(ownerStyle));
            }

            if ((paintParts & DataGridViewPaintParts.Border) != 0)
            {
                using (Pen pen = new Pen(DataGridView.GridColor))
                {
                    graphics.DrawLine(pen, rcSpan.Right - 1, rcSpan.Top, rcSpan.Right - 1, rcSpan.Bottom - 1);
                    graphics.DrawLine(pen, rcSpan.Left, rcSpan.Bottom - 1, rcSpan.Right - 1, rcSpan.Bottom - 1);
                    // The left and top edges are drawn only where the grid draws them for the
                    // cell, at the grid's first column or row; elsewhere the neighbours draw them.
                    if (advancedBorderStyle.Left != DataGridViewAdvancedCellBorderStyle.None)
                    {
                        graphics.DrawLine(pen, rcSpan.Left, rcSpan.Top, rcSpan.Left, rcSpan.Bottom - 1);
                    }
                    if (advancedBorderStyle.Top != DataGridViewAdvancedCellBorderStyle.None)
                    {
                        graphics.DrawLine(pen, rcSpan.Left, rcSpan.Top, rcSpan.Right - 1, rcSpan.Top);
                    }
                }
            }

            graphics.Restore(state);
        }

        /// <summary>
        /// The cells of a span share the size that the spanning cell's text needs, so that the
        /// rows and columns of the span together fit it when the grid sizes them to their content.
        /// </summary>
        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            NZCBaseUISpannedDataGridViewTextBoxCell owner = GetSpanOwner(rowIndex);
            if (owner == null)
            {
                return base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
            }

            Size size = owner == this
                ? base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize)
                : owner.GetOwnPreferredSize(graphics, owner.InheritedStyle, owner.RowIndex, constraintSize);
            return new Size(
                (size.Width + owner.m_iColumnSpan - 1) / owner.m_iColumnSpan,
                (size.Height + owner.m_iRowSpan - 1) / owner.m_iRowSpan);
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Sets both spans and marks the cells the span covers (and unmarks those it no longer
        /// covers). A cell not yet in a grid only keeps the numbers.
        /// </summary>
        private void SetSpan(int iRowSpan, int iColumnSpan)
        {
            MarkCoveredCells(null);
            m_iRowSpan = Math.Max(1, iRowSpan);
            m_iColumnSpan = Math.Max(1, iColumnSpan);
            MarkCoveredCells(this);
            if (DataGridView != null)
            {
                DataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Gives every other spanned cell inside this cell's span the given owner.
        /// </summary>
        private void MarkCoveredCells(NZCBaseUISpannedDataGridViewTextBoxCell owner)
        {
            if (DataGridView == null || RowIndex < 0 || ColumnIndex < 0)
            {
                return;
            }
            int iLastRow = Math.Min(RowIndex + m_iRowSpan, DataGridView.Rows.Count) - 1;
            int iLastColumn = Math.Min(ColumnIndex + m_iColumnSpan, DataGridView.Columns.Count) - 1;
            for (int iRow = RowIndex; iRow <= iLastRow; iRow++)
            {
                for (int iColumn = ColumnIndex; iColumn <= iLastColumn; iColumn++)
                {
                    NZCBaseUISpannedDataGridViewTextBoxCell cell = DataGridView.Rows[iRow].Cells[iColumn] as NZCBaseUISpannedDataGridViewTextBoxCell;
                    if (cell != null && cell != this && (owner != null || cell.m_ownerCell == this))
                    {
                        cell.m_ownerCell = owner;
                    }
                }
            }
        }

        /// <summary>
        /// The cell whose span this cell is part of: itself when it spans more than one cell, the
        /// cell that covers it, or null when it is in no span.
        /// </summary>
        private NZCBaseUISpannedDataGridViewTextBoxCell GetSpanOwner(int iRowIndex)
        {
            if (m_iRowSpan > 1 || m_iColumnSpan > 1)
            {
                return this;
            }
            NZCBaseUISpannedDataGridViewTextBoxCell owner = m_ownerCell;
            if (owner != null && owner.DataGridView == DataGridView && DataGridView != null &&
                owner.RowIndex >= 0 && owner.RowIndex <= iRowIndex && iRowIndex < owner.RowIndex + owner.m_iRowSpan &&
                owner.ColumnIndex <= ColumnIndex && ColumnIndex < owner.ColumnIndex + owner.m_iColumnSpan)
            {
                return owner;
            }
            return null;
        }

        /// <summary>
        /// The merged rectangle of the owner's span, placed from the bounds of this cell.
        /// </summary>
        private Rectangle GetSpanBounds(NZCBaseUISpannedDataGridViewTextBoxCell owner, Rectangle cellBounds, int iRowIndex)
        {
            int iEndColumn = Math.Min(owner.ColumnIndex + owner.m_iColumnSpan, DataGridView.Columns.Count);
            int iEndRow = Math.Min(owner.RowIndex + owner.m_iRowSpan, DataGridView.Rows.Count);
            return new Rectangle(
                cellBounds.Left - GetVisibleColumnsWidth(owner.ColumnIndex, ColumnIndex),
                cellBounds.Top - GetVisibleRowsHeight(owner.RowIndex, iRowIndex),
                GetVisibleColumnsWidth(owner.ColumnIndex, iEndColumn),
                GetVisibleRowsHeight(owner.RowIndex, iEndRow));
        }

        /// <summary>
        /// The width of the visible columns from iStartColumn up to, not including, iEndColumn.
        /// </summary>
        private int GetVisibleColumnsWidth(int iStartColumn, int iEndColumn)
        {
            int iWidth = 0;
            for (int iColumn = iStartColumn; iColumn < iEndColumn; iColumn++)
            {
                if (DataGridView.Columns[iColumn].Visible)
                {
                    iWidth += DataGridView.Columns[iColumn].Width;
                }
            }
            return iWidth;
        }

        /// <summary>
        /// The height of the visible rows from iStartRow up to, not including, iEndRow.
        /// </summary>
        private int GetVisibleRowsHeight(int iStartRow, int iEndRow)
        {
            int iHeight = 0;
            for (int iRow = iStartRow; iRow < iEndRow; iRow++)
            {
                if (DataGridView.Rows[iRow].Visible)
                {
                    iHeight += DataGridView.Rows[iRow].Height;
                }
            }
            return iHeight;
        }

        /// <summary>
        /// The size the cell's own text needs, without regard to spans.
        /// </summary>
        private Size GetOwnPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            return base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
        }

        /// <summary>
        /// Text flags for the style's alignment and wrap mode.
        /// </summary>
        private static TextFormatFlags GetTextFormatFlags(DataGridViewCellStyle style)
        {
            TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping;
            if (style.WrapMode == DataGridViewTriState.True)
            {
                flags |= TextFormatFlags.WordBreak;
            }
            else
            {
                flags |= TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            }
            switch (style.Alignment)
            {
                case DataGridViewContentAlignment.TopCenter:
                    flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.TopRight:
                    flags |= TextFormatFlags.Top | TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.MiddleCenter:
                    flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Left;
                    break;
                case DataGridViewContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.TopLeft:
                    flags |= TextFormatFlags.Top | TextFormatFlags.Left;
                    break;
                default:
                    flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
                    break;
            }
            return flags;
        }

        #endregion // Private Methods
    }
}
