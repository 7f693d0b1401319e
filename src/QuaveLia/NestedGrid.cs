using System;
using Welnenix.GUI;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Drawing.Text;
using System.Windows.Forms.VisualStyles;
using Newtonsoft.Json;
using LibCLR;
using DalnoBex.Properties;

namespace QuaveLia
{
    public partial class NestedGrid : UserControl
    {
        /// <summary>
        /// Result of HitTest. RowNo is always the main row, even for nested hits, and stays -1 for
        /// the main header. ColNo indexes NestedColumns when IsNested is true and Columns
        /// otherwise. For resize hits it is the column whose right edge is dragged. Presses and
        /// releases are matched by struct equality.
        /// </summary>
        public struct HitTestInfo
        {
            public enum WhereEnum { None, HeaderItem, HeaderResize, ExpandIcon, Item, NestedHeaderItem, NestedHeaderResize, NestedItem };

            public WhereEnum Where;
            public int ColNo;
            public int RowNo;
            public int NestedRowNo;

            public bool IsNested;

            public static HitTestInfo None = new HitTestInfo { Where = WhereEnum.None, ColNo = -1, RowNo = -1, NestedRowNo = -1, IsNested = false };
        }

        public NestedGrid()
        {
            InitializeComponent();

            // The editor is created in code and placed on the canvas, so its bounds are in canvas
            // coordinates and Paint can move it as the grid scrolls.
            EditCtl = new TextBox();
            EditCtl.Visible = false;
            EditCtl.TabStop = false;
            EditCtl.CausesValidation = true;

            EditCtl.LostFocus += (s, a) =>
            {
                if (IsEditMode())
                {
                    IntPtr ptr = GetFocus();
                    var focusCtl = ptr != IntPtr.Zero ? Control.FromHandle(ptr) : null;

                    // Note: The two forms could be the same.  This is an indication that the
                    //       focus has moved to a different control within the same form.  In that
                    //       case, we don't want to prematurely end edit mode as we'll take things
                    //       into our own hands based on our Tab handling.  If ends up being some
                    //       other IF statement here case and has the same form, things will break.

                    if (focusCtl != null)
                    {
                        // Secondly, find that control's form, if any

                        Form focusCtlForm = null;

                        // The walk starts at the parent, so a focused control that is itself a
                        // Form is never found as its own form.
                        for (Control c = focusCtl.Parent; c != null; c = c.Parent)                           // Check all parents
                            if (c is Form) { focusCtlForm = (Form)c; break; }                                   // Return the parent form

                        // Thirdly, find our form, if any

                        Form ourForm = null;

                        for (ContainerControl f = this.ParentForm; f != null; f = f.ParentForm)              // Check all parents, and ourself
                            if (f is Form) { ourForm = (Form)f; break; }                                        // Return the parent form

                        // Finally, if the focus is not going to another control on our own
                        // form, or there is no such form, get out of edit mode.

                        if (focusCtlForm == ourForm)
                        {
                            // Refocusing is deferred through BeginInvoke so that it runs after the
                            // current focus change finishes, instead of fighting it inside
                            // LostFocus.
                            if (!EndEditMode(commit: true))
                                this.BeginInvoke((Action)(() => { EditCtl.Focus(); }));       // User is busy editing, edit failed, callback to do it again otherwise we lose focus
                        }
                        else
                            EndEditMode(commit: false);
                    }
                    else
                        EndEditMode(commit: false);             // Focus outside of app, most likely some other app, edit succeeds regardless
                }
            };

            CanvasCtl.Controls.Add(EditCtl);

            CanvasCtl.MouseLeave += CanvasCtl_MouseLeave;
            CanvasCtl.MouseMove += CanvasCtl_MouseMove;
            CanvasCtl.MouseDown += CanvasCtl_MouseDown;
            CanvasCtl.MouseUp += CanvasCtl_MouseUp;
            CanvasCtl.Click += CanvasCtl_Click;
            CanvasCtl.DoubleClick += CanvasCtl_DoubleClick;
            CanvasCtl.Resize += (s, a) => { CanvasCtl.Invalidate(); };

            // With HeaderResizeBarRange at 10, each arrow click scrolls 10 pixels.
            HScrollBar.SmallChange = HeaderResizeBarRange;                                  // Horizontal scrollbar moves in header resize bar increments
            HScrollBar.ValueChanged += OnScroll;

            VScrollBar.SmallChange = HeaderResizeBarRange;                                  // Vertical scrollbar moves in header resize bar increments
            VScrollBar.ValueChanged += OnScroll;

            MouseWheel += OnMouseWheel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            // HeaderDragBarPen doubles as the already-disposed flag, so a second Dispose skips the
            // drawing objects.
            if (HeaderDragBarPen != null)
            {
                HeaderDragBarPen.Dispose();
                GridLinePen.Dispose();
                HighlightBrush.Dispose();
                WindowBrush.Dispose();
                HeaderRend.Dispose();
                HeaderDragBarPen = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Return, Tab and Escape are taken here, before the TextBox sees them. They are consumed
        /// even when the commit is rejected, which leaves the editor open. Only Return moves on to
        /// the next editable cell.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // If edit mode
            if (IsEditMode())
            {
                // Find key press
                Keys keyCode = keyData & Keys.KeyCode;

                // Handle special keys
                if (keyCode == Keys.Return || keyCode == Keys.Tab || keyCode == Keys.Escape)
                {
                    // Copied first, because EndEditMode resets all three to -1.
                    int rowNo = EditModeRowNo;
                    int nestedRowNo = EditModeNestedRowNo;
                    int colNo = EditModeColNo;
                    bool ended = EndEditMode(commit: keyCode != Keys.Escape);  // Ending a row will trigger a refresh from host, so EditModeRowNo et al will not be valid on the next method call

                    if (ended && keyCode == Keys.Return)
                        StartEditModeNextCell(rowNo, nestedRowNo, colNo);               // Enter key shifts down, sort of like excel

                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// GetSysColor returns 0x00BBGGRR, so red sits in the low byte. For example, 0x00FF8040
        /// gives R=0x40, G=0x80, B=0xFF.
        /// </summary>
        protected static Color RgbToColor(int rgb) { return Color.FromArgb(rgb & 0xff, (rgb >> 8) & 0xff, (rgb >> 16) & 0xff); }
        [DllImport("user32.dll", EntryPoint = "GetFocus", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetFocus();
        [DllImport("user32.dll", EntryPoint = "GetSysColor")]
        protected static extern int GetSysColor(int which);                             // EXTERN_DLL_EXPORT DWORD WINAPI GetSysColor(__in int nIndex);

        public SelectModeEnum SelectMode { get; set; }
        public enum SelectModeEnum { None, Row };
        
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary>
        /// Returns the index of the selected row, or -1 if no row is selected
        /// </summary>
        public int SelectedRow
        {
            get { return _SelectedRow; }
            // Validation runs only when the value changes. -1 clears the selection. The canvas is
            // invalidated before SelectionChanged is raised.
            set
            {
                if (_SelectedRow != value)
                {
                    if (value < -1 || value >= GetRowCount())
                        throw new IndexOutOfRangeException(String.Format("NestedGrid:SelectedRow value {0} exceeds item count {1}", value, GetRowCount()));

                    _SelectedRow = value;
                    CanvasCtl.Invalidate();

                    if (SelectionChanged != null)
                        SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// These host delegates default to an empty grid. Most of them are called without a null
        /// check, so they should be replaced rather than set to null.
        /// </summary>
        public Func<int> GetRowCount = () => 0;                                               // This event asks how many rows are in the item list; dataGrid.Count works
        public Func<int, object> GetRow = (rowIx) => null;                              // This event asks for an item based on an index; dataGrid[rowIx] works

        public Func<int, bool> GetExpanded = (rowIx) => false;                          // This event asks if a particular row is collapsed or expanded
        public Action<int> ToggleExpanded = (rowIx) => { };                             // This event asks that a particular row be toggled between collapsed and expanded

        public Func<int, int> GetNestedRowCount = (rowIx) => 0;                         // This event asks for the size of nested rows of a given expanded row; dataGrid[rowIx].NestedList.Count
        public Func<int, int, object> GetNestedRow = (rowIx, nestedRowIx) => null;      // This event asks for the nested row; dataGrid[rowIx].NestedList[nestedRowIx]

        // EDIT CONTROLS ////////////////////////////////////////////////////////////////////////
        // When user attempts to edit a cell, first CanEdit is called.  If false the attempt is
        // ignored.  If true, an editor comes up in place of the cell.  When Enter is pressed, if
        // the user hasn't modified the value, it is simply tossed out.  However, if the value
        // has been modified, CommitChange is called.  If true, the edit mode stops.  If false,
        // the user must either fix the issue so that true is returned, or press Escape to cancel
        // the edit.

        public Func<int, Column, bool> CanEditCell = (rowIx, col) => false;               // Is the cell at this column/row editable?
        public Func<int, int, Column, bool> CanEditNestedCell = (rowIx, nestedRowIx, col) => false; // Is the nested cell at this column/row editable?

        public Func<int, Column, string, bool> CommitCell = (rowIx, col, strVal) => true;                 // Called when a cell edit ends with an enter; return true if edit is okay, false if not
        public Func<int, int, Column, string, bool> CommitNestedCell = (rowIx, nestedRowIx, col, strVal) => true; // Called when a nested cell edit ends with an enter; return true if edit is okay, false if not

        // SORT CONTROLS ////////////////////////////////////////////////////////////////////////
        // When the user clicks a header, SortFunc is called.  Column granularity sorting is
        // intentional as client will want to provide credit score, then credit year sorting
        // within individual rows, for example.

        public Action<Column, Boolean> SortFunc = (col, ascending) => { };          // Column recognizes HostCompare
        public Action<Column, Boolean> NestedSortFunc = (col, ascending) => { };    // Nested Column recognizes HostCompare

        public void ForceOldschoolHeaders()
        {
            HeaderRend.ForceOldschool();
        }

        /// <summary>
        /// Index is the column's position at creation. It stays with the column when headers are
        /// dragged, and SerializeLayout stores it as the column's identity.
        /// </summary>
        public void AddColumn(string label, string dataMemberName, int width, Column.JustEnum just = Column.JustEnum.Left, object formatter = null) { Columns.Add(new Column(label, dataMemberName, width, just, Columns.Count, formatter)); CanvasCtl.Invalidate(); }
        public void AddNestedColumn(string label, string dataMemberName, int width, Column.JustEnum just = Column.JustEnum.Left, object formatter = null) { NestedColumns.Add(new Column(label, dataMemberName, width, just, NestedColumns.Count, formatter)); CanvasCtl.Invalidate(); }
        public void ClearSort() { SortCol = null; SortAscending = true; NestedSortCol = null; NestedSortAscending = true; CanvasCtl.Invalidate(); }

        public Func<int, int, Column, Brush> GetCellBrush = (rowIx, nestedRowIx, col) => null;

        public class Column
        {
            public String Label;
            public int Width;
            public string DataMemberName;       // Object.Member or Object.Member.Member to get the value
            public JustEnum Just;
            public object Formatter;            // either a string or a Func<Object, String>

            /// <summary>
            /// List position is display order; Index is creation order and never changes.
            /// </summary>
            public int Index;

            internal HeaderStateEnum HeaderState;

            public enum JustEnum { Left, Center, Right }
            public enum HeaderStateEnum { Normal, Hot, Pressed }

            public Column(string label, string dataMemberName, int width, JustEnum just, int index, Object formatter)
            {
                Label = label;
                DataMemberName = dataMemberName;
                Width = width;
                Just = just;
                Index = index;
                Formatter = formatter;
                HeaderState = HeaderStateEnum.Normal;
            }
        }

        /// <summary>
        /// Writes "V1", then index,width pairs for main columns, then "|" and nested pairs. For
        /// main (0,100),(1,80) and nested (0,60) the result is "V1,0,100,1,80|0,60". With no nested
        /// columns, no "|" is written.
        /// </summary>
        public string SerializeLayout()
        {
            var sb = new StringBuilder("V1");

            for (int i = 0; i < Columns.Count; i++)
                sb.AppendFormat(",{0},{1}", Columns[i].Index, Columns[i].Width);

            for (int i = 0; i < NestedColumns.Count; i++)
                sb.AppendFormat("{0}{1},{2}", i == 0 ? "|" : ",", NestedColumns[i].Index, NestedColumns[i].Width);

            return sb.ToString();
        }

        /// <summary>
        /// A layout is applied to a level only when its pair count matches that level's current
        /// column count; otherwise that level is left untouched. Non-numeric parts throw
        /// FormatException. Every stored index must match an existing column, because Find returns
        /// null otherwise and setting Width then throws.
        /// </summary>
        public void DeserializeLayout(string data)
        {
            if (String.IsNullOrWhiteSpace(data))
                return;

            var primarySecondary = data.Split('|');
            var primary = primarySecondary[0].Split(',');
            var secondary = primarySecondary.Length > 1 ? primarySecondary[1].Split(',') : new string[0];

            // Skips the leading 'V', so "V1" parses to 1. The value is not checked further.
            var version = int.Parse(primary[0].Substring(1));

            primary = primary.Skip(1).ToArray();      // Ignore version number

            Func<List<Column>, string[], List<Column> > rebuildColumns = (cols, colData) =>
            {
                Column[] rebuiltColumns = new Column[cols.Count];

                // Pair k becomes display position k. The first column of each pair is the creation
                // Index, the second is the width.
                for (int i = 0; i < colData.Length; i += 2)
                {
                    var oldColIndex = int.Parse(colData[i + 0]);
                    var newColWidth = int.Parse(colData[i + 1]);

                    rebuiltColumns[i/2] = cols.Find(c => c.Index == oldColIndex);
                    rebuiltColumns[i/2].Width = newColWidth;
                }

                return rebuiltColumns.ToList();
            };

            if (primary.Length == Columns.Count * 2)
                Columns = rebuildColumns(Columns, primary);

            if (secondary.Length == NestedColumns.Count * 2)
                NestedColumns = rebuildColumns(NestedColumns, secondary);
        }

        private List<Column> Columns = new List<Column>();
        private List<Column> NestedColumns = new List<Column>();

        /// <summary>
        /// Reads HeaderHeight, RowHeight and IconColWidth as measured by the last Paint; before the
        /// first paint they are 0. For a nested cell, rowNo is the parent row. For example, with
        /// header 21 and row 19, nested row 1 of row 0 starts at y = 21 + 19 + 22 + 19 = 81, before
        /// vertical scroll is subtracted.
        /// </summary>
        public Rectangle GetCellRect(int rowNo, int nestedRowNo, int colNo)
        {
            int rowCt = GetRowCount();
            int y = -VScrollBar.Value + HeaderHeight;

            for (int i = 0; i < rowNo; i++)
            {
                y += RowHeight;
                if (GetExpanded(i))
                {
                    y += HeaderHeight;
                    y += RowHeight * GetNestedRowCount(i);
                }
            }

            var x = -HScrollBar.Value + IconColWidth;
            int width;

            if (nestedRowNo == -1)
            {
                for (int i = 0; i < colNo; i++)
                    x += Columns[i].Width;

                width = Columns[colNo].Width;
            }
            else
            {
                y += RowHeight;
                y += HeaderHeight + 1;
                y += RowHeight * nestedRowNo;

                for (int i = 0; i < colNo; i++)
                    x += NestedColumns[i].Width;

                width = NestedColumns[colNo].Width;
            }

            return new Rectangle(x, y, width, RowHeight);
        }

        /// <summary>
        /// The main header band uses p.Y directly because that header never scrolls vertically. For
        /// a column spanning x 100..179, points 100..104 resize the previous column, 175..179
        /// resize this one, and 180..184 resize it too if it is the last column.
        /// </summary>
        public HitTestInfo HitTest(Point p, bool ignoreResizeRange = false)
        {
            int rowCt = GetRowCount();

            var rt = new HitTestInfo() { ColNo = -1, RowNo = -1, NestedRowNo = -1, Where = HitTestInfo.WhereEnum.None, IsNested = false };

            if (p.Y < HeaderHeight)
            {
                if (p.X < IconColWidth)
                    return rt;                                                      // Blank header on expand/collapse icons

                int x = -HScrollBar.Value + IconColWidth;

                for (int i = 0; i < Columns.Count; i++)
                {
                    if (p.X >= x && p.X < x + Columns[i].Width)
                    {
                        if (!ignoreResizeRange && i > 0 && p.X < x + 5)                 // We make it so the actual part you're hitting is sometimes 10 pixels, 5 before the border until 5 after
                        {
                            rt.ColNo = i - 1;
                            rt.Where = HitTestInfo.WhereEnum.HeaderResize;
                        }
                        else if (!ignoreResizeRange && p.X >= x + Columns[i].Width - 5)
                        {
                            rt.ColNo = i;
                            rt.Where = HitTestInfo.WhereEnum.HeaderResize;
                        }
                        else
                        {
                            rt.ColNo = i;
                            rt.Where = HitTestInfo.WhereEnum.HeaderItem;
                        }

                        return rt;
                    }
                    else if (!ignoreResizeRange && i == Columns.Count - 1 && p.X >= x && p.X < x + Columns[i].Width + 5)
                    {
                        rt.ColNo = i;
                        rt.Where = HitTestInfo.WhereEnum.HeaderResize;

                        return rt;
                    }

                    x += Columns[i].Width;
                }

                return rt;
            }

            int y = -VScrollBar.Value + HeaderHeight;

            for (int i = 0; i < rowCt; i++)
            {
                // Note: this gets complicated with an embedded list, as you can hit a single row, nested header, or a nested row

                // MAIN ROW

                if (p.Y >= y && p.Y < y + RowHeight)
                {
                    if (p.X < IconColWidth + -HScrollBar.Value)                         // "data" in x < 0 is hidden by scrollbar, too, but would be 0 or negative
                    {
                        rt.RowNo = i;
                        rt.Where = HitTestInfo.WhereEnum.ExpandIcon;

                        return rt;
                    }

                    int x = IconColWidth + -HScrollBar.Value;

                    for (int cx = 0; cx < Columns.Count; cx++)
                    {
                        if (p.X >= x && p.X < x + Columns[cx].Width)
                        {
                            rt.ColNo = cx;                                              // Columns all look the same in 2d for nested display, so this is okay
                            rt.RowNo = i;
                            rt.Where = HitTestInfo.WhereEnum.Item;

                            return rt;
                        }

                        x += Columns[cx].Width;
                    }

                    // A point to the right of the last column ends the search with Where still
                    // None.
                    return rt;
                }

                // nested header and rows, if any

                y += RowHeight;

                if (GetExpanded(i))
                {
                    // The nested header band is HeaderHeight+1 tall, matching the 1 pixel overlap
                    // Paint uses.
                    if (p.Y >= y && p.Y < y + HeaderHeight + 1)                         // A nested header
                    {
                        int x = IconColWidth + -HScrollBar.Value;

                        for (int cx = 0; cx < NestedColumns.Count; cx++)
                        {
                            if (p.X >= x && p.X < x + NestedColumns[cx].Width)
                            {
                                if (!ignoreResizeRange && cx > 0 && p.X < x + 5)
                                {
                                    rt.ColNo = cx - 1;
                                    rt.RowNo = i;
                                    rt.Where = HitTestInfo.WhereEnum.NestedHeaderResize;
                                    rt.IsNested = true;
                                }
                                else if (!ignoreResizeRange && p.X >= x + NestedColumns[cx].Width - 5)
                                {
                                    rt.ColNo = cx;

                                    rt.RowNo = i;
                                    rt.Where = HitTestInfo.WhereEnum.NestedHeaderResize;
                                    rt.IsNested = true;
                                }
                                else
                                {
                                    rt.ColNo = cx;
                                    rt.RowNo = i;
                                    rt.Where = HitTestInfo.WhereEnum.NestedHeaderItem;
                                    rt.IsNested = true;
                                }

                                return rt;
                            }
                            else if (!ignoreResizeRange && cx == NestedColumns.Count - 1 && p.X >= x && p.X < x + NestedColumns[cx].Width + 5)
                            {
                                rt.ColNo = cx;
                                rt.RowNo = i;
                                rt.Where = HitTestInfo.WhereEnum.NestedHeaderResize;
                                rt.IsNested = true;

                                return rt;
                            }

                            x += NestedColumns[cx].Width;
                        }
                    }

                    y += HeaderHeight + 1;

                    int nestedRowCt = GetNestedRowCount(i);

                    // Hits to the right of the nested columns keep scanning and end with Where
                    // None.
                    for (int ry = 0; ry < nestedRowCt; ry++)
                    {
                        if (p.Y >= y && p.Y < y + RowHeight)                            // A nested row
                        {
                            int x = IconColWidth + -HScrollBar.Value;

                            for (int cx = 0; cx < NestedColumns.Count; cx++)
                            {
                                if (p.X >= x && p.X < x + NestedColumns[cx].Width)
                                {
                                    rt.ColNo = cx;
                                    rt.RowNo = i;
                                    rt.NestedRowNo = ry;
                                    rt.Where = HitTestInfo.WhereEnum.NestedItem;
                                    rt.IsNested = true;

                                    return rt;
                                }

                                x += NestedColumns[cx].Width;
                            }
                        }

                        y += RowHeight;
                    }
                }
            }

            return rt;
        }

        private void CanvasCtl_Click(object sender, EventArgs e)                                        // Looking for double click, but mouse up gets called first then click for every single click, so we end up with user being forced out of edit modes
        {
        }

        /// <summary>
        /// Acts on PressedItem; callers invoke it only when the release hits the same element as
        /// the press. Header and expand clicks commit any open edit first, and a rejected commit
        /// cancels the click. A new sort column starts ascending; clicking the same column again
        /// flips direction.
        /// </summary>
        private void HandleClick()
        {
            if (PressedItem.Where == HitTestInfo.WhereEnum.HeaderItem)
            {
                if (IsEditMode())
                    if (!EndEditMode(commit: true))             // If a click puts us into edit mode, we're going to see how the change does, we don't assume we're going to succeed
                        return;

                if (SortCol == Columns[PressedItem.ColNo])
                    SortAscending = !SortAscending;
                else
                {
                    SortCol = Columns[PressedItem.ColNo];
                    SortAscending = true;
                }

                SortFunc(SortCol, SortAscending);

                CanvasCtl.Invalidate();
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.NestedHeaderItem)
            {
                if (IsEditMode())
                    if (!EndEditMode(commit: true))             // If a click puts us into edit mode, we're going to see how the change does, we don't assume we're going to succeed
                        return;

                if (NestedSortCol == NestedColumns[PressedItem.ColNo])
                    NestedSortAscending = !NestedSortAscending;
                else
                {
                    NestedSortCol = NestedColumns[PressedItem.ColNo];
                    NestedSortAscending = true;
                }

                NestedSortFunc(NestedSortCol, NestedSortAscending);

                CanvasCtl.Invalidate();
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.ExpandIcon)
            {
                if (IsEditMode())
                    if (!EndEditMode(commit: true))             // If a click puts us into edit mode, we're going to see how the change does, we don't assume we're going to succeed
                        return;

                ToggleExpanded(PressedItem.RowNo);            // This causes the parent to update the Expanded property in just this row of our items data, and re-inject it

                CanvasCtl.Invalidate();
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.Item)
            {
                // Only main rows are selected; nested items never change SelectedRow.
                if (SelectMode == SelectModeEnum.Row)
                    SelectedRow = PressedItem.RowNo;

                if (CanEditCell != null && CanEditCell(PressedItem.RowNo, Columns[PressedItem.ColNo]))
                    StartEditMode(PressedItem.RowNo, -1, PressedItem.ColNo);
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.NestedItem)
            {
                if (CanEditNestedCell != null && CanEditNestedCell(PressedItem.RowNo, PressedItem.NestedRowNo, NestedColumns[PressedItem.ColNo]))
                    StartEditMode(PressedItem.RowNo, PressedItem.NestedRowNo, PressedItem.ColNo);
            }
        }

        /// <summary>
        /// EventArgs has no location, so the cursor position is converted to canvas coordinates.
        /// Double-clicking a resize band sizes the column to fit its content. For nested columns
        /// only the clicked parent row's nested rows are measured.
        /// </summary>
        private void CanvasCtl_DoubleClick(object sender, EventArgs e)
        {
            if (IsEditMode())
                return;

            var screenPt = Cursor.Position;
            var hti = HitTest(CanvasCtl.PointToClient(screenPt));

            if (hti.Where == HitTestInfo.WhereEnum.HeaderResize)
            {
                Columns[hti.ColNo].Width = CalcMinColumnWidth(Columns[hti.ColNo], -1);
                return;
            }
            else if (hti.Where == HitTestInfo.WhereEnum.NestedHeaderResize)
                NestedColumns[hti.ColNo].Width = CalcMinColumnWidth(NestedColumns[hti.ColNo], hti.RowNo);
        }

        /// <summary>
        /// Width is the widest of the label and every cell string, plus room for the sort arrow on
        /// a sort column. It is never below HeaderResizeBarRange or MinColWidth. For example, a 40
        /// px label on a sort column with a 9 px arrow gives 51, and a 60 px cell raises that to
        /// 69.
        /// </summary>
        private int CalcMinColumnWidth(Column col, int mainRowNo)
        {
            int w = Math.Max(HeaderResizeBarRange, TextRenderer.MeasureText(col.Label, this.Font).Width);

            if (col == SortCol || col == NestedSortCol)
                w += SortArrowSize.Width + 2;

            int rowCt = mainRowNo == -1 ? GetRowCount() : GetNestedRowCount(mainRowNo);

            for (int ix = 0; ix < rowCt; ix++)
            {
                var rowData = mainRowNo == -1 ? GetRow(ix) : GetNestedRow(mainRowNo, ix);
                string strVal = GetCellString(rowData, col);
                w = Math.Max(w, TextRenderer.MeasureText(strVal, this.Font).Width + (col == SortCol || col == NestedSortCol ? SortArrowSize.Width : 0));
            }

            return Math.Max(w, MinColWidth);
        }

        /// <summary>
        /// Press becomes Move, and NestedPress becomes NestedMove, on the first real mouse
        /// movement. Resize states are entered directly by a press inside a resize band.
        /// </summary>
        enum DragStateEnum { None, Press, NestedPress, Move, NestedMove, Resize, NestedResize };

        private void CanvasCtl_MouseUp(object sender, MouseEventArgs e)
        {
            if (DragState != DragStateEnum.None)
            {
                if (DragState == DragStateEnum.Move || DragState == DragStateEnum.NestedMove)            // Move is pressing on header and still in column
                {
                    // DestDragColNo is an insertion slot from 0 to Count, and -1 means no valid
                    // drop target. Moving right lands the column at DestDragColNo-1; moving left
                    // lands it at DestDragColNo.
                    if (DestDragColNo >= 0)
                    {
                        // Keeps the open editor on the column it was editing, when that column
                        // moves within the editor's own level.
                        if (DestDragColNo != SrcDragColNo && IsEditMode() && SrcDragColNo == EditModeColNo)
                            if ((EditModeNestedRowNo == -1 && DragState == DragStateEnum.Move) || (EditModeNestedRowNo != -1 && DragState == DragStateEnum.NestedMove))
                                EditModeColNo = DestDragColNo < SrcDragColNo ? DestDragColNo : DestDragColNo - 1;

                        var cols = DragState == DragStateEnum.Move ? Columns : NestedColumns;

                        // Inserting before removing keeps SrcDragColNo valid. For A B C D, src 0
                        // and dest 3 gives A B C A D, then B C A D. A dest of src or src+1 leaves
                        // the order unchanged.
                        if (DestDragColNo > SrcDragColNo)
                        {
                            if (DestDragColNo == cols.Count)
                                cols.Add(cols[SrcDragColNo]);
                            else
                                cols.Insert(DestDragColNo, cols[SrcDragColNo]);

                            cols.RemoveAt(SrcDragColNo);
                        }
                        else if (DestDragColNo < SrcDragColNo)
                        {
                            cols.Insert(DestDragColNo, cols[SrcDragColNo]);
                            cols.RemoveAt(SrcDragColNo + 1);
                        }
                    }
                }
                else
                {
                    // Presses that never turned into a move, including resizes, fall back to click
                    // handling; HandleClick ignores resize hits.
                    var phti = HitTest(e.Location);

                    if (phti.Equals(PressedItem))
                        HandleClick();
                }

                CanvasCtl.Capture = false;                                          // Release the mouse; otherwise you can't catch the next CanvasCtl_MouseDown for the same object as prior CanvasCtl_MouseUp because other controls think you are still moving around with the mouse down
                SrcDragColNo = DestDragColNo = -1;
                DragState = DragStateEnum.None;
                CanvasCtl.Invalidate();
            }
            else
            {
                var hti = HitTest(e.Location);

                if (hti.Equals(PressedItem))
                    HandleClick();
            }
        }

        private HitTestInfo PressedItem = HitTestInfo.None;

        /// <summary>
        /// Focusing the canvas takes focus from an open editor, and its LostFocus handler then
        /// commits or ends the edit before this press is handled.
        /// </summary>
        private void CanvasCtl_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownLoc = e.Location;
            CanvasCtl.Focus();

            PressedItem = HitTest(e.Location, ignoreResizeRange: false);

            if (PressedItem.Where == HitTestInfo.WhereEnum.HeaderItem)
            {
                DragState = DragStateEnum.Press;
                SrcDragColNo = PressedItem.ColNo;
                SetHeaderState(PressedItem, isNested: false);
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.NestedHeaderItem)
            {
                DragState = DragStateEnum.NestedPress;
                SrcDragColNo = PressedItem.ColNo;
                SetHeaderState(PressedItem, isNested: true);
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.HeaderResize)
            {
                DragState = DragStateEnum.Resize;
                SrcDragColNo = PressedItem.ColNo;
                SetHeaderState(PressedItem, isNested: false);
            }
            else if (PressedItem.Where == HitTestInfo.WhereEnum.NestedHeaderResize)
            {
                DragState = DragStateEnum.NestedResize;
                SrcDragColNo = PressedItem.ColNo;
                SetHeaderState(PressedItem, isNested: true);
            }
        }

        private void CanvasCtl_MouseMove(object sender, MouseEventArgs e)
        {
            // A move reported at the press point is ignored, so a plain click does not turn Press
            // into Move. The stored point is then cleared, so returning to it later still counts
            // as movement.
            if (e.Location == MouseDownLoc)
                return;
            else
                MouseDownLoc.X = MouseDownLoc.Y = 0;

            var hti = HitTest(e.Location);

            if (DragState == DragStateEnum.Press)
                DragState = DragStateEnum.Move;
            else if (DragState == DragStateEnum.NestedPress)
                DragState = DragStateEnum.NestedMove;
            else if (e.Button == MouseButtons.None)
            {
                if (hti.Where == HitTestInfo.WhereEnum.HeaderResize || hti.Where == HitTestInfo.WhereEnum.NestedHeaderResize)
                    CanvasCtl.Cursor = Cursors.VSplit;
                else
                    CanvasCtl.Cursor = Cursors.Default;
            }

            if (DragState == DragStateEnum.Move || DragState == DragStateEnum.NestedMove)
            {
                int destDragColNo = -1;
                hti = HitTest(e.Location, true);                                     // Hit test, ignore resize header colWidth rgn (ie., if you are on the left two pixels of header, header item is considered what you're hitting: ..keeps messing up column exchange)

                // Only a header of the dragged level is a drop target; anywhere else gives -1, and
                // the release then changes nothing.
                if ((DragState == DragStateEnum.Move && hti.Where == HitTestInfo.WhereEnum.HeaderItem) || (DragState == DragStateEnum.NestedMove && hti.Where == HitTestInfo.WhereEnum.NestedHeaderItem))
                {
                    var cols = hti.Where == HitTestInfo.WhereEnum.HeaderItem ? Columns : NestedColumns;
                    var x = GetColumnX(cols, hti.ColNo) - HScrollBar.Value;

                    // The left half of a header drops before it, the right half after it. For a
                    // column at x 100 with width 80, e.X 139 gives ColNo and 140 gives ColNo+1.
                    if (e.X < x + cols[hti.ColNo].Width / 2)
                        destDragColNo = hti.ColNo;
                    else
                        destDragColNo = hti.ColNo + 1;
                }

                if (destDragColNo != DestDragColNo)
                {
                    DestDragColNo = destDragColNo;
                    CanvasCtl.Invalidate();
                }
            }
            else if (DragState == DragStateEnum.Resize || DragState == DragStateEnum.NestedResize)
            {
                var cols = DragState == DragStateEnum.Resize ? Columns : NestedColumns;
                // The right edge follows the cursor, and +1 counts the pixel under it. A column
                // starting at 100 with the cursor at 179 gets width 80.
                var w = e.X - (GetColumnX(cols, SrcDragColNo) - HScrollBar.Value) + 1;

                // Widths at or below MinColWidth are ignored, so the column keeps its last
                // accepted width.
                if (w > MinColWidth)
                {
                    cols[SrcDragColNo].Width = w;
                    CanvasCtl.Invalidate();
                }
            }

            // Both levels are updated on every move, because a hover can leave one level's header
            // and enter the other's.
            SetHeaderState(hti, false);
            SetHeaderState(hti, true);
        }

        /// <summary>
        /// One standard wheel notch (Delta 120) divides to 3 rows. With RowHeight 19 that scrolls
        /// 57 pixels. Deltas smaller than 40 scroll nothing.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            const int rowDivisor = 40;

            var newValue = VScrollBar.Value - ((e.Delta / rowDivisor) * RowHeight);

            // Maximum - LargeChange + 1 is the largest value the scroll bar itself allows, so the
            // wheel stops where dragging the thumb would.
            if (newValue < 0)
                newValue = 0;                           // Bottoms out as 0, which is already minimum for NestedGrid
            else if (newValue > VScrollBar.Maximum - VScrollBar.LargeChange)
                newValue = VScrollBar.Maximum - VScrollBar.LargeChange + 1;

            VScrollBar.Value = Math.Max(VScrollBar.Minimum, Math.Min(VScrollBar.Maximum, newValue));
        }

        private void OnScroll(object sender, EventArgs e)
        {
            // Refresh paints immediately, and Paint is what moves the editor along with its cell.
            CanvasCtl.Refresh();                                                // In case we're in edit mode, we want the textbox to scroll with the cell
        }

        /// <summary>
        /// With HeaderHeight 21 and the editor at Y 15, heightOff is 7, so the top 7 rows of the
        /// editor, the part lying under the header and its border line, are clipped away.
        /// </summary>
        private void SetEditCtlRegion()
        {
            // Limit editing to the current canvas area.  Otherwise you end up editing cells behind the header that are invisible to the user.

            var heightOff = HeaderHeight - EditCtl.Location.Y + 1;

            EditCtl.Region?.Dispose();
            if (heightOff > 0)
            {
                var rgn = new Rectangle(0, 0, EditCtl.Width, EditCtl.Height);

                rgn.Y += heightOff;
                rgn.Height -= heightOff;

                EditCtl.Region = new Region(rgn);
            }
            else
                EditCtl.Region = null;
        }

        private TextBox EditCtl;
        /// <summary>
        /// EditModeRowNo of -1 alone means no edit is open; all three indices are set and reset
        /// together.
        /// </summary>
        private int EditModeRowNo = -1;
        private int EditModeNestedRowNo = -1;
        private int EditModeColNo = -1;

        /// <summary>
        /// An open edit on another cell is committed first. If that commit is rejected, the new
        /// edit does not start and the old editor stays open.
        /// </summary>
        private void StartEditMode(int rowNo, int nestedRowNo, int colNo)
        {
            // If we're in edit mode on another cell, stop that cell first

            if (IsEditMode())
                if (!EndEditMode(commit: true))             // Edit of pre-existing cell failed, do not put user into edit mode for a different cell
                    return;

            var rowData = nestedRowNo == -1 ? GetRow(rowNo) : GetNestedRow(rowNo, nestedRowNo);
            var cols = nestedRowNo == -1 ? Columns : NestedColumns;

            EditModeRowNo = rowNo;
            EditModeNestedRowNo = nestedRowNo;
            EditModeColNo = colNo;

            // The editor starts with the same formatted string the cell displays.
            EditCtl.Text = GetCellString(rowData, cols[colNo]);

            var cr = GetCellRect(rowNo, nestedRowNo, colNo);
            EditCtl.Bounds = cr;

            SetEditCtlRegion();

            EditCtl.Visible = true;
            EditCtl.Focus();
            EditCtl.SelectAll();
        }

        /// <summary>
        /// Find first cell that can be edited in a row.  If none found move to next row, check each cell.  Continue until last cell in last row has been checked.
        /// </summary>
        private void StartEditModeNextCell(int rowNo, int nestedRowNo, int colNo)
        {
            Func<bool> nextRow = () =>
            {
                if (GetExpanded(rowNo))
                {
                    ++nestedRowNo;
                    if (nestedRowNo >= GetNestedRowCount(rowNo))
                    {
                        nestedRowNo = -1;
                        ++rowNo;
                    }
                }
                else
                {
                    ++rowNo;
                    nestedRowNo = -1;
                }

                if (rowNo >= GetRowCount())                          // This is the last cell.  There are no cells after this.  This is the end of all cells.
                    return false;
                else
                    return true;
            };

            Func<bool> nextCell = () =>
            {
                ++colNo;
                var cols = nestedRowNo == -1 ? Columns : NestedColumns;

                // colNo is reset to 0 before moving rows, so the first column of the new row is
                // the next candidate checked.
                if (colNo >= cols.Count)                                       // No more columns, so next row
                {
                    colNo = 0;
                    return nextRow();
                }
                else
                    return true;
            };

            // Go forward, possibly wrapping around to next row, until a Can Edit cell Is Found

            do
            {
                if (!nextCell())
                    return;
            }
            while (nestedRowNo == -1 ? !CanEditCell(rowNo, Columns[colNo]) :
                                        !CanEditNestedCell(rowNo, nestedRowNo, NestedColumns[colNo]));

            ScrollIntoView(rowNo, nestedRowNo, colNo);
            StartEditMode(rowNo, nestedRowNo, colNo);
        }

        // If a main column is chosen that is outside view (vertical scrolling), brings down vertical scrollbar to bring off view rows back toward top
        private void ScrollIntoView(int rowNo, int nestedRowNo, int colNo)
        {
            // Note: not dealing with horizontal scrolling, since both nested and main rows must have same values for their columns to make a flat DataGridView

            var cr = GetCellRect(rowNo, nestedRowNo, colNo);

            while (VScrollBar.Value < VScrollBar.Maximum && cr.Y + EditCtl.Height > CanvasCtl.Bottom)
            {
                VScrollBar.Value++;
                cr = GetCellRect(rowNo, nestedRowNo, colNo);
            }

            while (VScrollBar.Value > VScrollBar.Minimum && cr.Y < HeaderHeight)
            {
                VScrollBar.Value--;
                cr = GetCellRect(rowNo, nestedRowNo, colNo);
            }
        }

        private bool EndEditMode_Recurse = false;

        /// <summary>
        /// Returns false only when the host rejects a commit; the editor then stays open with the
        /// user's text. While the guard flag is set, re-entrant calls from focus changes return
        /// true without touching edit state.
        /// </summary>
        private bool EndEditMode(bool commit)
        {
            if (EndEditMode_Recurse)
                return true;                                    // Sometimes EndEditMode will cause OnLostFocus to be called, which causes EndEditMode, which causes OnLostFocus, etc.

            using (new ScopeExit(() => EndEditMode_Recurse = true, () => EndEditMode_Recurse = false))
            {
                if (!IsEditMode())
                    return true;

                if (commit)                                                 // EndEditMode called with commit=true when Enter or Tab is hit, or when clicking elsewhere in the grid
                {
                    if (EditModeNestedRowNo == -1 && !CommitCell(EditModeRowNo, Columns[EditModeColNo], EditCtl.Text))
                        return false;

                    if (EditModeNestedRowNo != -1 && !CommitNestedCell(EditModeRowNo, EditModeNestedRowNo, NestedColumns[EditModeColNo], EditCtl.Text))
                        return false;
                }

                EditCtl.Visible = false;
                // Reset before Refresh, so Paint no longer positions the hidden editor.
                EditModeRowNo = EditModeNestedRowNo = EditModeColNo = -1;

                CanvasCtl.Refresh();

                return true;
            }
        }

        private bool IsEditMode() { return EditModeRowNo != -1; }

        /// <summary>
        /// Returns the unscrolled left edge, including the icon column. colNo may equal Count,
        /// which gives the right edge of the last column and is how the drop bar is placed after
        /// it. With IconColWidth 26 and widths 100 and 80, colNo 2 gives 206.
        /// </summary>
        private int GetColumnX(List<Column> columns, int colNo)
        {
            int x = IconColWidth;

            for (int i = 1; i <= colNo; i++)
                x += columns[i - 1].Width;

            return x;
        }

        private int SrcDragColNo = -1;
        private int DestDragColNo = -1;

        private DragStateEnum DragState = DragStateEnum.None;

        private void CanvasCtl_MouseLeave(object sender, EventArgs e)
        {
            // While dragging, the source header keeps its pressed or hot look even when the mouse
            // leaves the canvas.
            if (DragState == DragStateEnum.None)
            {
                SetHeaderState(HitTestInfo.None, isNested: false);
                SetHeaderState(HitTestInfo.None, isNested: true);
            }
        }

        /// <summary>
        /// During a drag, only the source column of the dragged level is lit: Hot for a resize,
        /// Pressed for a press or move. Otherwise the column under the mouse is Hot. A main header
        /// hit has RowNo -1 and a nested header hit has the parent row, which is how the two levels
        /// are told apart. Every expanded row shares the NestedColumns objects, so a nested
        /// highlight shows in all nested headers.
        /// </summary>
        private void SetHeaderState(HitTestInfo hti, bool isNested)
        {
            var cols = isNested ? NestedColumns : Columns;
            bool someStateChanged = false;

            for (int i = 0; i < cols.Count; i++)
            {
                Column.HeaderStateEnum state = Column.HeaderStateEnum.Normal;

                if (DragState != DragStateEnum.None)
                {
                    if (SrcDragColNo == i && !isNested && (DragState == DragStateEnum.Move || DragState == DragStateEnum.Press || DragState == DragStateEnum.Resize))
                        state = DragState == DragStateEnum.Resize ? Column.HeaderStateEnum.Hot : Column.HeaderStateEnum.Pressed;
                    else if (SrcDragColNo == i && isNested && (DragState == DragStateEnum.NestedMove || DragState == DragStateEnum.NestedPress || DragState == DragStateEnum.NestedResize))
                        state = DragState == DragStateEnum.NestedResize ? Column.HeaderStateEnum.Hot : Column.HeaderStateEnum.Pressed;
                }
                else
                {
                    if (hti.ColNo == i && isNested && hti.RowNo != -1 && (DragState == DragStateEnum.NestedPress || DragState == DragStateEnum.NestedMove))
                        state = Column.HeaderStateEnum.Pressed;
                    else if (hti.ColNo == i && !isNested && hti.RowNo == -1 && (DragState == DragStateEnum.Press || DragState == DragStateEnum.Move))
                        state = Column.HeaderStateEnum.Pressed;
                    else if (hti.ColNo == i && isNested && hti.RowNo != -1 && (hti.Where == HitTestInfo.WhereEnum.NestedHeaderItem || hti.Where == HitTestInfo.WhereEnum.NestedHeaderResize))
                        state = Column.HeaderStateEnum.Hot;
                    else if (hti.ColNo == i && !isNested && hti.RowNo == -1 && (hti.Where == HitTestInfo.WhereEnum.HeaderItem || hti.Where == HitTestInfo.WhereEnum.HeaderResize))
                        state = Column.HeaderStateEnum.Hot;
                }

                if (cols[i].HeaderState != state)
                {
                    cols[i].HeaderState = state;
                    someStateChanged = true;
                }
            }

            // Invalidates only on a real change, so a plain mouse move causes no repaint.
            if (someStateChanged)
                CanvasCtl.Invalidate();            
        }

        private HeaderRenderer HeaderRend = new HeaderRenderer();

        private Size ContentSize = new Size(0, 0);

        private Pen HeaderDragBarPen = new Pen(Color.Black, HeaderBarWidth);
        private Pen GridLinePen = new Pen(Color.FromArgb(160, 160, 160));
        /// <summary>
        /// System colors are read once, at construction.
        /// </summary>
        private Brush HighlightBrush = new SolidBrush(RgbToColor(GetSysColor(COLOR_HIGHLIGHT)));
        private Brush WindowBrush = new SolidBrush(RgbToColor(GetSysColor(COLOR_WINDOW)));

        /// <summary>
        /// Nested widths count only when at least one row is expanded. They are the same for every
        /// row, so the first expanded row settles the result.
        /// </summary>
        private int CalcContentWidth()
        {
            int ctWidth = IconColWidth;

            foreach (var c in Columns)
                ctWidth += c.Width;

            int rowCt = GetRowCount();

            for (int rowIx = 0; rowIx < rowCt; rowIx++)
            {
                if (GetExpanded(rowIx))
                {
                    int nestedCtWidth = IconColWidth;

                    foreach (var c in NestedColumns)
                        nestedCtWidth += c.Width;

                    return Math.Max(ctWidth, nestedCtWidth);
                }
            }

            return ctWidth;
        }

        protected const int COLOR_WINDOW = 5;
        protected const int COLOR_WINDOWTEXT = 8;
        protected const int COLOR_HIGHLIGHT = 13;
        protected const int COLOR_HIGHLIGHTTEXT = 14;
        protected const int COLOR_BTNFACE = 15;
        protected const int COLOR_BTNSHADOW = 16;
        protected const int COLOR_BTNHIGHLIGHT = 20;

        /// <summary>
        /// Returns null for a missing row or a null value, and nothing is drawn for it. A member
        /// the row lacks shows as "?Type:Member". A string Formatter becomes a format spec, so "N2"
        /// formats through "{0:N2}". Only a delegate of exactly type Func&lt;object, string&gt; is
        /// called; any other Formatter falls back to ToString.
        /// </summary>
        private string GetCellString(object rowData, Column col)
        {
            if (rowData == null)
                return null;

            if (!rowData.HasMember(col.DataMemberName))
                return "?" + rowData.GetType().Name + ":" + col.DataMemberName;

            var val = rowData.Get(col.DataMemberName);

            if (val == null)
                return null;

            string str;

            if (col.Formatter != null && col.Formatter.GetType() == typeof(String))             // string?
                str = String.Format("{0:" + (string)col.Formatter + "}", val);
            else if (col.Formatter != null && col.Formatter.GetType() == typeof(Func<object, string>))      // Func<Object, String>?
                str = (col.Formatter as Func<object, string>)(val);                         // Formatter can't return null
            else
                str = val.ToString();

            return str;
        }

        private void DrawHeader(Graphics g, int y, List<Column> cols, bool isNested)
        {
            // Headers lying wholly above or below the canvas are skipped.
            if (y >= CanvasCtl.Bottom || y + HeaderHeight < 0)
                return;

            int x;

            if (isNested)
                x = -HScrollBar.Value + IconColWidth;
            else
                x = -HScrollBar.Value;

            Rectangle r = new Rectangle(x, y, IconColWidth, HeaderHeight + 1);      // 1px overlap between parent header and nested header

            // Only the main header paints the cell above the icon column; nested headers start at
            // the data columns.
            if (!isNested)
                HeaderRend.DrawBackground(g, r, Column.HeaderStateEnum.Normal);

            r.X = -HScrollBar.Value + IconColWidth;

            for (int i = 0; i < cols.Count; i++)
            {
                r.Width = cols[i].Width;

                if (r.Right > 0 && r.Left < CanvasCtl.Right)
                {
                    HeaderRend.DrawBackground(g, r, cols[i].HeaderState);

                    bool isSortCol = (!isNested && cols[i] == SortCol) || (isNested && cols[i] == NestedSortCol);
                    Size sortArrowSz = isSortCol ? SortArrowSize : new Size(0, 0);
                    TextFormatFlags flags = (TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    // Measured against the column width minus the arrow, so the ellipsis leaves
                    // room for the arrow.
                    int textWidth = TextRenderer.MeasureText(g, cols[i].Label, this.Font, new Size(cols[i].Width - sortArrowSz.Width, r.Height), flags).Width;

                    var tR = r;
                    tR.Width = textWidth;

                    if (cols[i].Just == Column.JustEnum.Right)
                        tR.X += (cols[i].Width - tR.Width - (sortArrowSz.Width + 2));         // + 2 cos TEFF.Right leaves off last two pixels?
                    else if (cols[i].Just == Column.JustEnum.Center)
                        tR.X += (cols[i].Width - tR.Width - sortArrowSz.Width) / 2;

                    TextRenderer.DrawText(g, cols[i].Label, this.Font, tR, this.ForeColor, flags);

                    if (isSortCol)
                    {
                        Rectangle sR = new Rectangle(tR.Right, tR.Y, sortArrowSz.Width, r.Height);

                        HeaderRend.DrawSortArrow(g, sR, isNested ? NestedSortAscending : SortAscending);
                    }
                }

                r.X += cols[i].Width;
            }

            // +1 covers the last pixel column, so the area right of the final header is filled to
            // the canvas edge.
            r.Width = CanvasCtl.Right - r.X + 1;

            if (r.Width > 0)
                g.FillRectangle(WindowBrush, r);

            // Spans from the header's start to the right edge of its last column.
            r.Width = r.X - x - 1;
            r.X = x;

            HeaderRend.Outline(g, r);

            // After header, if dragging, show a change column exchange feedback graphic

            if (DestDragColNo >= 0)
            {
                if ((isNested && DragState == DragStateEnum.NestedMove) || (!isNested && DragState == DragStateEnum.Move))
                {
                    int barX = GetColumnX(cols, DestDragColNo) - HScrollBar.Value;
                    g.DrawLine(HeaderDragBarPen, barX, r.Y, barX, r.Bottom - 1);
                }
            }
        }

        private void DrawDataRow(Graphics g, int y, List<Column> cols, int rowIx, int nestedRowIx, bool isSelectedRow, bool isExpandedRow, bool isNestedGrid, bool isLastRow)
        {
            // Expand/collapse icon column

            var r = new Rectangle(0, y, 0, RowHeight);
            
            if (!isNestedGrid)
            {
                r.X = -HScrollBar.Value;
                r.Width = IconColWidth;

                HeaderRend.DrawExpandIcon(g, r, isExpandedRow);
            }

            r.X = -HScrollBar.Value + IconColWidth;

            for (int i = 0; i < cols.Count; i++)
            {
                r.Width = cols[i].Width;

                // The host brush is asked for only on unselected rows, so the selection highlight
                // always wins over it.
                var altBrush = !isSelectedRow && GetCellBrush != null ? GetCellBrush(rowIx, nestedRowIx, cols[i]) : null;

                if (altBrush != null)
                    g.FillRectangle(altBrush, new Rectangle(r.X, r.Y + 1, r.Width, r.Height - 1));
                else if (isSelectedRow)
                    g.FillRectangle(HighlightBrush, new Rectangle(r.X, r.Y + 1, r.Width, r.Height - 1));

                var rowData = isNestedGrid ? GetNestedRow(rowIx, nestedRowIx) : GetRow(rowIx);
                var strVal = GetCellString(rowData, cols[i]);

                if (strVal != null)
                {
                    TextFormatFlags flags = (TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

                    if (cols[i].Just == Column.JustEnum.Right)
                        flags |= TextFormatFlags.Right;
                    else if (cols[i].Just == Column.JustEnum.Center)
                        flags |= TextFormatFlags.HorizontalCenter;
                    else
                        flags |= TextFormatFlags.Default;                                                   // Left is default

                    TextRenderer.DrawText(g, strVal, this.Font, r, RgbToColor(GetSysColor(isSelectedRow ? COLOR_HIGHLIGHTTEXT : COLOR_WINDOWTEXT)), Color.Transparent, flags);
                }

                // The divider sits on the cell's last pixel column, inside its width.
                g.DrawLine(GridLinePen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);

                r.X += cols[i].Width;
            }

            g.DrawLine(isNestedGrid ? Pens.Gray : GridLinePen, -HScrollBar.Value + IconColWidth - 1, r.Top, -HScrollBar.Value + IconColWidth - 1, r.Bottom);
            // Main rows run the bottom line under the expand icon as well; nested rows start it at
            // their first data column.
            g.DrawLine(GridLinePen, -HScrollBar.Value + (isNestedGrid ? IconColWidth : 0), y + RowHeight, r.X - 1, y + RowHeight);        // Extend bottom line behind expand icon

            if (rowIx > 0 && nestedRowIx == -1)                                     // Draw a top line in every row; it will overwrite the bottom line of prior row but not top so you get a nice full row border
                g.DrawLine(GridLinePen, -HScrollBar.Value, y, r.X - 1, y);
        }

        /// <summary>
        /// Measured at the start of every Paint and 0 until the first paint. Hit testing, cell
        /// rectangles and editing all use the last painted values.
        /// </summary>
        private int HeaderHeight = 0;
        private int RowHeight = 0;
        private int IconColWidth = 0;
        private Size SortArrowSize = new Size();

        private bool SortAscending = true;
        private Column SortCol = null;

        private bool NestedSortAscending = true;
        private Column NestedSortCol = null;

        private int _SelectedRow = -1;

        const int HeaderHeightPadding = 4;
        const int HeaderResizeBarRange = 10;
        const int HeaderBarWidth = 3;

        const int RowHeightPadding = 3;

        private Point MouseDownLoc = new Point();

        private int MinColWidth;

        /// <summary>
        /// Rows are drawn first and the main header last, so the header covers rows scrolled
        /// beneath it. Content size and scroll ranges are updated here, then the open editor is
        /// moved onto its cell.
        /// </summary>
        private void CanvasCtl_Paint(object sender, PaintEventArgs e)
        {
            // Icon width plus a 10 pixel margin; a 16 pixel glyph gives 26.
            IconColWidth = HeaderRend.GetExpandIconSize(e.Graphics).Width + HeaderResizeBarRange;
            SortArrowSize = HeaderRend.GetSortArrowSize(e.Graphics);

            // The narrowest column still fits one wide character, an ellipsis and a sort arrow.
            var minTextColSz = TextRenderer.MeasureText(e.Graphics, "W...", this.Font);
            MinColWidth = minTextColSz.Width + SortArrowSize.Width;

            int itemTextHeight = minTextColSz.Height;
            // A text height of 13 gives RowHeight 19 and HeaderHeight 21.
            RowHeight = itemTextHeight + RowHeightPadding * 2;           // ItemTextHeight has some extra vertical padding pixel
            HeaderHeight = itemTextHeight + HeaderHeightPadding * 2;     // No extra padding due to font rendering; we have to whip up header text height based only on its font...

            e.Graphics.FillRectangle(WindowBrush, 0, HeaderHeight, CanvasCtl.Width, CanvasCtl.Height - HeaderHeight);

            int ctWidth = CalcContentWidth();
            int y = HeaderHeight;

            int rowCt = GetRowCount();

            // Clears a selection left beyond a shrunken row list. The setter raises
            // SelectionChanged from inside Paint.
            if (SelectedRow >= rowCt)
                SelectedRow = -1;

            for (int i = 0; i < rowCt; i++)
            {
                DrawDataRow(e.Graphics, -VScrollBar.Value + y, Columns, i, -1, (SelectMode == SelectModeEnum.Row && i == SelectedRow), GetExpanded(i), false, i == rowCt - 1);
                y += RowHeight;

                if (GetExpanded(i))
                {
                    DrawHeader(e.Graphics, -VScrollBar.Value + y + 1, NestedColumns, isNested: true);            // 1px overlap stops ugly grid lines
                
                    y += HeaderHeight + 1;

                    int nestedRowCt = GetNestedRowCount(i);

                    for (int nestedRowIx = 0; nestedRowIx < nestedRowCt; nestedRowIx++)
                    {
                        DrawDataRow(e.Graphics, -VScrollBar.Value + y, NestedColumns, i, nestedRowIx, false, false, isNestedGrid: true, isLastRow: nestedRowIx == nestedRowCt - 1);
                        y += RowHeight;
                    }
                }
            }

            // +1 leaves room for the last row's bottom grid line.
            y += 1;

            DrawHeader(e.Graphics, 0, Columns, isNested: false);

            ContentSize.Width = ctWidth;
            ContentSize.Height = y;

            ConfigureScrollbars();

            if (IsEditMode())
            {
                var cr = GetCellRect(EditModeRowNo, EditModeNestedRowNo, EditModeColNo);
                EditCtl.Bounds = cr;
                SetEditCtlRegion();
            }
        }

        /// <summary>
        /// The scroll bar's largest reachable Value is Maximum - LargeChange + 1. With content 500
        /// high and client 200, that is 300, which puts the content bottom at the view bottom.
        /// LargeChange reads back no larger than the scroll range, so the bound never drops below 0
        /// when the content is shorter than the view.
        /// </summary>
        private void ConfigureScrollbars()
        {
            var wth = CanvasCtl.ClientSize.Width;
            var hth = CanvasCtl.ClientSize.Height;

            HScrollBar.Maximum = Math.Max(0, ContentSize.Width - 1);
            HScrollBar.LargeChange = Math.Max(0, wth);
            if (HScrollBar.Value > HScrollBar.Maximum - HScrollBar.LargeChange + 1)
                HScrollBar.Value = HScrollBar.Maximum - HScrollBar.LargeChange + 1;

            VScrollBar.Maximum = Math.Max(0, ContentSize.Height - 1);
            VScrollBar.LargeChange = Math.Max(0, hth);
            if (VScrollBar.Value > VScrollBar.Maximum - VScrollBar.LargeChange + 1)
                VScrollBar.Value = VScrollBar.Maximum - VScrollBar.LargeChange + 1;
        }

        /// <summary>
        /// Visual mode needs every themed renderer; if any of them fails to construct, buttons are
        /// drawn instead. Oldschool mode is entered only through ForceOldschool, which also creates
        /// the pens and brush that mode needs.
        /// </summary>
        internal class HeaderRenderer : IDisposable
        {
            enum StyleModeEnum { Visual, NonVisual, Oldschool }

            private StyleModeEnum StyleMode;

            private VisualStyleRenderer NormalHeaderRender;
            private VisualStyleRenderer HotHeaderRender;
            private VisualStyleRenderer PressedHeaderRender;

            private VisualStyleRenderer SortAscHeaderRender;
            private VisualStyleRenderer SortDescHeaderRender;

            private VisualStyleRenderer CollapsedIconRenderer;
            private VisualStyleRenderer ExpandedIconRenderer;

            private Pen ButtonShadowPen;
            private Pen ButtonHighlightPen;
            private Brush ButtonFaceBrush;

            internal HeaderRenderer()
            {
                // VSRender may require several styles on top of .manifest to be in effect for VisualStyleRenderer for them to be successfully constructed

                try
                {
                    NormalHeaderRender = new VisualStyleRenderer(VisualStyleElement.Header.Item.Normal);
                    HotHeaderRender = new VisualStyleRenderer(VisualStyleElement.Header.Item.Hot);
                    PressedHeaderRender = new VisualStyleRenderer(VisualStyleElement.Header.Item.Pressed);

                    SortAscHeaderRender = new VisualStyleRenderer(VisualStyleElement.Header.SortArrow.SortedUp);
                    SortDescHeaderRender = new VisualStyleRenderer(VisualStyleElement.Header.SortArrow.SortedDown);

                    CollapsedIconRenderer = new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Closed);
                    ExpandedIconRenderer = new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Opened);

                    StyleMode = StyleModeEnum.Visual;
                }
                catch (Exception)
                {
                    StyleMode = StyleModeEnum.NonVisual;
                }
            }

            public void Dispose()
            {
                if (ButtonShadowPen != null)
                {
                    ButtonShadowPen.Dispose();
                    ButtonHighlightPen.Dispose();
                    ButtonFaceBrush.Dispose();
                    ButtonShadowPen = null;
                }
            }

            internal void ForceOldschool()
            {
                StyleMode = StyleModeEnum.Oldschool;

                ButtonShadowPen = new Pen(RgbToColor(GetSysColor(COLOR_BTNSHADOW)));
                ButtonHighlightPen = new Pen(RgbToColor(GetSysColor(COLOR_BTNHIGHLIGHT)));
                ButtonFaceBrush = new SolidBrush(RgbToColor(GetSysColor(COLOR_BTNFACE)));
            }

            private VisualStyleRenderer GetHeaderRender(Column.HeaderStateEnum state)
            {
                if (state == Column.HeaderStateEnum.Hot)
                    return HotHeaderRender;
                else if (state == Column.HeaderStateEnum.Pressed)
                    return PressedHeaderRender;
                else
                    return NormalHeaderRender;
            }

            internal void DrawBackground(Graphics g, Rectangle rect, Column.HeaderStateEnum state)
            {
                if (StyleMode == StyleModeEnum.Visual)
                    GetHeaderRender(state).DrawBackground(g, rect);
                else if (StyleMode == StyleModeEnum.NonVisual)
                {
                    PushButtonState bState = state == Column.HeaderStateEnum.Pressed ? PushButtonState.Pressed :
                                         state == Column.HeaderStateEnum.Hot ? PushButtonState.Hot :
                                         PushButtonState.Normal;

                    ButtonRenderer.DrawButton(g, rect, bState);
                }
                else
                {
                    // Line end points are inclusive, so the rectangle is shrunk by one to keep the
                    // bevel inside it.
                    rect.Width--;
                    rect.Height--;
                    g.DrawLine(Pens.Black, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                    g.DrawLine(Pens.Black, rect.Right, rect.Bottom, rect.Right, rect.Top);

                    g.DrawLine(ButtonShadowPen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    g.DrawLine(ButtonShadowPen, rect.Right - 1, rect.Bottom - 1, rect.Right - 1, rect.Top);

                    g.DrawLine(ButtonHighlightPen, rect.Left, rect.Bottom - 2, rect.Left, rect.Top);
                    g.DrawLine(ButtonHighlightPen, rect.Left, rect.Top, rect.Right - 1, rect.Top);

                    // The face fill is inset to sit inside the highlight and shadow lines.
                    rect.X++;
                    rect.Y++;

                    rect.Width -= 2;
                    rect.Height -= 2;

                    g.FillRectangle(ButtonFaceBrush, rect);
                }
            }

            internal void DrawSortArrow(Graphics g, Rectangle rect, Boolean isAscending)
            {
                if (StyleMode == StyleModeEnum.Visual)
                    (isAscending ? SortAscHeaderRender : SortDescHeaderRender).DrawBackground(g, rect);
                else
                {
                    Image img = isAscending ? Resources.SortAsc : Resources.SortDesc;

                    CenterRect(ref rect, img);

                    g.DrawImage(img, rect);
                }
            }

            internal void DrawExpandIcon(Graphics g, Rectangle rect, Boolean isExpanded)
            {
                if (StyleMode == StyleModeEnum.Visual)
                    (isExpanded ? ExpandedIconRenderer : CollapsedIconRenderer).DrawBackground(g, rect);
                else
                {
                    Image img = isExpanded ? Resources.ExpandedTreeNode : Resources.CollapsedTreeNode;

                    CenterRect(ref rect, img);

                    g.DrawImage(img, rect);
                }
            }

            internal void Outline(Graphics g, Rectangle rect)
            {
                // Etched edges go on the left, top and bottom; column backgrounds supply the right
                // side.
                if (StyleMode == StyleModeEnum.Visual)
                    NormalHeaderRender.DrawEdge(g, rect, Edges.Left | Edges.Top | Edges.Bottom, EdgeStyle.Etched, EdgeEffects.None);
                else
                {
                    rect.Height--;
                    g.DrawLine(Pens.Black, rect.X, rect.Y, rect.Right, rect.Y);
                    g.DrawLine(Pens.Black, rect.X - 1, rect.Y, rect.X - 1, rect.Bottom);
                }
            }

            internal Size GetSortArrowSize(Graphics g)
            {
                if (StyleMode == StyleModeEnum.Visual)          // Resources gives us an unbounded image unlike VS which returns a constant!?
                    return SortAscHeaderRender.GetPartSize(g, ThemeSizeType.Draw);
                else
                    return Resources.SortAsc.Size;
            }

            internal Size GetExpandIconSize(Graphics g)
            {
                if (StyleMode == StyleModeEnum.Visual)          // Resources gives us an unbounded image unlike VS which returns a constant!?
                    return CollapsedIconRenderer.GetPartSize(g, ThemeSizeType.Draw);
                else
                    return Resources.CollapsedTreeNode.Size;
            }

            /// <summary>
            /// A 26x19 box with a 9x9 image is moved by (8,5) and resized to 9x9. An image larger
            /// than the box gives a negative offset.
            /// </summary>
            private void CenterRect(ref Rectangle bounds, Image img)
            {
                bounds.X += (bounds.Width - img.Width) / 2;
                bounds.Y += (bounds.Height - img.Height) / 2;
                bounds.Width = img.Width;
                bounds.Height = img.Height;
            }
        }
    }
}
