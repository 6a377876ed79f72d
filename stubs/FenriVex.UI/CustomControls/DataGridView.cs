// Stand-in for the maker's custom grid: column sizing, a message shown over an empty grid, and check
// box cells that keep their TrueValue and FalseValue.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.CustomControls
{
    public class DataGridView : System.Windows.Forms.DataGridView
    {
        private System.Windows.Forms.Label m_MessageLabel;

        /// <summary>
        /// When set, Tab leaves the grid instead of moving between its cells.
        /// </summary>
        public bool DisableTabWithinControl
        {
            get { return StandardTab; }
            set { StandardTab = value; }
        }

        /// <summary>
        /// Sizes each column that is not sized by the grid to its content, then widens the last
        /// such column so the columns fill the grid.
        /// </summary>
        public void AutoSizeColumnsToContentThenTableWidth()
        {
            int total = 0;
            DataGridViewColumn last = null;
            foreach (DataGridViewColumn column in Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }
                if (DataGridViewAutoSizeColumnMode.None == column.InheritedAutoSizeMode)
                {
                    AutoResizeColumn(column.Index, DataGridViewAutoSizeColumnMode.AllCells);
                    last = column;
                }
                total += column.Width;
            }

            int available = ClientSize.Width - 2 - (RowHeadersVisible ? RowHeadersWidth : 0);
            foreach (Control child in Controls)
            {
                if (child is VScrollBar && child.Visible)
                {
                    available -= child.Width;
                }
            }
            if (null != last && total < available)
            {
                last.Width += available - total;
            }
        }

        /// <summary>
        /// Shows the message in the grid's empty area until ClearMessage.
        /// </summary>
        public void DisplayMessage(string message)
        {
            if (null == m_MessageLabel)
            {
                m_MessageLabel = new System.Windows.Forms.Label();
                m_MessageLabel.TextAlign = ContentAlignment.MiddleCenter;
                m_MessageLabel.BackColor = BackgroundColor;
                m_MessageLabel.ForeColor = SystemColors.GrayText;
                Controls.Add(m_MessageLabel);
            }
            m_MessageLabel.Text = message;
            PlaceMessage();
            m_MessageLabel.Visible = true;
            m_MessageLabel.BringToFront();
            // Painted at once: while the dashboard's message filter runs, Mono does not repaint
            // a label shown again.
            m_MessageLabel.Refresh();
        }

        public void ClearMessage()
        {
            if (null != m_MessageLabel)
            {
                m_MessageLabel.Visible = false;
                m_MessageLabel.Text = string.Empty;
            }
        }

        protected override DataGridViewRowCollection CreateRowsInstance()
        {
            return new RowCollection(this);
        }

        /// <summary>
        /// Fills a new row's cells before the row joins the grid, so that handlers of the events
        /// its arrival raises see its values.
        /// </summary>
        private class RowCollection : DataGridViewRowCollection
        {
            public RowCollection(System.Windows.Forms.DataGridView grid)
                : base(grid)
            {
            }

            public override int Add(params object[] values)
            {
                DataGridViewRow row = (DataGridViewRow)DataGridView.RowTemplate.Clone();
                row.CreateCells(DataGridView, values);
                // Mono's link cell loses UseColumnTextForLinkValue when cloned from the column's
                // template, which leaves the column's link text out of new rows, and Mono's image
                // cell without a value draws an error image instead of the column's image.
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    DataGridViewLinkColumn linkColumn = DataGridView.Columns[i] as DataGridViewLinkColumn;
                    DataGridViewImageColumn imageColumn = DataGridView.Columns[i] as DataGridViewImageColumn;
                    if (null != linkColumn)
                    {
                        ((DataGridViewLinkCell)row.Cells[i]).UseColumnTextForLinkValue = linkColumn.UseColumnTextForLinkValue;
                    }
                    else if (null != imageColumn && null == row.Cells[i].Value)
                    {
                        row.Cells[i].Value = imageColumn.Image;
                    }
                }
                return Add(row);
            }
        }

        /// <summary>
        /// Check box columns get cells that keep their TrueValue and FalseValue, as .NET's do.
        /// </summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            DataGridViewCheckBoxColumn column = e.Column as DataGridViewCheckBoxColumn;
            if (null != column && !(column.CellTemplate is CheckBoxCell))
            {
                CheckBoxCell cell = new CheckBoxCell();
                cell.TrueValue = column.TrueValue;
                cell.FalseValue = column.FalseValue;
                column.CellTemplate = cell;
            }
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// Mono's check box cell stores the bool of a click and draws only bool values as checked;
        /// a cell with a TrueValue here stores TrueValue or FalseValue and draws TrueValue checked.
        /// </summary>
        private class CheckBoxCell : DataGridViewCheckBoxCell
        {
            protected override void OnContentClick(DataGridViewCellEventArgs e)
            {
                if (null == TrueValue)
                {
                    base.OnContentClick(e);
                }
                else if (!ReadOnly)
                {
                    Value = Equals(Value, TrueValue) ? FalseValue : TrueValue;
                }
            }

            /// <summary>
            /// Mono's grid commits its current cell when it loses the focus, from an edited value
            /// that a click here leaves false; the cell keeps the value its clicks set.
            /// </summary>
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return (null == TrueValue) ? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter) : Value;
            }

            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
                DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                DataGridViewPaintParts parts = (null == TrueValue) ? paintParts : paintParts & ~DataGridViewPaintParts.ContentForeground;
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, parts);
                if (null != TrueValue)
                {
                    Point location = new Point(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2);
                    CheckBoxRenderer.DrawCheckBox(graphics, location, Equals(value, TrueValue)
                        ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal
                        : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                }
            }
        }

        /// <summary>
        /// Mono's grid sorts by the cells' text and never raises SortCompare. The rows are sorted
        /// again here: where a SortCompare handler decides, by its result, reversed when
        /// descending, as .NET's grid does; elsewhere they keep the order Mono gave them.
        /// </summary>
        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            base.Sort(dataGridViewColumn, direction);
            if (null == DataSource && 1 < Rows.Count)
            {
                typeof(DataGridViewRowCollection).GetMethod("Sort", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Rows, new object[] { new SortCompareComparer(this, dataGridViewColumn, direction) });
            }
        }

        private class SortCompareComparer : IComparer
        {
            private readonly DataGridView m_Grid;
            private readonly DataGridViewColumn m_Column;
            private readonly int m_Direction;

            public SortCompareComparer(DataGridView grid, DataGridViewColumn column, ListSortDirection direction)
            {
                m_Grid = grid;
                m_Column = column;
                m_Direction = (ListSortDirection.Ascending == direction) ? 1 : -1;
            }

            public int Compare(object x, object y)
            {
                DataGridViewRow row1 = (DataGridViewRow)x;
                DataGridViewRow row2 = (DataGridViewRow)y;
                DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(m_Column,
                    row1.Cells[m_Column.Index].Value, row2.Cells[m_Column.Index].Value, row1.Index, row2.Index);
                m_Grid.OnSortCompare(e);
                return e.Handled ? e.SortResult * m_Direction : row1.Index.CompareTo(row2.Index);
            }
        }

        /// <summary>
        /// Mono's grid raises CellDoubleClick for a double-click on a cell, never
        /// CellContentDoubleClick; this raises both.
        /// </summary>
        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            OnCellContentDoubleClick(e);
        }

        /// <summary>
        /// Mono's grid makes the first cell current whenever it binds again: when its handle is
        /// created and when its binding context changes. The cell current before stays current.
        /// </summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            DataGridViewCell current = CurrentCell;
            base.OnHandleCreated(e);
            KeepCurrentCell(current);
        }

        protected override void OnBindingContextChanged(System.EventArgs e)
        {
            DataGridViewCell current = CurrentCell;
            base.OnBindingContextChanged(e);
            KeepCurrentCell(current);
        }

        private void KeepCurrentCell(DataGridViewCell current)
        {
            if (null != current && current != CurrentCell)
            {
                CurrentCell = current;
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            PlaceMessage();
        }

        private void PlaceMessage()
        {
            if (null != m_MessageLabel)
            {
                int top = ColumnHeadersVisible ? ColumnHeadersHeight : 0;
                m_MessageLabel.Bounds = new Rectangle(1, top + 1,
                    System.Math.Max(0, ClientSize.Width - 2), System.Math.Max(0, ClientSize.Height - top - 2));
            }
        }
    }
}
