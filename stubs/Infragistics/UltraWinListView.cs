// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win.UltraWinListView),
// written for this project. Only the members the project calls. The list view wraps a standard
// ListView in details view: a main column (item value and image) and keyed sub-item columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle
    {
        Details
    }

    public class UltraListViewSubItem
    {
        public object Value { get; set; }
    }

    public class UltraListViewItem
    {
        private readonly Appearance _appearance = new Appearance();
        internal ListViewItem ViewItem;

        public UltraListViewItem(object value, UltraListViewSubItem[] subItems)
        {
            Value = value;
            SubItems = subItems ?? new UltraListViewSubItem[0];
        }

        public object Value { get; set; }
        public string Key { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get { return _appearance; } }
        internal UltraListViewSubItem[] SubItems { get; private set; }

        public bool IsSelected
        {
            get { return ViewItem != null && ViewItem.Selected; }
        }
    }

    /// <summary>A column: the main one or a sub-item column.</summary>
    public class UltraListViewColumnBase
    {
        private string _text;
        private int _width = 100;
        internal UltraListView Owner;

        public string Key { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; if (Owner != null) Owner.RebuildColumns(); }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; if (Owner != null) Owner.RebuildColumns(); }
        }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn(string key)
        {
            Key = key;
        }
    }

    public class UltraListViewSubItemColumnsCollection : IEnumerable<UltraListViewSubItemColumn>
    {
        private readonly List<UltraListViewSubItemColumn> _columns = new List<UltraListViewSubItemColumn>();
        private readonly UltraListView _owner;

        internal UltraListViewSubItemColumnsCollection(UltraListView owner)
        {
            _owner = owner;
        }

        public UltraListViewSubItemColumn this[string key]
        {
            get
            {
                foreach (UltraListViewSubItemColumn c in _columns)
                {
                    if (c.Key == key) return c;
                }
                throw new ArgumentException("No column with key '" + key + "'.");
            }
        }

        public void AddRange(UltraListViewSubItemColumn[] columns)
        {
            foreach (UltraListViewSubItemColumn c in columns)
            {
                c.Owner = _owner;
                _columns.Add(c);
            }
            _owner.RebuildColumns();
        }

        public IEnumerator<UltraListViewSubItemColumn> GetEnumerator() { return _columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _columns.GetEnumerator(); }
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly List<UltraListViewItem> _items = new List<UltraListViewItem>();
        private readonly UltraListView _owner;

        internal UltraListViewItemsCollection(UltraListView owner)
        {
            _owner = owner;
        }

        public int Count { get { return _items.Count; } }
        public UltraListViewItem this[int index] { get { return _items[index]; } }

        public UltraListViewItem Add(UltraListViewItem item)
        {
            _items.Add(item);
            _owner.ShowItem(item);
            return item;
        }

        public void Clear()
        {
            _items.Clear();
            _owner.ClearItems();
        }

        public IEnumerator<UltraListViewItem> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>The selected items, in list order.</summary>
    public class UltraListViewSelectedItemsCollection
    {
        private readonly List<UltraListViewItem> _items;

        internal UltraListViewSelectedItemsCollection(List<UltraListViewItem> items)
        {
            _items = items;
        }

        public int Count { get { return _items.Count; } }
        public UltraListViewItem this[int index] { get { return _items[index]; } }
    }

    public class UltraListViewItemSettings
    {
        internal ListView View;

        public bool HideSelection
        {
            get { return View.HideSelection; }
            set { View.HideSelection = value; }
        }

        public bool SubItemsVisibleInToolTipByDefault
        {
            get { return View.ShowItemToolTips; }
            set { View.ShowItemToolTips = value; }
        }
    }

    public class UltraListViewDetailsSettings
    {
        internal ListView View;

        public bool FullRowSelect
        {
            get { return View.FullRowSelect; }
            set { View.FullRowSelect = value; }
        }
    }

    public class UltraListView : UserControl, ISupportInitialize
    {
        private readonly ListView _view = new ListView();
        private readonly ImageList _images = new ImageList();
        private readonly UltraListViewItemsCollection _items;
        private readonly UltraListViewSubItemColumnsCollection _subItemColumns;
        private readonly UltraListViewMainColumn _mainColumn = new UltraListViewMainColumn();
        private readonly UltraListViewItemSettings _itemSettings = new UltraListViewItemSettings();
        private readonly UltraListViewDetailsSettings _detailsSettings = new UltraListViewDetailsSettings();
        private UIElementBorderStyle _borderStyle;
        private UltraListViewStyle _viewStyle;

        public UltraListView()
        {
            _items = new UltraListViewItemsCollection(this);
            _subItemColumns = new UltraListViewSubItemColumnsCollection(this);
            _mainColumn.Owner = this;
            _itemSettings.View = _view;
            _detailsSettings.View = _view;
            _images.ColorDepth = ColorDepth.Depth32Bit;
            _images.ImageSize = new Size(16, 16);
            _view.SmallImageList = _images;
            _view.View = System.Windows.Forms.View.Details;
            _view.Dock = DockStyle.Fill;
            Controls.Add(_view);
            RebuildColumns();
        }

        public UltraListViewItemsCollection Items { get { return _items; } }
        public UltraListViewSubItemColumnsCollection SubItemColumns { get { return _subItemColumns; } }
        public UltraListViewMainColumn MainColumn { get { return _mainColumn; } }
        public UltraListViewItemSettings ItemSettings { get { return _itemSettings; } }
        public UltraListViewDetailsSettings ViewSettingsDetails { get { return _detailsSettings; } }

        public UltraListViewSelectedItemsCollection SelectedItems
        {
            get
            {
                List<UltraListViewItem> selected = new List<UltraListViewItem>();
                foreach (UltraListViewItem item in _items)
                {
                    if (item.IsSelected) selected.Add(item);
                }
                return new UltraListViewSelectedItemsCollection(selected);
            }
        }

        /// <summary>Only the details view is used (and shown).</summary>
        public UltraListViewStyle View
        {
            get { return _viewStyle; }
            set { _viewStyle = value; }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                // Any border style other than None gives a plain single line in this stub, whereas
                // Infragistics draws each UIElementBorderStyle (such as inset, raised or rounded)
                // in its own way.
                _view.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal void RebuildColumns()
        {
            _view.Columns.Clear();
            _view.Columns.Add(_mainColumn.Text ?? string.Empty, _mainColumn.Width);
            foreach (UltraListViewSubItemColumn c in _subItemColumns)
            {
                _view.Columns.Add(c.Text ?? string.Empty, c.Width);
            }
        }

        internal void ShowItem(UltraListViewItem item)
        {
            // The value, sub-item values and Appearance.Image are read only once, when the item is
            // added. Changing them afterwards does not update the row in this stub, unlike
            // Infragistics, which redraws the item when its properties change.
            ListViewItem li = new ListViewItem(item.Value == null ? string.Empty : item.Value.ToString());
            foreach (UltraListViewSubItem sub in item.SubItems)
            {
                li.SubItems.Add(sub == null || sub.Value == null ? string.Empty : sub.Value.ToString());
            }
            Image img = item.Appearance.Image as Image;
            if (img != null)
            {
                string key = "img" + img.GetHashCode();
                if (!_images.Images.ContainsKey(key)) _images.Images.Add(key, img);
                li.ImageKey = key;
            }
            li.Tag = item;
            item.ViewItem = li;
            _view.Items.Add(li);
        }

        internal void ClearItems()
        {
            _view.Items.Clear();
        }
    }
}
