// Stand-in for the Infragistics WinForms controls (namespaces Infragistics.Win.UltraWinGrid and
// Infragistics.Win.UltraWinDataSource), written for this project. Only the members, events and
// enum values the project calls.
//
// How it works: a grid binds a list (DataSource / SetDataBinding). The root band holds the list's
// items; every list-typed property of an item (except byte[]) makes a child band whose key is the
// property name. The root band's key is the DataMember when one is given, otherwise the list's
// name (ITypedList) or the item type's name followed by "List" (a List<ExtMeasureView> gives
// "ExtMeasureViewList"). Bands and columns that keep their key across re-binding keep their
// settings (Hidden, caption, width, position). UltraGrid shows the rows in a DataGridView: child
// rows under their parent, one grid column per column key of the visible bands, an add row per
// band that allows adding. UltraCombo is a ComboBox listing the root rows; UltraDropDown only holds
// rows for a grid column's value list. Looks-only settings (appearances, styles) are stored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumn
    {
        public UltraDataColumn(string key)
        {
            Key = key;
            DataType = typeof(string);
        }

        public string Key { get; set; }
        public Type DataType { get; set; }
        public object DefaultValue { get; set; }
    }

    public class UltraDataColumnsCollection : IEnumerable<UltraDataColumn>
    {
        private readonly List<UltraDataColumn> _columns = new List<UltraDataColumn>();

        public void AddRange(object[] columns)
        {
            foreach (object c in columns) _columns.Add((UltraDataColumn)c);
        }

        public IEnumerator<UltraDataColumn> GetEnumerator() { return _columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _columns.GetEnumerator(); }
    }

    public class UltraDataBandsCollection : IEnumerable<UltraDataBand>
    {
        private readonly List<UltraDataBand> _bands = new List<UltraDataBand>();

        public void AddRange(object[] bands)
        {
            foreach (object b in bands) _bands.Add((UltraDataBand)b);
        }

        public IEnumerator<UltraDataBand> GetEnumerator() { return _bands.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _bands.GetEnumerator(); }
    }

    /// <summary>The layout of one band of an <see cref="UltraDataSource"/>.</summary>
    public class UltraDataBand
    {
        private readonly UltraDataColumnsCollection _columns = new UltraDataColumnsCollection();
        private readonly UltraDataBandsCollection _childBands = new UltraDataBandsCollection();

        public UltraDataBand(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public UltraDataColumnsCollection Columns { get { return _columns; } }
        public UltraDataBandsCollection ChildBands { get { return _childBands; } }
    }

    /// <summary>A design-time data source: bands and columns, no rows.</summary>
    public class UltraDataSource : Component, ISupportInitialize
    {
        private readonly UltraDataBand _band = new UltraDataBand("Band 0");

        public UltraDataSource(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public UltraDataBand Band { get { return _band; } }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    using Infragistics.Win.UltraWinDataSource;

    #region Enums

    public enum AllowAddNew
    {
        Default,
        Yes,
        FixedAddRowOnTop
    }

    public enum CellClickAction
    {
        EditAndSelectText
    }

    public enum HeaderClickAction
    {
        SortMulti
    }

    public enum SelectType
    {
        None,
        SingleAutoDrag
    }

    public enum ScrollBounds
    {
        ScrollToFill
    }

    public enum ScrollStyle
    {
        Immediate
    }

    public enum ViewStyleBand
    {
        OutlookGroupBy
    }

    public enum EmptyRowStyle
    {
        AlignWithDataRows
    }

    public enum EditAreaDisplayStyle
    {
        ReadOnly
    }

    public enum SortIndicator
    {
        Ascending
    }

    public enum ColumnAutoSizeMode
    {
        AllRowsInBand
    }

    public enum ColumnStyle
    {
        DropDownList
    }

    public enum RowUpdateCancelAction
    {
        RetainDataAndActivation
    }

    public enum PerformAutoSizeType
    {
        VisibleRows
    }

    public enum Activation
    {
        AllowEdit,
        NoEdit
    }

    public enum UltraComboStyle
    {
        DropDownList
    }

    public enum UltraComboAction
    {
        FirstRowAndClose
    }

    public enum UltraGridAction
    {
        EnterEditMode
    }

    #endregion

    #region Event arguments and handlers

    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void CellDataErrorEventHandler(object sender, CellDataErrorEventArgs e);
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
    public delegate void BeforeRowInsertEventHandler(object sender, BeforeRowInsertEventArgs e);
    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class CancelableRowEventArgs : CancelEventArgs
    {
        public CancelableRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; private set; }
    }

    /// <summary>A typed value could not be stored in a cell.</summary>
    public class CellDataErrorEventArgs : EventArgs
    {
        public CellDataErrorEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg)
        {
            Rows = rows;
            DisplayPromptMsg = displayPromptMsg;
        }

        public UltraGridRow[] Rows { get; private set; }
        public bool DisplayPromptMsg { get; set; }
    }

    public class BeforeRowInsertEventArgs : CancelEventArgs
    {
        public BeforeRowInsertEventArgs(UltraGridBand band, UltraGridRow parentRow)
        {
            Band = band;
            ParentRow = parentRow;
        }

        public UltraGridBand Band { get; private set; }
        public UltraGridRow ParentRow { get; private set; }
    }

    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
        public BeforeExitEditModeEventArgs(bool forceExit, bool cancellingEditOperation)
        {
            ForceExit = forceExit;
            CancellingEditOperation = cancellingEditOperation;
        }

        public bool ForceExit { get; private set; }
        public bool CancellingEditOperation { get; private set; }
    }

    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
        {
            Cell = cell;
            NewValue = newValue;
        }

        public UltraGridCell Cell { get; private set; }
        public object NewValue { get; private set; }
    }

    #endregion

    #region Layout settings (stored)

    public class UltraGridOverride
    {
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        /// <summary>Where an add row is shown: none (Default), at the end (Yes) or on top.</summary>
        public AllowAddNew AllowAddNew { get; set; }
        /// <summary>False stops the Delete key from deleting rows.</summary>
        public DefaultableBoolean AllowDelete { get; set; }
        /// <summary>False makes the cells read-only (rows are then selected whole).</summary>
        public DefaultableBoolean AllowUpdate { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        /// <summary>False hides the row selectors (row headers).</summary>
        public DefaultableBoolean RowSelectors { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
    }

    public class EmptyRowSettings
    {
        public EmptyRowStyle Style { get; set; }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    /// <summary>Takes the bands a designer declares; they are used until a data source replaces them.</summary>
    public class BandsSerializer
    {
        private readonly UltraGridLayout _layout;

        internal BandsSerializer(UltraGridLayout layout)
        {
            _layout = layout;
        }

        public void Add(UltraGridBand band)
        {
            _layout.AddDeclaredBand(band);
        }
    }

    #endregion

    #region Layout, bands and columns

    public class UltraGridLayout
    {
        private readonly UltraGridOverride _override = new UltraGridOverride();
        private readonly EmptyRowSettings _emptyRowSettings = new EmptyRowSettings();
        private readonly GroupByBox _groupByBox = new GroupByBox();
        private readonly BandsCollection _bands = new BandsCollection();
        private readonly BandsSerializer _serializer;
        internal readonly GridCore Core;

        internal UltraGridLayout(GridCore core)
        {
            Core = core;
            _serializer = new BandsSerializer(this);
        }

        public BandsCollection Bands { get { return _bands; } }
        public BandsSerializer BandsSerializer { get { return _serializer; } }
        public UltraGridOverride Override { get { return _override; } }
        public EmptyRowSettings EmptyRowSettings { get { return _emptyRowSettings; } }
        public GroupByBox GroupByBox { get { return _groupByBox; } }
        public Appearance Appearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        /// <summary>
        /// CaptionVisible is stored only and no caption area is drawn here, whereas the
        /// Infragistics grid shows a caption bar above the rows when it is true.
        /// </summary>
        public DefaultableBoolean CaptionVisible { get; set; }
        /// <summary>
        /// The scroll-region limits are stored only and the view here cannot be split, unlike the
        /// Infragistics grid, which lets the user split it into several column and row scroll
        /// regions up to these counts.
        /// </summary>
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        /// <summary>
        /// ViewStyleBand is stored only, and no group-by box is shown here. The Infragistics
        /// OutlookGroupBy style shows a box above the rows, and column headers dragged into it
        /// group the rows.
        /// </summary>
        public ViewStyleBand ViewStyleBand { get; set; }

        /// <summary>Sizes the shown columns to their contents (UltraGrid only).</summary>
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType type)
        {
            // Both arguments are ignored here: hidden columns have no grid column in the view, so
            // they are never sized, and DataGridView sizes by the cells on screen. The
            // Infragistics grid also sizes hidden columns when sizeHiddenColumns is true.
            Core.Owner.AutoResizeColumns();
        }

        internal void AddDeclaredBand(UltraGridBand band)
        {
            List<UltraGridBand> list = new List<UltraGridBand>(_bands);
            band.Layout = this;
            band.Index = list.Count;
            if (band.ParentIndex >= 0 && band.ParentIndex < list.Count)
            {
                band.ParentBand = list[band.ParentIndex];
                band.ParentBand.ChildBands.Add(band);
            }
            list.Add(band);
            _bands.SetAll(list);
        }

        internal void Changed()
        {
            Core.Owner.OnRowsChanged();
        }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        private List<UltraGridBand> _bands = new List<UltraGridBand>();

        public int Count { get { return _bands.Count; } }

        public UltraGridBand this[int index] { get { return _bands[index]; } }

        public UltraGridBand this[string key]
        {
            get
            {
                foreach (UltraGridBand b in _bands)
                {
                    if (string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase)) return b;
                }
                throw new ArgumentException("No band with key '" + key + "'.");
            }
        }

        internal void SetAll(List<UltraGridBand> bands)
        {
            _bands = bands;
        }

        public IEnumerator<UltraGridBand> GetEnumerator() { return _bands.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _bands.GetEnumerator(); }
    }

    public class UltraGridBand
    {
        private readonly ColumnsCollection _columns;
        private readonly UltraGridOverride _override = new UltraGridOverride();
        private bool _hidden;
        private bool _colHeadersVisible = true;

        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            ParentIndex = parentIndex;
            _columns = new ColumnsCollection(this);
        }

        public string Key { get; set; }
        public int Index { get; internal set; }
        internal UltraGridBand ParentBand { get; set; }
        public ColumnsCollection Columns { get { return _columns; } }
        public UltraGridOverride Override { get { return _override; } }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; Changed(); }
        }

        public bool ColHeadersVisible
        {
            get { return _colHeadersVisible; }
            set { _colHeadersVisible = value; Changed(); }
        }

        internal int ParentIndex;
        internal UltraGridLayout Layout;
        /// <summary>For a child band: the parent item's list property.</summary>
        internal PropertyDescriptor ListProperty;
        internal Type ItemType;
        internal readonly List<UltraGridBand> ChildBands = new List<UltraGridBand>();

        internal void Changed()
        {
            if (Layout != null) Layout.Changed();
        }

        /// <summary>True when this band and all its parents are shown.</summary>
        internal bool IsShown
        {
            get
            {
                for (UltraGridBand b = this; b != null; b = b.ParentBand)
                {
                    if (b._hidden) return false;
                }
                return true;
            }
        }

        internal AllowAddNew EffectiveAllowAddNew
        {
            get
            {
                if (_override.AllowAddNew != AllowAddNew.Default) return _override.AllowAddNew;
                return Layout == null ? AllowAddNew.Default : Layout.Override.AllowAddNew;
            }
        }

        internal bool AllowsUpdate
        {
            get
            {
                DefaultableBoolean b = _override.AllowUpdate;
                if (b == DefaultableBoolean.Default && Layout != null) b = Layout.Override.AllowUpdate;
                return b != DefaultableBoolean.False;
            }
        }

        internal bool AllowsDelete
        {
            get
            {
                DefaultableBoolean b = _override.AllowDelete;
                if (b == DefaultableBoolean.Default && Layout != null) b = Layout.Override.AllowDelete;
                return b != DefaultableBoolean.False;
            }
        }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand _band;
        private List<UltraGridColumn> _columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band)
        {
            _band = band;
        }

        public UltraGridColumn this[int index] { get { return _columns[index]; } }

        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn c = Find(key);
                if (c == null) throw new ArgumentException("No column with key '" + key + "' in band '" + _band.Key + "'.");
                return c;
            }
        }

        public void AddRange(object[] columns)
        {
            List<UltraGridColumn> list = new List<UltraGridColumn>(_columns);
            foreach (object o in columns) list.Add((UltraGridColumn)o);
            SetAll(list);
        }

        internal UltraGridColumn Find(string key)
        {
            foreach (UltraGridColumn c in _columns)
            {
                if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)) return c;
            }
            return null;
        }

        internal void SetAll(List<UltraGridColumn> columns)
        {
            _columns = columns;
            for (int i = 0; i < _columns.Count; i++)
            {
                _columns[i].Band = _band;
                _columns[i].Index = i;
            }
            Renumber(null, 0);
        }

        /// <summary>The columns in the order they are shown.</summary>
        internal List<UltraGridColumn> InDisplayOrder()
        {
            List<UltraGridColumn> list = new List<UltraGridColumn>(_columns);
            list.Sort(delegate(UltraGridColumn a, UltraGridColumn b)
            {
                int c = a.Header.Position.CompareTo(b.Header.Position);
                return c != 0 ? c : a.Index.CompareTo(b.Index);
            });
            return list;
        }

        /// <summary>Puts <paramref name="moved"/> at <paramref name="position"/> and numbers the columns 0..n-1.</summary>
        internal void Renumber(UltraGridColumn moved, int position)
        {
            List<UltraGridColumn> order = InDisplayOrder();
            if (moved != null)
            {
                order.Remove(moved);
                order.Insert(Math.Max(0, Math.Min(position, order.Count)), moved);
            }
            for (int i = 0; i < order.Count; i++) order[i].Header.Position = i;
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return _columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _columns.GetEnumerator(); }
    }

    /// <summary>A column's header: caption and place among the band's columns.</summary>
    public class ColumnHeader
    {
        private readonly UltraGridColumn _column;
        private string _caption;
        internal int Position;

        internal ColumnHeader(UltraGridColumn column)
        {
            _column = column;
        }

        /// <summary>The header text; the column key when none is set.</summary>
        public string Caption
        {
            get { return _caption ?? _column.Key; }
            set { _caption = value; _column.Changed(); }
        }

        public int VisiblePosition
        {
            get { return Position; }
            set
            {
                if (_column.Band != null) _column.Band.Columns.Renumber(_column, value);
                else Position = value;
                _column.Changed();
            }
        }
    }

    public class UltraGridColumn
    {
        private readonly ColumnHeader _header;
        private readonly Appearance _cellAppearance = new Appearance();
        private bool _hidden;
        private int _width;
        private int _minWidth;

        public UltraGridColumn(string key)
        {
            Key = key;
            _header = new ColumnHeader(this);
            _header.Position = int.MaxValue;
        }

        /// <summary>
        /// Only key and hidden are used here. visiblePosition, valueList, sortedIndex and
        /// sortIndicator are ignored, so such a column starts last in display order and unsorted,
        /// whereas the Infragistics constructor applies those values to the new column.
        /// </summary>
        public UltraGridColumn(string key, int visiblePosition, object valueList, int sortedIndex, SortIndicator sortIndicator, bool hidden)
            : this(key)
        {
            _hidden = hidden;
        }

        public string Key { get; private set; }
        internal int Index { get; set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get { return _header; } }
        public Appearance CellAppearance { get { return _cellAppearance; } }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        /// <summary>Typing is limited to this many characters (0: no limit).</summary>
        public int MaxLength { get; set; }
        /// <summary>The cell shows the drop-down's display text for its value and offers its rows.</summary>
        public UltraDropDown ValueList { get; set; }
        public ColumnStyle Style { get; set; }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; Changed(); }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; Changed(); }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; Changed(); }
        }

        internal PropertyDescriptor Property;
        internal Type DataType;

        internal void Changed()
        {
            if (Band != null) Band.Changed();
        }
    }

    #endregion

    #region Rows and cells

    public class UltraGridCell
    {
        private object _unboundValue;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public UltraGridBand Band { get { return Row.Band; } }

        /// <summary>The item's property value (for an add row or an unbound band, the value kept in the cell).</summary>
        public object Value
        {
            get
            {
                if (Row.ListObject != null && Column.Property != null) return Column.Property.GetValue(Row.ListObject);
                return _unboundValue;
            }
            set
            {
                if (Row.ListObject != null && Column.Property != null)
                {
                    Column.Property.SetValue(Row.ListObject, GridCore.ConvertTo(value, Column.Property.PropertyType));
                }
                else
                {
                    _unboundValue = value;
                }
                Row.Core.Owner.OnValuesChanged();
            }
        }

        /// <summary>The text shown (while editing, the text being typed).</summary>
        public string Text
        {
            get
            {
                string editing = Row.Core.Owner.EditText(this);
                if (editing != null) return editing;
                return GridCore.FormatValue(this, Value);
            }
        }

        /// <summary>Throws away the edit in progress in this cell.</summary>
        public void CancelUpdate()
        {
            Row.Core.Owner.CancelEdit(this);
        }
    }

    public class CellsCollection
    {
        private readonly UltraGridRow _row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row)
        {
            _row = row;
        }

        public UltraGridCell this[int index] { get { return Get(_row.Band.Columns[index]); } }

        public UltraGridCell this[string key] { get { return Get(_row.Band.Columns[key]); } }

        internal UltraGridCell Get(UltraGridColumn column)
        {
            UltraGridCell cell;
            if (!_cells.TryGetValue(column, out cell))
            {
                cell = new UltraGridCell(_row, column);
                _cells[column] = cell;
            }
            return cell;
        }
    }

    public class UltraGridRow
    {
        private readonly CellsCollection _cells;
        private bool _hidden;
        private Activation _activation;

        internal UltraGridRow(GridCore core, UltraGridBand band, object listObject, UltraGridRow parentRow, bool isTemplate)
        {
            Core = core;
            Band = band;
            ListObject = listObject;
            ParentRow = parentRow;
            IsTemplate = isTemplate;
            _cells = new CellsCollection(this);
        }

        internal readonly GridCore Core;
        internal readonly bool IsTemplate;
        internal bool IsSelected;
        internal bool IsDeleted;
        internal bool IsDirty;
        internal readonly Dictionary<UltraGridBand, List<UltraGridRow>> ChildRows = new Dictionary<UltraGridBand, List<UltraGridRow>>();
        internal readonly Dictionary<UltraGridBand, UltraGridRow> TemplateRows = new Dictionary<UltraGridBand, UltraGridRow>();

        public UltraGridBand Band { get; internal set; }
        public UltraGridRow ParentRow { get; internal set; }
        public object ListObject { get; internal set; }
        internal int Index { get; set; }
        public CellsCollection Cells { get { return _cells; } }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; Core.Owner.OnRowsChanged(); }
        }

        public bool Selected
        {
            get { return IsSelected; }
            set { IsSelected = value; Core.Owner.OnSelectionSet(this); }
        }

        /// <summary>NoEdit makes the row's cells read-only.</summary>
        public Activation Activation
        {
            get { return _activation; }
            set { _activation = value; Core.Owner.OnRowsChanged(); }
        }

        /// <summary>Shows the row's child rows and theirs (rows are shown expanded anyway).</summary>
        public void ExpandAll()
        {
            Core.Owner.OnRowsChanged();
        }

        /// <summary>Deletes the row from its list, after BeforeRowsDeleted (and its prompt) allow it.</summary>
        public bool Delete()
        {
            if (IsTemplate || IsDeleted) return false;
            return Core.Owner.DeleteRows(new UltraGridRow[] { this }, true);
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly GridCore _core;
        private List<UltraGridRow> _rows = new List<UltraGridRow>();

        internal RowsCollection(GridCore core)
        {
            _core = core;
        }

        public int Count { get { return _rows.Count; } }

        public UltraGridRow this[int index] { get { return _rows[index]; } }

        /// <summary>The root band's add row.</summary>
        public UltraGridRow TemplateAddRow { get { return _core.GetTemplateRow(_core.RootBand, null); } }

        internal void SetAll(List<UltraGridRow> rows)
        {
            _rows = rows;
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return _rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _rows.GetEnumerator(); }
    }

    public class SelectedRowsCollection
    {
        private readonly List<UltraGridRow> _rows;

        internal SelectedRowsCollection(List<UltraGridRow> rows)
        {
            _rows = rows;
        }

        public int Count { get { return _rows.Count; } }
        public UltraGridRow this[int index] { get { return _rows[index]; } }
    }

    /// <summary>What is selected in a grid.</summary>
    public class Selected
    {
        private readonly GridCore _core;

        internal Selected(GridCore core)
        {
            _core = core;
        }

        /// <summary>The selected rows of all bands, top to bottom.</summary>
        public SelectedRowsCollection Rows
        {
            get
            {
                List<UltraGridRow> list = new List<UltraGridRow>();
                foreach (UltraGridRow r in _core.AllRows())
                {
                    if (r.IsSelected) list.Add(r);
                }
                return new SelectedRowsCollection(list);
            }
        }
    }

    public class CheckedListSettings
    {
        /// <summary>
        /// CheckStateMember is stored only and the combo draws no check boxes. The Infragistics
        /// UltraCombo shows a check box on each row bound to the column this names.
        /// </summary>
        public string CheckStateMember { get; set; }
    }

    #endregion

    #region Binding engine shared by the grid, combo and drop-down

    /// <summary>What the binding engine asks of the control that shows it.</summary>
    internal interface IGridOwner
    {
        void OnLayoutInitialized(UltraGridLayout layout);
        void OnInitializeRow(UltraGridRow row);
        void OnRowsChanged();
        void OnValuesChanged();
        void OnSelectionSet(UltraGridRow row);
        bool DeleteRows(UltraGridRow[] rows, bool prompt);
        string EditText(UltraGridCell cell);
        void CancelEdit(UltraGridCell cell);
        void AutoResizeColumns();
    }

    /// <summary>Builds bands and rows from the data source and keeps them in step with it.</summary>
    internal class GridCore
    {
        private const int MaxBandDepth = 6;

        internal readonly IGridOwner Owner;
        internal readonly UltraGridLayout Layout;
        internal readonly RowsCollection Rows;
        private object _dataSource;
        private string _dataMember;
        private IList _rootList;
        private readonly List<IBindingList> _watched = new List<IBindingList>();
        private readonly Dictionary<UltraGridBand, UltraGridRow> _rootTemplates = new Dictionary<UltraGridBand, UltraGridRow>();
        // Every band met so far (declared or bound), by key: re-binding to data with a band of the
        // same key takes that band and its settings back.
        private readonly Dictionary<string, UltraGridBand> _knownBands = new Dictionary<string, UltraGridBand>(StringComparer.OrdinalIgnoreCase);
        private bool _syncing;
        private bool _syncAgain;

        internal GridCore(IGridOwner owner)
        {
            Owner = owner;
            Layout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
        }

        internal object DataSource { get { return _dataSource; } }
        internal string DataMember { get { return _dataMember; } }
        internal UltraGridBand RootBand { get { return Layout.Bands.Count > 0 ? Layout.Bands[0] : null; } }

        internal void SetDataBinding(object dataSource, string dataMember)
        {
            _dataSource = dataSource;
            _dataMember = dataMember;
            Bind();
        }

        #region Bands

        private void Bind()
        {
            Unwatch();
            _rootTemplates.Clear();
            Dictionary<string, UltraGridBand> old = new Dictionary<string, UltraGridBand>(StringComparer.OrdinalIgnoreCase);
            foreach (UltraGridBand b in Layout.Bands) Remember(b);
            foreach (KeyValuePair<string, UltraGridBand> pair in _knownBands) old[pair.Key] = pair.Value;
            List<UltraGridBand> bands = new List<UltraGridBand>();

            UltraDataSource design = _dataSource as UltraDataSource;
            if (design != null)
            {
                // Binding an UltraDataSource yields its bands and columns but a null root list, so
                // no rows are shown here, while a real UltraDataSource holds rows that the
                // Infragistics grid shows.
                _rootList = null;
                AddDesignBand(design.Band, null, old, bands);
            }
            else if (_dataSource != null)
            {
                _rootList = ListBindingHelper.GetList(_dataSource, _dataMember) as IList;
                if (_rootList != null)
                {
                    PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(_rootList);
                    string key = !string.IsNullOrEmpty(_dataMember) ? _dataMember : RootKey(_rootList);
                    AddBand(key, null, null, ItemType(_rootList.GetType()), props, old, bands, 0);
                }
            }
            else
            {
                _rootList = null;
            }

            Layout.Bands.SetAll(bands);
            foreach (UltraGridBand b in bands) Remember(b);
            Owner.OnLayoutInitialized(Layout);
            Sync();
        }

        private void Remember(UltraGridBand band)
        {
            string key = band.Key ?? string.Empty;
            if (!_knownBands.ContainsKey(key)) _knownBands[key] = band;
        }

        private static string RootKey(IList list)
        {
            ITypedList typed = list as ITypedList;
            if (typed != null)
            {
                string name = typed.GetListName(null);
                if (!string.IsNullOrEmpty(name)) return name;
            }
            return ItemType(list.GetType()).Name + "List";
        }

        private UltraGridBand TakeBand(string key, UltraGridBand parent, Dictionary<string, UltraGridBand> old, List<UltraGridBand> bands)
        {
            UltraGridBand band;
            if (old.TryGetValue(key ?? string.Empty, out band)) old.Remove(key ?? string.Empty);
            else band = new UltraGridBand(key, parent == null ? -1 : parent.Index);
            band.Layout = Layout;
            band.Index = bands.Count;
            band.ParentBand = parent;
            band.ParentIndex = parent == null ? -1 : parent.Index;
            band.ChildBands.Clear();
            if (parent != null) parent.ChildBands.Add(band);
            bands.Add(band);
            return band;
        }

        private void AddBand(string key, UltraGridBand parent, PropertyDescriptor listProperty, Type itemType,
            PropertyDescriptorCollection props, Dictionary<string, UltraGridBand> old, List<UltraGridBand> bands, int depth)
        {
            UltraGridBand band = TakeBand(key, parent, old, bands);
            band.ListProperty = listProperty;
            band.ItemType = itemType;

            List<UltraGridColumn> columns = new List<UltraGridColumn>();
            List<PropertyDescriptor> lists = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in props)
            {
                if (IsListType(pd.PropertyType))
                {
                    lists.Add(pd);
                    continue;
                }
                UltraGridColumn col = band.Columns.Find(pd.Name) ?? new UltraGridColumn(pd.Name);
                if (col.Header.Position == int.MaxValue && pd.DisplayName != pd.Name) col.Header.Caption = pd.DisplayName;
                col.Property = pd;
                col.DataType = pd.PropertyType;
                columns.Add(col);
            }
            band.Columns.SetAll(columns);

            // A band at depth 6 gets no child bands, so at most seven levels of bands are built
            // here whatever the data holds, whereas the Infragistics grid takes its limit from the
            // layout's MaxBandDepth setting.
            if (depth >= MaxBandDepth) return;
            foreach (PropertyDescriptor pd in lists)
            {
                Type childType = ItemType(pd.PropertyType);
                AddBand(pd.Name, band, pd, childType, TypeDescriptor.GetProperties(childType), old, bands, depth + 1);
            }
        }

        private void AddDesignBand(UltraDataBand source, UltraGridBand parent, Dictionary<string, UltraGridBand> old, List<UltraGridBand> bands)
        {
            UltraGridBand band = TakeBand(source.Key, parent, old, bands);
            band.ListProperty = null;
            band.ItemType = null;
            List<UltraGridColumn> columns = new List<UltraGridColumn>();
            foreach (UltraDataColumn dc in source.Columns)
            {
                UltraGridColumn col = band.Columns.Find(dc.Key) ?? new UltraGridColumn(dc.Key);
                col.Property = null;
                col.DataType = dc.DataType;
                columns.Add(col);
            }
            band.Columns.SetAll(columns);
            foreach (UltraDataBand child in source.ChildBands) AddDesignBand(child, band, old, bands);
        }

        internal static bool IsListType(Type t)
        {
            return t != typeof(byte[]) && t != typeof(string) && typeof(IList).IsAssignableFrom(t);
        }

        /// <summary>The item type of a list type (its IList&lt;T&gt; or typed indexer), else object.</summary>
        internal static Type ItemType(Type listType)
        {
            if (listType.IsArray) return listType.GetElementType();
            foreach (Type i in listType.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) return i.GetGenericArguments()[0];
            }
            foreach (System.Reflection.PropertyInfo p in listType.GetProperties())
            {
                System.Reflection.ParameterInfo[] ps = p.GetIndexParameters();
                if (ps.Length == 1 && ps[0].ParameterType == typeof(int) && p.PropertyType != typeof(object)) return p.PropertyType;
            }
            return typeof(object);
        }

        #endregion

        #region Rows

        /// <summary>Rebuilds the row tree from the data, keeping the row objects of items still there.</summary>
        internal void Sync()
        {
            if (_syncing)
            {
                _syncAgain = true;
                return;
            }
            _syncing = true;
            try
            {
                do
                {
                    _syncAgain = false;
                    SyncOnce();
                }
                while (_syncAgain);
            }
            finally
            {
                _syncing = false;
            }
            Owner.OnRowsChanged();
        }

        private void SyncOnce()
        {
            Dictionary<object, UltraGridRow> old = new Dictionary<object, UltraGridRow>(IdentityComparer.Instance);
            foreach (UltraGridRow r in AllRows())
            {
                if (r.ListObject != null && !old.ContainsKey(r.ListObject)) old[r.ListObject] = r;
            }
            Unwatch();
            List<UltraGridRow> created = new List<UltraGridRow>();
            UltraGridBand root = RootBand;
            if (root == null || _rootList == null)
            {
                Rows.SetAll(new List<UltraGridRow>());
            }
            else
            {
                Rows.SetAll(BuildRows(root, _rootList, null, old, created));
            }
            foreach (UltraGridRow r in old.Values) r.IsDeleted = true;
            foreach (UltraGridRow r in created) Owner.OnInitializeRow(r);
        }

        private List<UltraGridRow> BuildRows(UltraGridBand band, IList list, UltraGridRow parent,
            Dictionary<object, UltraGridRow> old, List<UltraGridRow> created)
        {
            Watch(list);
            List<UltraGridRow> rows = new List<UltraGridRow>();
            for (int i = 0; i < list.Count; i++)
            {
                object item = list[i];
                UltraGridRow row;
                if (item != null && old.TryGetValue(item, out row) && row.Band == band)
                {
                    old.Remove(item);
                }
                else
                {
                    row = new UltraGridRow(this, band, item, parent, false);
                    created.Add(row);
                }
                row.ParentRow = parent;
                row.Index = i;
                row.ChildRows.Clear();
                foreach (UltraGridBand child in band.ChildBands)
                {
                    IList childList = item == null ? null : child.ListProperty.GetValue(item) as IList;
                    row.ChildRows[child] = childList == null ? new List<UltraGridRow>()
                        : BuildRows(child, childList, row, old, created);
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>Every row of every band, parents before their children.</summary>
        internal IEnumerable<UltraGridRow> AllRows()
        {
            Stack<IEnumerator<UltraGridRow>> stack = new Stack<IEnumerator<UltraGridRow>>();
            stack.Push(Rows.GetEnumerator());
            while (stack.Count > 0)
            {
                IEnumerator<UltraGridRow> e = stack.Peek();
                if (!e.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                UltraGridRow row = e.Current;
                yield return row;
                List<UltraGridRow> children = new List<UltraGridRow>();
                foreach (UltraGridBand b in row.Band.ChildBands)
                {
                    List<UltraGridRow> c;
                    if (row.ChildRows.TryGetValue(b, out c)) children.AddRange(c);
                }
                if (children.Count > 0) stack.Push(children.GetEnumerator());
            }
        }

        internal UltraGridRow FindRow(object item)
        {
            foreach (UltraGridRow r in AllRows())
            {
                if (ReferenceEquals(r.ListObject, item)) return r;
            }
            return null;
        }

        internal UltraGridRow GetTemplateRow(UltraGridBand band, UltraGridRow parent)
        {
            if (band == null) return null;
            Dictionary<UltraGridBand, UltraGridRow> map = parent == null ? _rootTemplates : parent.TemplateRows;
            UltraGridRow t;
            if (!map.TryGetValue(band, out t))
            {
                t = new UltraGridRow(this, band, null, parent, true);
                map[band] = t;
            }
            return t;
        }

        /// <summary>The list that holds (or would hold) the rows of <paramref name="band"/> under <paramref name="parent"/>.</summary>
        internal IList ListOf(UltraGridBand band, UltraGridRow parent)
        {
            if (parent == null) return band == RootBand ? _rootList : null;
            if (band.ListProperty == null || parent.ListObject == null) return null;
            return band.ListProperty.GetValue(parent.ListObject) as IList;
        }

        internal bool CanAdd(UltraGridBand band, UltraGridRow parent)
        {
            IList list = ListOf(band, parent);
            if (list == null || list.IsReadOnly || list.IsFixedSize) return false;
            IBindingList bl = list as IBindingList;
            if (bl != null) return bl.AllowNew;
            return band.ItemType != null && band.ItemType.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>Adds a new item to the list of an add row's band and returns its row.</summary>
        internal UltraGridRow AddNew(UltraGridRow template)
        {
            IList list = ListOf(template.Band, template.ParentRow);
            if (list == null) return null;
            object item;
            IBindingList bl = list as IBindingList;
            if (bl != null && bl.AllowNew)
            {
                item = bl.AddNew();
                ICancelAddNew can = list as ICancelAddNew;
                if (can != null) can.EndNew(list.IndexOf(item));
            }
            else
            {
                item = Activator.CreateInstance(template.Band.ItemType);
                list.Add(item);
            }
            Sync();
            UltraGridRow row = FindRow(item);
            if (row != null)
            {
                // Values typed into the add row before it became a real row are carried over.
                foreach (UltraGridColumn c in template.Band.Columns)
                {
                    object v = template.Cells.Get(c).Value;
                    if (v != null && c.Property != null && !c.Property.IsReadOnly) row.Cells.Get(c).Value = v;
                    template.Cells.Get(c).Value = null;
                }
            }
            return row;
        }

        internal void Remove(UltraGridRow row)
        {
            IList list = ListOf(row.Band, row.ParentRow);
            if (list != null && row.ListObject != null) list.Remove(row.ListObject);
            row.IsDeleted = true;
            Sync();
        }

        private void Watch(IList list)
        {
            IBindingList bl = list as IBindingList;
            if (bl == null || _watched.Contains(bl)) return;
            bl.ListChanged += OnListChanged;
            _watched.Add(bl);
        }

        private void Unwatch()
        {
            foreach (IBindingList bl in _watched) bl.ListChanged -= OnListChanged;
            _watched.Clear();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) Owner.OnValuesChanged();
            else Sync();
        }

        #endregion

        #region Values

        internal static object ConvertTo(object value, Type type)
        {
            if (value == DBNull.Value) value = null;
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || (value is string && ((string)value).Length == 0 && underlying != typeof(string)))
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (underlying.IsInstanceOfType(value)) return value;
            if (underlying.IsEnum) return value is string ? Enum.Parse(underlying, (string)value) : Enum.ToObject(underlying, value);
            if (value is string)
            {
                TypeConverter tc = TypeDescriptor.GetConverter(underlying);
                if (tc != null && tc.CanConvertFrom(typeof(string))) return tc.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            }
            return Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
        }

        /// <summary>The text shown for a cell value (a value-list column shows the list's text).</summary>
        internal static string FormatValue(UltraGridCell cell, object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            UltraDropDown list = cell.Column.ValueList;
            if (list != null)
            {
                string text = list.TextOf(value);
                if (text != null) return text;
            }
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        #endregion

        private class IdentityComparer : IEqualityComparer<object>
        {
            internal static readonly IdentityComparer Instance = new IdentityComparer();
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
        }
    }

    #endregion

    #region UltraDropDown

    /// <summary>
    /// Rows offered by a grid column (<see cref="UltraGridColumn.ValueList"/>): each root row gives a
    /// value (ValueMember) and a text (DisplayMember). Hidden rows are not offered.
    /// </summary>
    public class UltraDropDown : Control, IGridOwner
    {
        private readonly GridCore _core;

        public UltraDropDown()
        {
            _core = new GridCore(this);
            Visible = false;
        }

        public UltraGridLayout DisplayLayout { get { return _core.Layout; } }
        public RowsCollection Rows { get { return _core.Rows; } }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _core.SetDataBinding(dataSource, dataMember);
        }

        internal object ValueOf(UltraGridRow row)
        {
            return string.IsNullOrEmpty(ValueMember) ? row.ListObject : row.Cells[ValueMember].Value;
        }

        internal string DisplayOf(UltraGridRow row)
        {
            object v = string.IsNullOrEmpty(DisplayMember) ? row.ListObject : row.Cells[DisplayMember].Value;
            return v == null ? string.Empty : v.ToString();
        }

        /// <summary>The text of the row whose value is <paramref name="value"/>, or null.</summary>
        internal string TextOf(object value)
        {
            foreach (UltraGridRow r in _core.Rows)
            {
                if (Equals(ValueOf(r), value)) return DisplayOf(r);
            }
            return null;
        }

        void IGridOwner.OnLayoutInitialized(UltraGridLayout layout) { }
        void IGridOwner.OnInitializeRow(UltraGridRow row) { }
        void IGridOwner.OnRowsChanged() { }
        void IGridOwner.OnValuesChanged() { }
        void IGridOwner.OnSelectionSet(UltraGridRow row) { }
        string IGridOwner.EditText(UltraGridCell cell) { return null; }
        void IGridOwner.CancelEdit(UltraGridCell cell) { }
        void IGridOwner.AutoResizeColumns() { }

        bool IGridOwner.DeleteRows(UltraGridRow[] rows, bool prompt)
        {
            foreach (UltraGridRow r in rows) _core.Remove(r);
            return true;
        }
    }

    #endregion

    #region UltraCombo

    /// <summary>
    /// A drop-down list of the root rows of its data source. The list shows each row's DisplayMember
    /// (after the first shown image column, if any); <see cref="Value"/> is the chosen row's ValueMember.
    /// </summary>
    public class UltraCombo : ComboBox, IGridOwner, ISupportInitialize
    {
        private readonly GridCore _core;
        private readonly CheckedListSettings _checkedListSettings = new CheckedListSettings();
        private string _valueMember;
        private string _displayMember;
        private UltraComboStyle _dropDownStyle;
        private bool _filling;

        public event EventHandler ValueChanged;

        public UltraCombo()
        {
            _core = new GridCore(this);
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            // Each entry is drawn as a single line, with the DisplayMember text and at most one
            // image, whereas the Infragistics UltraCombo drops down a grid that shows the rows
            // with their columns and column headers.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public UltraGridLayout DisplayLayout { get { return _core.Layout; } }
        public RowsCollection Rows { get { return _core.Rows; } }
        public CheckedListSettings CheckedListSettings { get { return _checkedListSettings; } }
        public DefaultableBoolean AllowNull { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public EditAreaDisplayStyle EditAreaDisplayStyle { get; set; }
        public bool LimitToList { get; set; }
        public Size PreferredDropDownSize { get; set; }

        public new object DataSource
        {
            get { return _core.DataSource; }
            set { _core.SetDataBinding(value, _core.DataMember); }
        }

        public string DataMember
        {
            get { return _core.DataMember; }
            set { _core.SetDataBinding(_core.DataSource, value); }
        }

        public new string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; Fill(); }
        }

        public new string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; Fill(); }
        }

        public new UltraComboStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set { _dropDownStyle = value; base.DropDownStyle = ComboBoxStyle.DropDownList; }
        }

        /// <summary>The chosen row's ValueMember value, or null when no row is chosen.</summary>
        public object Value
        {
            get
            {
                Entry e = SelectedItem as Entry;
                return e == null ? null : ValueOf(e.Row);
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    object v = ValueOf(((Entry)Items[i]).Row);
                    if (Equals(v, value) || (v != null && value != null && v.ToString() == value.ToString()))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }

        public bool IsDroppedDown { get { return DroppedDown; } }

        public void ToggleDropdown()
        {
            DroppedDown = !DroppedDown;
        }

        public void PerformAction(UltraComboAction action)
        {
            if (action == UltraComboAction.FirstRowAndClose)
            {
                if (Items.Count > 0) SelectedIndex = 0;
                DroppedDown = false;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        private object ValueOf(UltraGridRow row)
        {
            if (string.IsNullOrEmpty(_valueMember) || row.Band.Columns.Find(_valueMember) == null) return row.ListObject;
            return row.Cells[_valueMember].Value;
        }

        private string TextOf(UltraGridRow row)
        {
            object v = string.IsNullOrEmpty(_displayMember) || row.Band.Columns.Find(_displayMember) == null
                ? row.ListObject : row.Cells[_displayMember].Value;
            return v == null ? string.Empty : v.ToString();
        }

        /// <summary>Lists the shown root rows, keeping the chosen value when it is still there.</summary>
        private void Fill()
        {
            object value = Value;
            _filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                foreach (UltraGridRow r in _core.Rows)
                {
                    if (!r.Hidden) Items.Add(new Entry(this, r));
                }
                EndUpdate();
                Value = value;
            }
            finally
            {
                _filling = false;
            }
            if (!Equals(value, Value) && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            Invalidate();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_filling && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                Entry entry = (Entry)Items[e.Index];
                int x = e.Bounds.X + 2;
                Image img = FirstImage(entry.Row);
                if (img != null)
                {
                    int side = Math.Min(e.Bounds.Height - 2, 16);
                    e.Graphics.DrawImage(img, new Rectangle(x, e.Bounds.Y + (e.Bounds.Height - side) / 2, side, side));
                    x += side + 4;
                }
                TextRenderer.DrawText(e.Graphics, entry.ToString(), e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height),
                    e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
        }

        private static Image FirstImage(UltraGridRow row)
        {
            foreach (UltraGridColumn c in row.Band.Columns.InDisplayOrder())
            {
                if (!c.Hidden && c.DataType != null && typeof(Image).IsAssignableFrom(c.DataType)) return row.Cells.Get(c).Value as Image;
            }
            return null;
        }

        private class Entry
        {
            private readonly UltraCombo _owner;
            internal readonly UltraGridRow Row;

            internal Entry(UltraCombo owner, UltraGridRow row)
            {
                _owner = owner;
                Row = row;
            }

            public override string ToString() { return _owner.TextOf(Row); }
        }

        void IGridOwner.OnLayoutInitialized(UltraGridLayout layout) { }
        void IGridOwner.OnInitializeRow(UltraGridRow row) { }
        void IGridOwner.OnRowsChanged() { Fill(); }
        void IGridOwner.OnValuesChanged() { Invalidate(); }
        void IGridOwner.OnSelectionSet(UltraGridRow row) { }
        string IGridOwner.EditText(UltraGridCell cell) { return null; }
        void IGridOwner.CancelEdit(UltraGridCell cell) { }
        void IGridOwner.AutoResizeColumns() { }

        bool IGridOwner.DeleteRows(UltraGridRow[] rows, bool prompt)
        {
            foreach (UltraGridRow r in rows) _core.Remove(r);
            return true;
        }
    }

    #endregion

    #region UltraGrid

    /// <summary>
    /// Shows the bound rows in a DataGridView and raises the grid events around the user's edits,
    /// additions (typing into an add row) and deletions (Delete key on selected rows). A cell of a
    /// column with a value list shows the list's text; clicking it (or F2) offers the list.
    /// </summary>
    public class UltraGrid : UserControl, IGridOwner, ISupportInitialize
    {
        private readonly GridCore _core;
        private readonly GridView _view;
        private readonly Selected _selected;
        private bool _building;
        private bool _displayDirty = true;
        private bool _rebuildPosted;
        private bool _refreshPosted;
        private int _eventDepth;
        private UltraGridCell _pendingActiveCell;
        private UltraGridRow _addedInThisEdit;
        private Control _editor;
        private string _editStartText;
        private bool _editorChanged;

        public event CellEventHandler AfterCellUpdate;
        public event CellEventHandler CellChange;
        public event CellEventHandler CellListSelect;
        public event RowEventHandler AfterRowInsert;
        public event RowEventHandler AfterRowUpdate;
        public event CancelableRowEventHandler BeforeRowUpdate;
        public event InitializeRowEventHandler InitializeRow;
        public event InitializeLayoutEventHandler InitializeLayout;
        public event CellDataErrorEventHandler CellDataError;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event BeforeRowInsertEventHandler BeforeRowInsert;
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CancelEventHandler BeforeCellDeactivate;

        public UltraGrid()
        {
            _core = new GridCore(this);
            _selected = new Selected(_core);
            _view = new GridView(this);
            _view.Dock = DockStyle.Fill;
            _view.AllowUserToAddRows = false;
            _view.AllowUserToDeleteRows = false;
            _view.AllowUserToResizeRows = false;
            _view.AllowUserToOrderColumns = false;
            // SelectTypeRow and SelectTypeCol are ignored and several rows can always be selected
            // here. In the Infragistics grid, None stops rows from being selected, and
            // SingleAutoDrag allows only one row at a time.
            _view.MultiSelect = true;
            _view.RowHeadersWidth = 28;
            _view.BackgroundColor = SystemColors.Window;
            // CellClickAction is ignored, so a click only makes a cell current and editing starts
            // on a keystroke or F2. With EditAndSelectText, the Infragistics grid enters edit mode
            // on the click and selects the cell's text.
            _view.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _view.CurrentCellDirtyStateChanged += delegate { Guard(OnDirtyStateChanged); };
            _view.CellBeginEdit += delegate(object s, DataGridViewCellCancelEventArgs e) { Guard(delegate { OnCellBeginEdit(e); }); };
            _view.EditingControlShowing += delegate(object s, DataGridViewEditingControlShowingEventArgs e) { OnEditingControlShowing(e); };
            _view.CellValidating += delegate(object s, DataGridViewCellValidatingEventArgs e) { Guard(delegate { OnCellValidating(e); }); };
            _view.CellValueChanged += delegate(object s, DataGridViewCellEventArgs e) { Guard(delegate { OnCellValueChanged(e); }); };
            _view.CellEndEdit += delegate { Guard(OnCellEndEdit); };
            _view.CellContentClick += delegate(object s, DataGridViewCellEventArgs e) { Guard(delegate { OnCellContentClick(e); }); };
            _view.CellClick += delegate(object s, DataGridViewCellEventArgs e) { Guard(delegate { OnCellClick(e); }); };
            _view.CellPainting += OnCellPainting;
            _view.RowValidating += delegate(object s, DataGridViewCellCancelEventArgs e) { Guard(delegate { OnRowValidating(e); }); };
            _view.RowValidated += delegate(object s, DataGridViewCellEventArgs e) { Guard(delegate { OnRowValidated(e); }); };
            _view.SelectionChanged += delegate { Guard(OnViewSelectionChanged); };
            _view.DataError += delegate(object s, DataGridViewDataErrorEventArgs e) { Guard(delegate { OnViewDataError(e); }); };
            _view.KeyDown += delegate(object s, KeyEventArgs e) { Guard(delegate { OnViewKeyDown(e); }); };
            Controls.Add(_view);
        }

        #region Public members

        public UltraGridLayout DisplayLayout { get { return _core.Layout; } }

        /// <summary>The root band's rows.</summary>
        public RowsCollection Rows { get { return _core.Rows; } }

        public Selected Selected { get { return _selected; } }

        public RowUpdateCancelAction RowUpdateCancelAction { get; set; }

        public object DataSource
        {
            get { return _core.DataSource; }
            set { _core.SetDataBinding(value, null); }
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _core.SetDataBinding(dataSource, dataMember);
        }

        /// <summary>The current row (an add row while one is current).</summary>
        public UltraGridRow ActiveRow
        {
            get
            {
                DataGridViewRow r = _view.CurrentRow;
                return r == null ? null : r.Tag as UltraGridRow;
            }
            set
            {
                if (value == null) return;
                foreach (UltraGridColumn c in value.Band.Columns.InDisplayOrder())
                {
                    if (!c.Hidden)
                    {
                        ActiveCell = value.Cells.Get(c);
                        return;
                    }
                }
            }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                DataGridViewCell c = _view.CurrentCell;
                return c == null ? null : ModelCell(c.RowIndex, c.ColumnIndex);
            }
            set
            {
                _pendingActiveCell = value;
                EnsureDisplay();
                ApplyPendingActiveCell();
            }
        }

        public void PerformAction(UltraGridAction action)
        {
            if (action == UltraGridAction.EnterEditMode)
            {
                EnsureDisplay();
                ApplyPendingActiveCell();
                if (_view.CurrentCell != null && !_view.CurrentCell.ReadOnly)
                {
                    if (!_view.Focused) _view.Focus();
                    _view.BeginEdit(true);
                }
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        #endregion

        #region Display

        private void Guard(MethodInvoker action)
        {
            if (_building) return;
            _eventDepth++;
            try
            {
                action();
            }
            finally
            {
                _eventDepth--;
            }
        }

        private void ScheduleRebuild()
        {
            _displayDirty = true;
            if (!IsHandleCreated || _rebuildPosted) return;
            _rebuildPosted = true;
            BeginInvoke(new MethodInvoker(delegate
            {
                _rebuildPosted = false;
                EnsureDisplay();
            }));
        }

        private void EnsureDisplay()
        {
            if (_displayDirty && _eventDepth == 0 && !_view.IsCurrentCellInEditMode) RebuildDisplay();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EnsureDisplay();
        }

        private static bool IsImage(Type t) { return t != null && typeof(Image).IsAssignableFrom(t); }
        private static bool IsBool(Type t) { return t == typeof(bool) || t == typeof(bool?); }

        private List<UltraGridBand> ShownBands()
        {
            List<UltraGridBand> list = new List<UltraGridBand>();
            foreach (UltraGridBand b in _core.Layout.Bands)
            {
                if (b.IsShown) list.Add(b);
            }
            return list;
        }

        /// <summary>Recreates the DataGridView's columns and rows from the bands and rows.</summary>
        private void RebuildDisplay()
        {
            _displayDirty = false;
            UltraGridRow currentRow = ActiveRow;
            string currentKey = _view.CurrentCell == null ? null : (string)_view.Columns[_view.CurrentCell.ColumnIndex].Tag;
            int firstShown = _view.FirstDisplayedScrollingRowIndex;
            _building = true;
            try
            {
                _view.Rows.Clear();
                _view.Columns.Clear();
                UltraGridBand root = _core.RootBand;
                bool editable = false;

                // One grid column per column key shown in any band; the header joins the captions.
                Dictionary<string, List<string>> captions = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                foreach (UltraGridBand band in ShownBands())
                {
                    if (band.AllowsUpdate) editable = true;
                    foreach (UltraGridColumn c in band.Columns.InDisplayOrder())
                    {
                        if (c.Hidden) continue;
                        if (!captions.ContainsKey(c.Key))
                        {
                            DataGridViewTextBoxColumn gc = new DataGridViewTextBoxColumn();
                            gc.Tag = c.Key;
                            // HeaderClickAction is ignored and a header click never sorts here,
                            // whereas SortMulti in the Infragistics grid sorts by the clicked
                            // column and Ctrl+click adds further sort columns.
                            gc.SortMode = DataGridViewColumnSortMode.NotSortable;
                            gc.MinimumWidth = Math.Max(2, c.MinWidth);
                            gc.Width = c.Width > 0 ? Math.Max(c.Width, gc.MinimumWidth) : Math.Max(100, gc.MinimumWidth);
                            captions[c.Key] = new List<string>();
                            _view.Columns.Add(gc);
                        }
                        if (!captions[c.Key].Contains(c.Header.Caption)) captions[c.Key].Add(c.Header.Caption);
                    }
                }
                foreach (DataGridViewColumn gc in _view.Columns) gc.HeaderText = string.Join(" / ", captions[(string)gc.Tag].ToArray());
                // A single header row serves every band here, so only the root band's
                // ColHeadersVisible counts, while the Infragistics grid shows a separate header
                // row, and its own set of columns, for each band.
                _view.ColumnHeadersVisible = root == null || root.ColHeadersVisible;
                _view.RowHeadersVisible = _core.Layout.Override.RowSelectors != DefaultableBoolean.False;
                _view.SelectionMode = editable ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.FullRowSelect;

                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                if (root != null && root.IsShown && _view.Columns.Count > 0) EmitRows(_core.Rows, root, null, 0, rows);
                _view.Rows.AddRange(rows.ToArray());
                if (_view.Rows.Count > 0 && firstShown >= 0)
                {
                    try { _view.FirstDisplayedScrollingRowIndex = Math.Min(firstShown, _view.Rows.Count - 1); }
                    catch (InvalidOperationException) { }
                }
                if (_pendingActiveCell == null && currentRow != null && !currentRow.IsDeleted && currentKey != null)
                {
                    UltraGridColumn col = currentRow.Band.Columns.Find(currentKey);
                    if (col != null) _pendingActiveCell = currentRow.Cells.Get(col);
                }
                if (_pendingActiveCell == null) _view.CurrentCell = null;
            }
            finally
            {
                _building = false;
            }
            ApplyPendingActiveCell();
            ShowModelSelection();
        }

        /// <summary>Selects the grid rows whose rows are selected.</summary>
        private void ShowModelSelection()
        {
            _building = true;
            try
            {
                foreach (DataGridViewRow r in _view.Rows)
                {
                    UltraGridRow m = r.Tag as UltraGridRow;
                    bool want = m != null && m.IsSelected;
                    if (r.Selected != want) r.Selected = want;
                }
            }
            finally
            {
                _building = false;
            }
        }

        private void EmitRows(IEnumerable<UltraGridRow> rows, UltraGridBand band, UltraGridRow parent, int depth, List<DataGridViewRow> output)
        {
            AllowAddNew add = band.EffectiveAllowAddNew;
            bool canAdd = add != AllowAddNew.Default && _core.CanAdd(band, parent);
            if (canAdd && add == AllowAddNew.FixedAddRowOnTop) output.Add(MakeRow(_core.GetTemplateRow(band, parent), depth));
            foreach (UltraGridRow row in rows)
            {
                if (row.Hidden) continue;
                output.Add(MakeRow(row, depth));
                // Child rows are always listed under their parent, marked by '>' characters and a
                // tinted background, with nothing to collapse. In the Infragistics grid, child
                // rows sit under an expansion indicator and appear only while their parent row is
                // expanded.
                foreach (UltraGridBand child in band.ChildBands)
                {
                    List<UltraGridRow> childRows;
                    if (!child.IsShown || !row.ChildRows.TryGetValue(child, out childRows)) continue;
                    EmitRows(childRows, child, row, depth + 1, output);
                }
            }
            if (canAdd && add != AllowAddNew.FixedAddRowOnTop) output.Add(MakeRow(_core.GetTemplateRow(band, parent), depth));
        }

        private DataGridViewRow MakeRow(UltraGridRow row, int depth)
        {
            DataGridViewRow r = new DataGridViewRow();
            r.Tag = row;
            r.HeaderCell.Value = row.IsTemplate ? "*" : new string('>', depth);
            if (depth > 0) r.DefaultCellStyle.BackColor = depth % 2 == 1 ? Color.FromArgb(240, 245, 255) : Color.FromArgb(245, 255, 240);
            if (row.IsTemplate) r.DefaultCellStyle.BackColor = SystemColors.ControlLight;
            bool rowEditable = row.Band.AllowsUpdate && row.Activation != Activation.NoEdit;
            foreach (DataGridViewColumn gc in _view.Columns)
            {
                UltraGridColumn col = row.Band.Columns.Find((string)gc.Tag);
                DataGridViewCell cell;
                if (col == null || col.Hidden)
                {
                    cell = new DataGridViewTextBoxCell();
                    r.Cells.Add(cell);
                    cell.ReadOnly = true;
                    continue;
                }
                bool cellEditable = rowEditable && !IsImage(col.DataType) && (col.Property == null || !col.Property.IsReadOnly);
                if (col.ValueList != null)
                {
                    cell = new DataGridViewTextBoxCell();
                    cell.Tag = new ValueListCell(col.ValueList, cellEditable);
                    cellEditable = false;
                }
                else if (IsBool(col.DataType))
                {
                    cell = new DataGridViewCheckBoxCell();
                }
                else if (IsImage(col.DataType))
                {
                    cell = new DataGridViewImageCell();
                    cell.Style.NullValue = null;
                }
                else
                {
                    DataGridViewTextBoxCell text = new DataGridViewTextBoxCell();
                    if (col.MaxLength > 0) text.MaxInputLength = col.MaxLength;
                    cell = text;
                }
                r.Cells.Add(cell);
                cell.Value = CellDisplayValue(cell, row.Cells.Get(col).Value);
                cell.ReadOnly = !cellEditable;
            }
            return r;
        }

        private static readonly Image NoImage = new Bitmap(1, 1);

        private static object CellDisplayValue(DataGridViewCell cell, object value)
        {
            if (cell is DataGridViewCheckBoxCell) return value is bool ? value : false;
            // Mono draws its error image for an image cell without a value: an empty image instead.
            if (cell is DataGridViewImageCell) return value ?? NoImage;
            if (value == null) return null;
            ValueListCell list = cell.Tag as ValueListCell;
            if (list != null) return list.List.TextOf(value) ?? value.ToString();
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        /// <summary>Copies the current values into the shown cells (not the one being edited).</summary>
        private void RefreshValues()
        {
            _building = true;
            try
            {
                foreach (DataGridViewRow r in _view.Rows)
                {
                    UltraGridRow row = r.Tag as UltraGridRow;
                    if (row == null || row.IsTemplate || row.IsDeleted) continue;
                    foreach (DataGridViewCell cell in r.Cells)
                    {
                        if (_view.IsCurrentCellInEditMode && cell == _view.CurrentCell) continue;
                        UltraGridColumn col = row.Band.Columns.Find((string)_view.Columns[cell.ColumnIndex].Tag);
                        if (col == null || col.Hidden) continue;
                        object v = CellDisplayValue(cell, row.Cells.Get(col).Value);
                        if (!Equals(cell.Value, v)) cell.Value = v;
                    }
                }
            }
            finally
            {
                _building = false;
            }
        }

        private void ApplyPendingActiveCell()
        {
            UltraGridCell target = _pendingActiveCell;
            if (target == null || _displayDirty) return;
            _pendingActiveCell = null;
            foreach (DataGridViewRow r in _view.Rows)
            {
                if (r.Tag != target.Row) continue;
                DataGridViewCell found = null;
                foreach (DataGridViewCell c in r.Cells)
                {
                    string key = (string)_view.Columns[c.ColumnIndex].Tag;
                    if (string.Equals(key, target.Column.Key, StringComparison.OrdinalIgnoreCase)) { found = c; break; }
                    if (found == null && !c.ReadOnly) found = c;
                }
                if (found == null && r.Cells.Count > 0) found = r.Cells[0];
                if (found != null)
                {
                    _building = true;
                    try { _view.CurrentCell = found; }
                    finally { _building = false; }
                }
                return;
            }
        }

        private UltraGridCell ModelCell(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || columnIndex < 0 || rowIndex >= _view.Rows.Count) return null;
            UltraGridRow row = _view.Rows[rowIndex].Tag as UltraGridRow;
            if (row == null) return null;
            UltraGridColumn col = row.Band.Columns.Find((string)_view.Columns[columnIndex].Tag);
            return col == null ? null : row.Cells.Get(col);
        }

        #endregion

        #region Editing

        /// <summary>
        /// The first change in a cell: an add row becomes a new item of its band's list
        /// (BeforeRowInsert, AfterRowInsert), then CellChange. Returns the grid row's row.
        /// </summary>
        private UltraGridRow OnFirstChange(DataGridViewRow gr, int columnIndex)
        {
            UltraGridRow row = gr.Tag as UltraGridRow;
            if (row == null) return null;
            if (row.IsTemplate)
            {
                BeforeRowInsertEventArgs bi = new BeforeRowInsertEventArgs(row.Band, row.ParentRow);
                if (BeforeRowInsert != null) BeforeRowInsert(this, bi);
                if (bi.Cancel) return null;
                UltraGridRow added = _core.AddNew(row);
                if (added == null) return null;
                gr.Tag = added;
                gr.HeaderCell.Value = string.Empty;
                _addedInThisEdit = added;
                if (AfterRowInsert != null) AfterRowInsert(this, new RowEventArgs(added));
                _displayDirty = true;
                row = added;
            }
            UltraGridCell cell = ModelCell(gr.Index, columnIndex);
            if (cell != null && CellChange != null) CellChange(this, new CellEventArgs(cell));
            return row;
        }

        private void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            object fv = _view.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue;
            _editStartText = fv == null ? string.Empty : fv.ToString();
            _editorChanged = false;
        }

        private void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            if (_editor != null) _editor.TextChanged -= OnEditorTextChanged;
            _editor = e.Control;
            if (_editor != null) _editor.TextChanged += OnEditorTextChanged;
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            if (_building || _editorChanged || !_view.IsCurrentCellInEditMode || sender != _view.EditingControl) return;
            if (((Control)sender).Text == _editStartText) return;
            _editorChanged = true;
            Guard(delegate
            {
                DataGridViewCell c = _view.CurrentCell;
                if (c != null && OnFirstChange(_view.Rows[c.RowIndex], c.ColumnIndex) == null) _view.CancelEdit();
            });
        }

        private void OnDirtyStateChanged()
        {
            DataGridViewCell c = _view.CurrentCell;
            if (!_view.IsCurrentCellDirty || c == null) return;
            if (!_editorChanged && !(c is DataGridViewCheckBoxCell))
            {
                _editorChanged = true;
                if (OnFirstChange(_view.Rows[c.RowIndex], c.ColumnIndex) == null) _view.CancelEdit();
            }
            if (c is DataGridViewCheckBoxCell) _view.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && _view.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewCheckBoxCell)
            {
                _view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            UltraGridCell cell = ModelCell(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            if (BeforeCellDeactivate != null)
            {
                CancelEventArgs ce = new CancelEventArgs();
                BeforeCellDeactivate(this, ce);
                if (ce.Cancel) { e.Cancel = true; return; }
            }
            if (_view.IsCurrentCellInEditMode && BeforeExitEditMode != null)
            {
                BeforeExitEditModeEventArgs be = new BeforeExitEditModeEventArgs(false, false);
                BeforeExitEditMode(this, be);
                if (be.Cancel) e.Cancel = true;
            }
        }

        private void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            DataGridViewRow gr = _view.Rows[e.RowIndex];
            DataGridViewCell gc = gr.Cells[e.ColumnIndex];
            UltraGridRow row = gr.Tag as UltraGridRow;
            if (row == null || row.IsDeleted) return;
            if (row.IsTemplate)
            {
                // A value reached an add row without a typed change being seen first.
                if (gc.Value == null || (gc.Value is string && ((string)gc.Value).Length == 0) || Equals(gc.Value, false)) return;
                if (OnFirstChange(gr, e.ColumnIndex) == null)
                {
                    _building = true;
                    try { gc.Value = null; }
                    finally { _building = false; }
                    return;
                }
            }
            UltraGridCell cell = ModelCell(e.RowIndex, e.ColumnIndex);
            if (cell != null) UpdateCell(cell, gc.Value, gc);
        }

        /// <summary>BeforeCellUpdate, the new value into the item, AfterCellUpdate; on refusal the shown value is restored.</summary>
        private bool UpdateCell(UltraGridCell cell, object newValue, DataGridViewCell gc)
        {
            Type type = cell.Column.Property != null ? cell.Column.Property.PropertyType : cell.Column.DataType;
            if (!TryStore(cell, gc, delegate { if (type != null) newValue = GridCore.ConvertTo(newValue, type); })) return false;
            if (Equals(newValue, cell.Value)) return true;
            BeforeCellUpdateEventArgs bu = new BeforeCellUpdateEventArgs(cell, newValue);
            if (BeforeCellUpdate != null) BeforeCellUpdate(this, bu);
            if (bu.Cancel || cell.Row.IsDeleted)
            {
                RestoreCell(gc, cell);
                return false;
            }
            if (!TryStore(cell, gc, delegate { cell.Value = newValue; })) return false;
            cell.Row.IsDirty = true;
            if (AfterCellUpdate != null) AfterCellUpdate(this, new CellEventArgs(cell));
            return true;
        }

        /// <summary>Runs a conversion or store; a failure raises CellDataError and restores the shown value.</summary>
        private bool TryStore(UltraGridCell cell, DataGridViewCell gc, MethodInvoker action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception)
            {
                if (CellDataError != null) CellDataError(this, new CellDataErrorEventArgs(cell));
                RestoreCell(gc, cell);
                return false;
            }
        }

        private void RestoreCell(DataGridViewCell gc, UltraGridCell cell)
        {
            if (gc == null) return;
            _building = true;
            try { gc.Value = CellDisplayValue(gc, cell.Value); }
            finally { _building = false; }
        }

        private void OnCellEndEdit()
        {
            _addedInThisEdit = null;
            _editorChanged = false;
            if (_displayDirty) ScheduleRebuild();
        }

        /// <summary>Escape while editing: BeforeExitEditMode (cancelling); a row added by this edit is dropped.</summary>
        internal void OnEscapeInEdit()
        {
            UltraGridCell cell = ActiveCell;
            if (BeforeExitEditMode != null) BeforeExitEditMode(this, new BeforeExitEditModeEventArgs(false, true));
            UltraGridRow added = _addedInThisEdit;
            _addedInThisEdit = null;
            if (added != null && !added.IsDeleted && cell != null && cell.Row == added) _core.Remove(added);
        }

        private void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            UltraGridRow row = e.RowIndex < 0 || e.RowIndex >= _view.Rows.Count ? null : _view.Rows[e.RowIndex].Tag as UltraGridRow;
            if (row == null || !row.IsDirty || row.IsDeleted || BeforeRowUpdate == null) return;
            CancelableRowEventArgs ce = new CancelableRowEventArgs(row);
            BeforeRowUpdate(this, ce);
            if (ce.Cancel) e.Cancel = true;
        }

        private void OnRowValidated(DataGridViewCellEventArgs e)
        {
            UltraGridRow row = e.RowIndex < 0 || e.RowIndex >= _view.Rows.Count ? null : _view.Rows[e.RowIndex].Tag as UltraGridRow;
            if (row == null || !row.IsDirty) return;
            row.IsDirty = false;
            if (!row.IsDeleted && AfterRowUpdate != null) AfterRowUpdate(this, new RowEventArgs(row));
        }

        private void OnViewSelectionChanged()
        {
            if (!_view.UserActed)
            {
                // Selection made by the view itself while it comes up is undone.
                if (IsHandleCreated) BeginInvoke(new MethodInvoker(ShowModelSelection));
                return;
            }
            foreach (DataGridViewRow r in _view.Rows)
            {
                UltraGridRow row = r.Tag as UltraGridRow;
                if (row != null) row.IsSelected = r.Selected && !row.IsTemplate;
            }
        }

        private void OnViewDataError(DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            UltraGridCell cell = ModelCell(e.RowIndex, e.ColumnIndex);
            if (cell != null && CellDataError != null) CellDataError(this, new CellDataErrorEventArgs(cell));
        }

        private void OnViewKeyDown(KeyEventArgs e)
        {
            DataGridViewCell current = _view.CurrentCell;
            if (current != null && current.Tag is ValueListCell && !_view.IsCurrentCellInEditMode
                && (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Space || (e.Alt && e.KeyCode == Keys.Down)))
            {
                e.Handled = true;
                ShowValueList(current);
                return;
            }
            if (e.KeyCode != Keys.Delete || _view.IsCurrentCellInEditMode) return;
            List<UltraGridRow> rows = new List<UltraGridRow>();
            foreach (UltraGridRow r in _core.AllRows())
            {
                if (r.IsSelected && !r.IsTemplate && r.Band.AllowsDelete) rows.Add(r);
            }
            if (rows.Count == 0) return;
            e.Handled = true;
            DeleteRows(rows.ToArray(), true);
        }

        #endregion

        #region Value lists

        private void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            DataGridViewCell c = _view.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (c.Tag is ValueListCell) ShowValueList(c);
        }

        /// <summary>Offers the value list's shown rows under the cell; a pick updates the cell.</summary>
        private void ShowValueList(DataGridViewCell gc)
        {
            ValueListCell info = (ValueListCell)gc.Tag;
            UltraGridCell cell = ModelCell(gc.RowIndex, gc.ColumnIndex);
            if (!info.Editable || cell == null) return;
            // The choices appear as a context menu of DisplayMember texts, with the current value
            // checked, whereas the Infragistics grid drops down the UltraDropDown itself as a
            // small grid with its columns.
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (UltraGridRow lr in info.List.Rows)
            {
                if (lr.Hidden) continue;
                object value = info.List.ValueOf(lr);
                ToolStripMenuItem item = new ToolStripMenuItem(info.List.DisplayOf(lr));
                item.Checked = Equals(value, cell.Value);
                int rowIndex = gc.RowIndex;
                int columnIndex = gc.ColumnIndex;
                item.Click += delegate { Guard(delegate { PickValue(rowIndex, columnIndex, value); }); };
                menu.Items.Add(item);
            }
            menu.Closed += delegate { BeginInvoke(new MethodInvoker(menu.Dispose)); };
            Rectangle r = _view.GetCellDisplayRectangle(gc.ColumnIndex, gc.RowIndex, false);
            menu.Show(_view, new Point(r.Left, r.Bottom));
        }

        private void PickValue(int rowIndex, int columnIndex, object value)
        {
            if (rowIndex >= _view.Rows.Count) return;
            DataGridViewRow gr = _view.Rows[rowIndex];
            if (OnFirstChange(gr, columnIndex) == null) return;
            UltraGridCell cell = ModelCell(rowIndex, columnIndex);
            if (cell == null) return;
            DataGridViewCell gc = gr.Cells[columnIndex];
            if (UpdateCell(cell, value, gc))
            {
                RestoreCell(gc, cell);
                if (CellListSelect != null) CellListSelect(this, new CellEventArgs(cell));
            }
            _addedInThisEdit = null;
            if (_displayDirty) ScheduleRebuild();
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            ValueListCell info = _view.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as ValueListCell;
            if (info == null || !info.Editable) return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            int x = e.CellBounds.Right - 12;
            int y = e.CellBounds.Top + e.CellBounds.Height / 2 - 2;
            e.Graphics.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
            e.Handled = true;
        }

        /// <summary>What a value-list cell keeps in its Tag.</summary>
        private class ValueListCell
        {
            internal ValueListCell(UltraDropDown list, bool editable)
            {
                List = list;
                Editable = editable;
            }

            internal readonly UltraDropDown List;
            internal readonly bool Editable;
        }

        #endregion

        #region IGridOwner


        void IGridOwner.OnLayoutInitialized(UltraGridLayout layout)
        {
            _displayDirty = true;
            if (InitializeLayout != null) InitializeLayout(this, new InitializeLayoutEventArgs(layout));
        }

        void IGridOwner.OnInitializeRow(UltraGridRow row)
        {
            if (InitializeRow != null) InitializeRow(this, new InitializeRowEventArgs(row));
        }

        void IGridOwner.OnRowsChanged()
        {
            ScheduleRebuild();
        }

        void IGridOwner.OnValuesChanged()
        {
            if (!IsHandleCreated)
            {
                _displayDirty = true;
                return;
            }
            if (_refreshPosted) return;
            _refreshPosted = true;
            BeginInvoke(new MethodInvoker(delegate
            {
                _refreshPosted = false;
                if (!_displayDirty) RefreshValues();
            }));
        }

        void IGridOwner.OnSelectionSet(UltraGridRow row)
        {
            if (!_displayDirty) ShowModelSelection();
        }

        string IGridOwner.EditText(UltraGridCell cell)
        {
            if (!_view.IsCurrentCellInEditMode || _view.EditingControl == null) return null;
            UltraGridCell active = ActiveCell;
            return active != null && active.Row == cell.Row && active.Column == cell.Column ? _view.EditingControl.Text : null;
        }

        void IGridOwner.CancelEdit(UltraGridCell cell)
        {
            if (_view.IsCurrentCellInEditMode) _view.CancelEdit();
        }

        void IGridOwner.AutoResizeColumns()
        {
            EnsureDisplay();
            if (!_displayDirty) _view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        bool IGridOwner.DeleteRows(UltraGridRow[] rows, bool prompt)
        {
            return DeleteRows(rows, prompt);
        }

        /// <summary>BeforeRowsDeleted, the prompt when it asks for one, then removal from the lists.</summary>
        private bool DeleteRows(UltraGridRow[] rows, bool prompt)
        {
            BeforeRowsDeletedEventArgs e = new BeforeRowsDeletedEventArgs(rows, prompt);
            if (BeforeRowsDeleted != null) BeforeRowsDeleted(this, e);
            if (e.Cancel) return false;
            if (e.DisplayPromptMsg && MessageBox.Show(this, "Delete " + rows.Length + " selected row(s)?", "Delete Rows",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            foreach (UltraGridRow r in rows)
            {
                if (!r.IsDeleted) _core.Remove(r);
            }
            return true;
        }

        #endregion

        /// <summary>The DataGridView inside the grid; tells the grid about Escape while editing.</summary>
        private class GridView : DataGridView
        {
            private readonly UltraGrid _owner;

            internal GridView(UltraGrid owner)
            {
                _owner = owner;
            }

            /// <summary>True once the user has clicked or typed in the view.</summary>
            internal bool UserActed;

            protected override void OnMouseDown(MouseEventArgs e)
            {
                UserActed = true;
                base.OnMouseDown(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                UserActed = true;
                base.OnKeyDown(e);
            }

            /// <summary>The grid's selection stays as set in code when the view first shows.</summary>
            protected override void OnHandleCreated(EventArgs e)
            {
                _owner._building = true;
                try
                {
                    base.OnHandleCreated(e);
                }
                finally
                {
                    _owner._building = false;
                }
                _owner.ShowModelSelection();
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                UserActed = true;
                if (keyData == Keys.Escape && IsCurrentCellInEditMode) _owner.OnEscapeInEdit();
                return base.ProcessDialogKey(keyData);
            }
        }
    }

    #endregion
}
