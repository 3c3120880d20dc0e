// Stand-in for the commercial C1TrueDBGrid grid control, which no package registry serves. It
// hands display and data binding to DataGridView and adds only the members that the search
// dialog calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    /// <summary>
    /// The conditions that a cell style can be added for.
    /// </summary>
    public enum CellStyleFlag
    {
        CurrentCell
    }

    /// <summary>
    /// A cell's font and colours.
    /// </summary>
    public class Style
    {
        public Font Font = Control.DefaultFont;
        public Color ForeColor;
        public Color BackColor;
    }

    /// <summary>
    /// One column of the grid, read through its displayed cell texts.
    /// </summary>
    public class GridColumn
    {
        C1TrueDBGrid grid;
        int index;

        public GridColumn(C1TrueDBGrid grid, int index)
        {
            this.grid = grid;
            this.index = index;
        }

        /// <summary>
        /// The text shown in this column's cell of the given row; empty for an empty cell.
        /// </summary>
        public string CellText(int row)
        {
            return Convert.ToString(grid[index, row].FormattedValue);
        }
    }

    /// <summary>
    /// The grid's columns by index.
    /// </summary>
    public class GridColumns
    {
        C1TrueDBGrid grid;

        public GridColumns(C1TrueDBGrid grid)
        {
            this.grid = grid;
        }

        public GridColumn this[int index]
        {
            get { return new GridColumn(grid, index); }
        }
    }

    public class C1TrueDBGrid : DataGridView
    {
        Dictionary<CellStyleFlag, Style> cellStyles = new Dictionary<CellStyleFlag, Style>();

        public new GridColumns Columns
        {
            get { return new GridColumns(this); }
        }

        /// <summary>
        /// The current cell's row; setting it keeps the current column.
        /// </summary>
        public int Row
        {
            get { return CurrentCellAddress.Y; }
            set { CurrentCell = this[Math.Max(CurrentCellAddress.X, 0), value]; }
        }

        /// <summary>
        /// The current cell's column; setting it keeps the current row.
        /// </summary>
        public int Col
        {
            get { return CurrentCellAddress.X; }
            set { CurrentCell = this[value, Math.Max(CurrentCellAddress.Y, 0)]; }
        }

        /// <summary>
        /// Sets the style drawn on the cells that meet the condition, in place of any style that
        /// was added for it before.
        /// </summary>
        public void AddCellStyle(CellStyleFlag condition, Style style)
        {
            cellStyles[condition] = style;
            Invalidate();
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            Style style;
            if (e.RowIndex == CurrentCellAddress.Y && e.ColumnIndex == CurrentCellAddress.X
                && cellStyles.TryGetValue(CellStyleFlag.CurrentCell, out style))
            {
                e.CellStyle.Font = style.Font;
                e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = style.ForeColor;
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = style.BackColor;
            }
        }
    }
}
