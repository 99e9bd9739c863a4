using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melbelor.ZAF.Base.Service;

namespace Melbelor.ZAF.Export.Service
{
    /// <summary>
    /// Writes a grid as it is shown: its visible columns, the column headers when they are shown
    /// and hold text, then every row, spanned header rows included, as the text its cells show.
    /// </summary>
    public class NZCEpoSDataGridViewExporter
    {
        private readonly ExportFormat m_eExportFormat;
        private readonly string m_strFieldDelimiter;

        public NZCEpoSDataGridViewExporter(ExportFormat eExportFormat, string strFieldDelimiter)
        {
            m_eExportFormat = eExportFormat;
            m_strFieldDelimiter = strFieldDelimiter;
        }

        /// <summary>
        /// Writes the grid to the file; NZResult.False when the file can't be written.
        /// </summary>
        public NZResult Export(DataGridView dgv, string strFilePath)
        {
            List<DataGridViewColumn> lstColumns = dgv.Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            List<string> lstLines = new List<string>();
            if (dgv.ColumnHeadersVisible && lstColumns.Any(c => !string.IsNullOrEmpty(c.HeaderText)))
            {
                lstLines.Add(string.Join(m_strFieldDelimiter, lstColumns.Select(c => c.HeaderText)));
            }
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (!row.IsNewRow)
                {
                    lstLines.Add(string.Join(m_strFieldDelimiter, lstColumns.Select(c => GetText(row.Cells[c.Index]))));
                }
            }
            return NZCEpoSRawDataExporter.WriteLines(strFilePath, lstLines);
        }

        private static string GetText(DataGridViewCell cell)
        {
            if (cell.Value == null || cell is DataGridViewImageCell)
            {
                return string.Empty;
            }
            object formattedValue = cell.FormattedValue;
            return formattedValue == null ? string.Empty : formattedValue.ToString();
        }
    }
}
