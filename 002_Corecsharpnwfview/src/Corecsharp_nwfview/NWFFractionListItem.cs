/*
 * Shows a list of named fractions or percentages in a two-column DataGridView wrapped in a
 * ContainerControl. The container adds, moves and measures the wrapper, not the grid, and
 * clearErrorState resets the wrapper's Padding. The engine appends lines with
 * appendFractionListLine, updates the value column with setFractionListLine and reads lines back
 * with getFractionListLine. Row indices returned by append are the ones the set and get calls
 * take. The get call's result reports whether the grid has raised CellValueChanged since
 * construction.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class NWFFractionListItem : NWFViewItem
    {
        public unsafe NWFFractionListItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.containerControl = new ContainerControl();
                this.control = new DataGridView();
                // The wrapper starts at the grid's default size, and Dock Fill then keeps the grid
                // filling the wrapper's client area inside its padding.
                this.containerControl.Size = this.control.Size;
                this.containerControl.Controls.Add(this.control);
                this.control.Dock = DockStyle.Fill;
                // The columns are named, not titled, so the heading shows each column's name.
                this.control.ColumnCount = 2;
                this.control.Columns[0].Name = "Name";
                this.control.Columns[1].Name = "Fraction";
                // textChanged only ever sets cellValueChanged to true; nothing in this class sets
                // it back to false after construction, and clear keeps it.
                this.control.CellValueChanged += this.textChanged;
                this.cellValueChanged = false;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        public override void addToContainer(ControlContainer container)
        {
            this.container = container;
            container.addControl(this.containerControl);
            GC.KeepAlive(this);
        }

        public override void removeFromContainer()
        {
            this.container.removeControl(this.containerControl);
            this.container = null;
        }

        public override unsafe void getRect(tagRECT* box)
        {
            this.container.getControlRect(this.containerControl, box);
            GC.KeepAlive(this);
        }

        public override unsafe void move(tagRECT* box)
        {
            this.container.moveControl(this.containerControl, box);
            GC.KeepAlive(this);
        }

        public override int measureHeight(int desiredLines)
        {
            Padding padding = this.containerControl.Padding;
            // Height is the grid's height plus the wrapper's top and bottom padding; with empty
            // padding it is the grid height alone.
            int vertical = padding.Vertical + this.control.Height;
            GC.KeepAlive(this);
            return vertical;
        }

        public override int measureWidth()
        {
            int width = this.control.Width;
            GC.KeepAlive(this);
            return width;
        }

        public override void setErrorState()
        {
        }

        public override void clearErrorState()
        {
            this.containerControl.Padding = Padding.Empty;
            GC.KeepAlive(this);
        }

        public override unsafe int appendFractionListLine(std.cp* name, std.cp* value, int reference)
        {
            // Reference 1 switches the whole value column to percentages and any other value
            // switches it back to fractions, so the last appended line decides the heading and the
            // usePercentage flag for every line.
            if (1 == reference)
            {
                this.usePercentage = true;
                this.control.Columns[1].Name = "Percentage (%)";
            }
            else
            {
                this.usePercentage = false;
                this.control.Columns[1].Name = "Fraction";
            }
            object[] values = new object[2];
            values[0] = StringConverter.convert(name);
            values[1] = StringConverter.convert(value);
            int num = this.control.Rows.Add(values);
            // Each new row is forced to 40 pixels high, and its index is returned for later set
            // and get calls.
            this.control.Rows[num].Height = 40;
            GC.KeepAlive(this);
            return num;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool setFractionListLine(int whichLine, std.cp* fraction)
        {
            // Only the value column is written; an index outside the row collection changes
            // nothing and returns false.
            if (whichLine >= 0 && whichLine < this.control.Rows.Count)
            {
                this.control.Rows[whichLine].Cells[1].Value = StringConverter.convert(fraction);
                GC.KeepAlive(this);
                return true;
            }
            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// Writes the line's value and name and whether values are percentages; returns whether a
        /// cell has changed (textChanged), false for a line out of range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool getFractionListLine(int whichLine, std.cp* rValue, std.cp* rName, bool* rUsePercentage)
        {
            if (whichLine < 0 || whichLine >= this.control.Rows.Count)
            {
                return false;
            }
            // Convert.ToString turns an empty (null) cell into an empty string, so an in-range
            // line always writes both buffers.
            StringConverter.convert(Convert.ToString(this.control.Rows[whichLine].Cells[1].Value), rValue);
            StringConverter.convert(Convert.ToString(this.control.Rows[whichLine].Cells[0].Value), rName);
            *rUsePercentage = this.usePercentage;
            GC.KeepAlive(this);
            return this.cellValueChanged;
        }

        public override void clearLines(int startLine, int endLine)
        {
        }

        public override int countLines()
        {
            // The grid's new-row placeholder, there while adding rows is allowed, is no line.
            int rowCount = this.control.RowCount - (this.control.NewRowIndex >= 0 ? 1 : 0);
            GC.KeepAlive(this);
            return rowCount;
        }

        public override void clear()
        {
            // Rows.Clear removes every line but leaves the column headings and the usePercentage
            // flag as the last append set them.
            this.control.Rows.Clear();
            GC.KeepAlive(this);
        }

        public void textChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.cellValueChanged = true;
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private ContainerControl containerControl;
        private DataGridView control;
        private bool usePercentage;
        private bool cellValueChanged;
    }
}
