// Stand-in for the XPTable control, written for this project from its callers:
// a plain small working replacement. Columns, rows, cells and the two models.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace XPTable.Models
{
    public enum ColumnAlignment
    {
        Left,
        Center,
        Right
    }

    internal static class ColumnAlignmentExtensions
    {
        internal static StringAlignment ToStringAlignment(this ColumnAlignment alignment)
        {
            return alignment == ColumnAlignment.Center ? StringAlignment.Center
                : alignment == ColumnAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
        }
    }

    /// <summary>A column: its header text, width in pixels and how its cells are drawn.</summary>
    public abstract class Column
    {
        internal Column(string text, int width)
        {
            Text = text ?? "";
            Width = Math.Max(0, width);
            Editable = true;
            Sortable = true;
        }

        internal string Text { get; }

        internal int Width { get; }

        /// <summary>Kept for the callers; the table never edits cells.</summary>
        public bool Editable { get; set; }

        public ColumnAlignment Alignment { get; set; }

        /// <summary>Whether a click on the header sorts the rows by this column's text.</summary>
        public bool Sortable { get; set; }
    }

    public class TextColumn : Column
    {
        public TextColumn(string text, int width) : base(text, width) { }
    }

    public class ImageColumn : Column
    {
        public ImageColumn(string text, int width) : base(text, width) { }
    }

    /// <summary>The columns of a table, left to right, and the header height.</summary>
    public class ColumnModel
    {
        private readonly Column[] columns;
        private int headerHeight = 20;

        public ColumnModel(Column[] columns)
        {
            this.columns = columns == null ? new Column[0] : columns.Where(c => c != null).ToArray();
        }

        public int HeaderHeight
        {
            get { return headerHeight; }
            set
            {
                headerHeight = Math.Max(0, value);
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        internal int Count => columns.Length;

        internal Column this[int index] => columns[index];

        internal event EventHandler Changed;
    }

    /// <summary>One cell: text and/or image, plus optional colour, font, tooltip and tag.</summary>
    public class Cell
    {
        private string text;
        private Image image;
        private Font font;
        private Color backColor = Color.Empty;

        public Cell(string text)
        {
            this.text = text ?? "";
            Index = -1;
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; NotifyChanged(); }
        }

        public object Tag { get; set; }

        public Image Image
        {
            get { return image; }
            set { image = value; NotifyChanged(); }
        }

        public string ToolTipText { get; set; }

        /// <summary>The cell's font; null means the table's font.</summary>
        public Font Font
        {
            get { return font; }
            set { font = value; NotifyChanged(); }
        }

        /// <summary>The cell's background; Color.Empty means the table's BackColor.</summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; NotifyChanged(); }
        }

        /// <summary>The cell's position in its row, which is its column index; -1 before it is added.</summary>
        public int Index { get; internal set; }

        internal Row Owner { get; set; }

        private void NotifyChanged()
        {
            Owner?.NotifyChanged();
        }
    }

    public class CellCollection
    {
        private readonly List<Cell> cells = new List<Cell>();
        private readonly Row owner;

        internal CellCollection(Row owner)
        {
            this.owner = owner;
        }

        public int Count => cells.Count;

        public Cell this[int index] => cells[index];

        public void Add(Cell cell)
        {
            if (cell == null)
                throw new ArgumentNullException(nameof(cell));

            cell.Index = cells.Count;
            cell.Owner = owner;
            cells.Add(cell);
            owner.NotifyChanged();
        }
    }

    /// <summary>A row of cells; cell i is drawn under column i.</summary>
    public class Row
    {
        public Row()
        {
            Cells = new CellCollection(this);
            Editable = true;
        }

        public CellCollection Cells { get; }

        /// <summary>Kept for the callers; the table never edits cells.</summary>
        public bool Editable { get; set; }

        internal TableModel Owner { get; set; }

        internal void NotifyChanged()
        {
            Owner?.NotifyChanged();
        }
    }

    public class RowCollection
    {
        private readonly TableModel owner;
        private List<Row> rows = new List<Row>();

        internal RowCollection(TableModel owner)
        {
            this.owner = owner;
        }

        public int Count => rows.Count;

        public Row this[int index] => rows[index];

        public void Add(Row row)
        {
            if (row == null)
                throw new ArgumentNullException(nameof(row));

            row.Owner = owner;
            rows.Add(row);
            owner.NotifyChanged();
        }

        /// <summary>Stable sort by the text of the cell at the given column index.</summary>
        internal void Sort(int column, bool ascending)
        {
            Func<Row, string> key = r => column < r.Cells.Count ? r.Cells[column].Text : "";
            rows = ascending
                ? rows.OrderBy(key, StringComparer.CurrentCulture).ToList()
                : rows.OrderByDescending(key, StringComparer.CurrentCulture).ToList();
            owner.NotifyChanged();
        }
    }

    /// <summary>The rows of a table and their height in pixels.</summary>
    public class TableModel
    {
        private int rowHeight = 20;

        public TableModel()
        {
            Rows = new RowCollection(this);
        }

        public RowCollection Rows { get; }

        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = Math.Max(1, value); NotifyChanged(); }
        }

        internal event EventHandler Changed;

        internal void NotifyChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
