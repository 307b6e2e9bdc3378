// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win.UltraWinExplorerBar),
// written for this project. Only the members the project calls. The explorer bar is a panel that
// lists its groups (a header each, click to fold) and their items (flat buttons); clicking an item
// raises ItemClick with that item. Looks-only settings are stored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum UltraExplorerBarStyle
    {
        VisualStudio2005Toolbox
    }

    public enum UltraExplorerBarViewStyle
    {
        VisualStudio2005
    }

    public enum ItemDragStyle
    {
        None
    }

    public enum ItemHotTrackStyle
    {
        HighlightEntireItem
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item)
        {
            Item = item;
        }

        public UltraExplorerBarItem Item { get; private set; }
    }

    public class AppearancesSmall
    {
        public Appearance Appearance { get; set; }
    }

    /// <summary>Item settings, of the whole bar (ItemSettings) or of one item (Settings).</summary>
    public class UltraExplorerBarItemSettings
    {
        private readonly AppearancesSmall _appearancesSmall = new AppearancesSmall();

        public AppearancesSmall AppearancesSmall { get { return _appearancesSmall; } }
        public ItemDragStyle AllowDragCopy { get; set; }
        public ItemDragStyle AllowDragMove { get; set; }
        /// <summary>
        /// AllowEdit is stored only, and items here cannot be renamed by the user, whereas the
        /// Infragistics explorer bar lets items be edited in place when editing is allowed.
        /// </summary>
        public DefaultableBoolean AllowEdit { get; set; }
        public UIElementBorderStyle HotTrackBorderStyle { get; set; }
        public ItemHotTrackStyle HotTrackStyle { get; set; }
    }

    public class UltraExplorerBarGroupSettings
    {
        public UIElementButtonStyle HeaderButtonStyle { get; set; }
    }

    public class UltraExplorerBarItem
    {
        private readonly UltraExplorerBarItemSettings _settings = new UltraExplorerBarItemSettings();
        private string _text;

        public string Key { get; set; }
        public string ForceApplyResources { get; set; }
        public UltraExplorerBarItemSettings Settings { get { return _settings; } }
        internal UltraExplorerBarGroup Group { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; if (Group != null) Group.Changed(); }
        }
    }

    public class UltraExplorerBarItemsCollection : IEnumerable<UltraExplorerBarItem>
    {
        private readonly List<UltraExplorerBarItem> _items = new List<UltraExplorerBarItem>();
        private readonly UltraExplorerBarGroup _group;

        internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group)
        {
            _group = group;
        }

        public void AddRange(UltraExplorerBarItem[] items)
        {
            foreach (UltraExplorerBarItem item in items)
            {
                item.Group = _group;
                _items.Add(item);
            }
            _group.Changed();
        }

        public IEnumerator<UltraExplorerBarItem> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class UltraExplorerBarGroup
    {
        private readonly UltraExplorerBarItemsCollection _items;
        private string _text;

        public UltraExplorerBarGroup()
        {
            _items = new UltraExplorerBarItemsCollection(this);
            Expanded = true;
        }

        public string Key { get; set; }
        public string ForceApplyResources { get; set; }
        public UltraExplorerBarItemsCollection Items { get { return _items; } }
        internal UltraExplorerBar Bar { get; set; }
        internal bool Expanded { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; Changed(); }
        }

        internal void Changed()
        {
            if (Bar != null) Bar.Rebuild();
        }
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly List<UltraExplorerBarGroup> _groups = new List<UltraExplorerBarGroup>();
        private readonly UltraExplorerBar _bar;

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar)
        {
            _bar = bar;
        }

        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (UltraExplorerBarGroup g in groups)
            {
                g.Bar = _bar;
                _groups.Add(g);
            }
            _bar.Rebuild();
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return _groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _groups.GetEnumerator(); }
    }

    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private readonly UltraExplorerBarGroupsCollection _groups;
        private readonly UltraExplorerBarGroupSettings _groupSettings = new UltraExplorerBarGroupSettings();
        private readonly UltraExplorerBarItemSettings _itemSettings = new UltraExplorerBarItemSettings();
        private Size _imageSizeSmall = new Size(16, 16);
        private UIElementBorderStyle _borderStyle;

        public event ItemClickEventHandler ItemClick;

        public UltraExplorerBar()
        {
            _groups = new UltraExplorerBarGroupsCollection(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public UltraExplorerBarGroupsCollection Groups { get { return _groups; } }
        public UltraExplorerBarGroupSettings GroupSettings { get { return _groupSettings; } }
        public UltraExplorerBarItemSettings ItemSettings { get { return _itemSettings; } }
        public string SettingsKey { get; set; }
        /// <summary>
        /// ShowDefaultContextMenu is stored only and no context menu is shown on a right click
        /// here, unlike the Infragistics explorer bar, which shows its built-in context menu when
        /// this is true.
        /// </summary>
        public bool ShowDefaultContextMenu { get; set; }
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public Size ImageSizeSmall
        {
            get { return _imageSizeSmall; }
            set { _imageSizeSmall = value; Rebuild(); }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Raises <see cref="ItemClick"/> for an item, as a click on it does.</summary>
        protected virtual void OnItemClick(ItemEventArgs e)
        {
            if (ItemClick != null) ItemClick(this, e);
        }

        /// <summary>Recreates the headers and item buttons from the groups.</summary>
        internal void Rebuild()
        {
            SuspendLayout();
            while (Controls.Count > 0)
            {
                Control c = Controls[0];
                Controls.RemoveAt(0);
                c.Dispose();
            }
            int itemHeight = Math.Max(_imageSizeSmall.Height + 6, Font.Height + 8);
            foreach (UltraExplorerBarGroup group in _groups)
            {
                Label header = new Label();
                header.AutoSize = false;
                header.BackColor = SystemColors.ControlDark;
                header.ForeColor = SystemColors.ControlLightLight;
                header.Font = new Font(Font, FontStyle.Bold);
                header.TextAlign = ContentAlignment.MiddleLeft;
                header.Text = (group.Expanded ? "- " : "+ ") + (group.Text ?? group.Key);
                header.Height = Font.Height + 8;
                UltraExplorerBarGroup g = group;
                header.Click += delegate { g.Expanded = !g.Expanded; Rebuild(); };
                Controls.Add(header);
                if (!group.Expanded) continue;
                foreach (UltraExplorerBarItem item in group.Items)
                {
                    Button b = new Button();
                    b.FlatStyle = FlatStyle.Flat;
                    b.FlatAppearance.BorderSize = 0;
                    b.TextAlign = ContentAlignment.MiddleLeft;
                    b.ImageAlign = ContentAlignment.MiddleLeft;
                    b.TextImageRelation = TextImageRelation.ImageBeforeText;
                    b.Text = item.Text ?? item.Key;
                    b.Height = itemHeight;
                    Appearance a = item.Settings.AppearancesSmall.Appearance;
                    // Only an Appearance.Image that is itself an Image gives the button a picture
                    // here. The Infragistics Appearance.Image may also be an index or key into an
                    // image list, and such a value shows no image in this stub.
                    Image img = a == null ? null : a.Image as Image;
                    if (img != null) b.Image = new Bitmap(img, _imageSizeSmall);
                    UltraExplorerBarItem clicked = item;
                    b.Click += delegate { OnItemClick(new ItemEventArgs(clicked)); };
                    Controls.Add(b);
                }
            }
            ResumeLayout(true);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int y = AutoScrollPosition.Y;
            int width = ClientSize.Width;
            foreach (Control c in Controls)
            {
                c.SetBounds(0, y, width, c.Height);
                y += c.Height;
            }
            AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
            base.OnLayout(levent);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Rebuild();
        }
    }
}
