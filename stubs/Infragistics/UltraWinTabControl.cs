// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win.UltraWinTabControl),
// written for this project. Only the members the project calls. The tab control is a standard
// TabControl whose pages are the UltraTabPageControls named by its UltraTabs.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle
    {
        Office2003
    }

    /// <summary>The page that holds one tab's controls.</summary>
    public class UltraTabPageControl : TabPage
    {
    }

    /// <summary>
    /// Holds controls shown on every tab. The project puts no controls on it, so it is kept but
    /// not shown as a page of its own.
    /// </summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }

    /// <summary>One tab: its key, caption and page.</summary>
    public class UltraTab
    {
        private string _text;
        private UltraTabPageControl _tabPage;

        public string Key { get; set; }
        public string ForceApplyResources { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (_tabPage != null) _tabPage.Text = value;
            }
        }

        public UltraTabPageControl TabPage
        {
            get { return _tabPage; }
            set
            {
                _tabPage = value;
                if (_tabPage != null && _text != null) _tabPage.Text = _text;
            }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly List<UltraTab> _tabs = new List<UltraTab>();
        private readonly UltraTabControl _owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            _owner = owner;
        }

        public void AddRange(UltraTab[] tabs)
        {
            _tabs.AddRange(tabs);
            _owner.ArrangePages();
        }

        public IEnumerator<UltraTab> GetEnumerator() { return _tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _tabs.GetEnumerator(); }
    }

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private readonly UltraTabsCollection _tabs;

        public UltraTabControl()
        {
            _tabs = new UltraTabsCollection(this);
        }

        public UltraTabsCollection Tabs { get { return _tabs; } }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        public ViewStyle ViewStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Shows the pages in the order of <see cref="Tabs"/>.</summary>
        internal void ArrangePages()
        {
            foreach (UltraTab tab in _tabs)
            {
                if (tab.TabPage == null) continue;
                if (TabPages.Contains(tab.TabPage)) TabPages.Remove(tab.TabPage);
                TabPages.Add(tab.TabPage);
            }
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new PageCollection(this);
        }

        /// <summary>Leaves the shared-controls page out of the visible pages.</summary>
        private class PageCollection : TabControl.ControlCollection
        {
            public PageCollection(TabControl owner) : base(owner)
            {
            }

            public override void Add(Control value)
            {
                if (value is UltraTabSharedControlsPage) return;
                base.Add(value);
            }
        }
    }
}
