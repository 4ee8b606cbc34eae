// Stand-in for the XPTable control, written for this project from its callers:
// a plain small working replacement. Event arguments and handler delegates.

using System;
using XPTable.Models;

namespace XPTable.Events
{
    /// <summary>Handles Table.SelectionChanged.</summary>
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    /// <summary>Handles Table.CellDoubleClick; the sender is the Cell.</summary>
    public delegate void CellMouseEventHandler(object sender, CellMouseEventArgs e);

    /// <summary>Handles Table.EndSort.</summary>
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);

    /// <summary>Raised when the selected row changes; read Table.SelectedItems for the row.</summary>
    public class SelectionEventArgs : EventArgs
    {
    }

    /// <summary>Describes the cell that was double-clicked.</summary>
    public class CellMouseEventArgs : EventArgs
    {
        public CellMouseEventArgs(Cell cell, int rowIndex, int columnIndex)
        {
            Cell = cell;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public Cell Cell { get; }

        public int RowIndex { get; }

        public int ColumnIndex { get; }
    }

    /// <summary>Describes the column a sort was made by.</summary>
    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
