// Stand-in for DevExpress XtraBars bar items and item links, shown as Windows Forms tool strip items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility
	{
		Always,
		Never,
		OnlyInRuntime
	}

	public enum BarItemBorderStyle
	{
		None,
		Single
	}

	public enum BarButtonStyle
	{
		Default,
		Check
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		private readonly BarItem m_item;

		public ItemClickEventArgs(BarItem item)
		{
			m_item = item;
		}

		public BarItem Item
		{
			get { return m_item; }
		}
	}

	/// <summary>
	/// A key combination that clicks an item while the manager's form is active.
	/// </summary>
	public class BarShortcut
	{
		private readonly Keys m_key;

		public BarShortcut(Keys key)
		{
			m_key = key;
		}

		internal Keys Key
		{
			get { return m_key; }
		}
	}

	/// <summary>
	/// Where an item is shown: in a menu (main menu or drop-down), on a tool bar or on a status bar.
	/// </summary>
	internal enum ViewKind
	{
		Menu,
		Tool,
		Status
	}

	/// <summary>
	/// A command. Every place that shows it holds a link, and every link keeps the tool strip items it
	/// created, so a property change reaches all of them.
	/// </summary>
	public class BarItem : Component
	{
		private string m_caption = string.Empty;
		private bool m_enabled = true;
		private int m_imageIndex = -1;
		private BarItemVisibility m_visibility = BarItemVisibility.Always;
		private string m_hint;
		private BarShortcut m_shortcut;
		private BarManager m_manager;
		internal readonly List<BarItemLink> Links = new List<BarItemLink>();

		public event ItemClickEventHandler ItemClick;

		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value ?? string.Empty; Refresh(); }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; Refresh(); }
		}

		public int Id { get; set; }

		public string Name { get; set; }

		public object Tag { get; set; }

		public int ImageIndex
		{
			get { return m_imageIndex; }
			set { m_imageIndex = value; Refresh(); }
		}

		public BarItemVisibility Visibility
		{
			get { return m_visibility; }
			set { m_visibility = value; Refresh(); }
		}

		public string Hint
		{
			get { return m_hint; }
			set { m_hint = value; Refresh(); }
		}

		public BarShortcut ItemShortcut
		{
			get { return m_shortcut; }
			set { m_shortcut = value; Refresh(); }
		}

		internal BarManager Manager
		{
			get { return m_manager; }
			set { m_manager = value; Refresh(); }
		}

		internal bool IsShown
		{
			get { return m_visibility != BarItemVisibility.Never; }
		}

		/// <summary>
		/// Brings every tool strip item that shows this item up to date.
		/// </summary>
		internal void Refresh()
		{
			foreach (BarItemLink link in Links)
			{
				foreach (ToolStripItem view in link.Views)
					ApplyTo(view);
			}
		}

		internal ToolStripItem CreateView(BarItemLink link, ViewKind kind)
		{
			ToolStripItem view = NewView(kind);
			view.Tag = link;
			if (!(this is BarCustomContainerItem))
				view.Click += delegate { PerformClick(); };
			return view;
		}

		internal virtual ToolStripItem NewView(ViewKind kind)
		{
			return kind == ViewKind.Menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
		}

		internal virtual void ApplyTo(ToolStripItem view)
		{
			Image image = m_manager != null ? m_manager.GetImage(m_imageIndex) : null;
			view.Text = m_caption;
			view.Enabled = m_enabled;
			view.Available = IsShown;
			view.ToolTipText = m_hint;
			view.Image = image;
			ToolStripMenuItem menuItem = view as ToolStripMenuItem;
			if (menuItem != null)
			{
				// A menu item handles its own shortcut (the form's key preview then never sees the key);
				// keys a menu cannot take are only displayed.
				Keys key = m_shortcut != null ? m_shortcut.Key : Keys.None;
				bool valid = ToolStripManager.IsValidShortcut(key);
				menuItem.ShortcutKeys = valid ? key : Keys.None;
				menuItem.ShortcutKeyDisplayString = key != Keys.None && !valid
					? TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(key) : null;
			}
			else if (!(view is ToolStripLabel))
			{
				// Tool bar buttons show just their picture when they have one, as in a classic tool bar.
				view.DisplayStyle = image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
			}
		}

		/// <summary>
		/// Raises the item's ItemClick and then the manager's.
		/// </summary>
		internal virtual void PerformClick()
		{
			ItemClickEventArgs e = new ItemClickEventArgs(this);
			if (ItemClick != null)
				ItemClick(this, e);
			if (m_manager != null)
				m_manager.RaiseItemClick(e);
		}

		/// <summary>
		/// Replaces the items of a tool strip or drop-down with fresh views of the links.
		/// </summary>
		internal static void FillItems(ToolStripItemCollection target, BarItemLinkCollection links, ViewKind kind)
		{
			ReleaseViews(target);
			target.Clear();
			foreach (BarItemLink link in links)
			{
				if (link.BeginGroup && target.Count > 0)
					target.Add(new ToolStripSeparator());
				target.Add(link.CreateView(kind));
			}
		}

		/// <summary>
		/// Forgets the views among these tool strip items, which are about to be dropped.
		/// </summary>
		internal static void ReleaseViews(ToolStripItemCollection items)
		{
			foreach (ToolStripItem view in items)
			{
				BarItemLink link = view.Tag as BarItemLink;
				if (link != null)
					link.Views.Remove(view);
			}
		}
	}

	public class BarButtonItem : BarItem
	{
		private BarButtonStyle m_buttonStyle = BarButtonStyle.Default;
		private bool m_down;

		public BarButtonStyle ButtonStyle
		{
			get { return m_buttonStyle; }
			set { m_buttonStyle = value; Refresh(); }
		}

		/// <summary>
		/// The pressed state of a Check button.
		/// </summary>
		public bool Down
		{
			get { return m_down; }
			set { m_down = value; Refresh(); }
		}

		internal override void ApplyTo(ToolStripItem view)
		{
			base.ApplyTo(view);
			bool check = m_buttonStyle == BarButtonStyle.Check && m_down;
			if (view is ToolStripMenuItem)
				((ToolStripMenuItem)view).Checked = check;
			else if (view is ToolStripButton)
				((ToolStripButton)view).Checked = check;
		}

		internal override void PerformClick()
		{
			if (m_buttonStyle == BarButtonStyle.Check)
				Down = !m_down;
			base.PerformClick();
		}
	}

	/// <summary>
	/// Text on a bar; on the status bar it is a status label.
	/// </summary>
	public class BarStaticItem : BarItem
	{
		internal override ToolStripItem NewView(ViewKind kind)
		{
			return kind == ViewKind.Status ? new ToolStripStatusLabel() : new ToolStripLabel();
		}
	}

	/// <summary>
	/// An item that opens a drop-down of its own links.
	/// </summary>
	public class BarCustomContainerItem : BarItem
	{
		private readonly BarItemLinkCollection m_itemLinks;
		private readonly LinksInfo m_linksInfo;

		/// <summary>
		/// Raised before the drop-down opens; its links may be changed here.
		/// </summary>
		public event EventHandler Popup;

		public BarCustomContainerItem()
		{
			m_itemLinks = new BarItemLinkCollection(RebuildDropDowns);
			m_linksInfo = new LinksInfo(m_itemLinks);
		}

		public LinksInfo LinksPersistInfo
		{
			get { return m_linksInfo; }
		}

		public BarItemLinkCollection ItemLinks
		{
			get { return m_itemLinks; }
		}

		public BarItemLink AddItem(BarItem item)
		{
			return m_itemLinks.Add(item);
		}

		internal override ToolStripItem NewView(ViewKind kind)
		{
			ToolStripDropDownItem view = kind == ViewKind.Menu
				? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			FillDropDown(view);
			view.DropDownOpening += delegate
			{
				if (Popup != null)
					Popup(this, EventArgs.Empty);
				FillDropDown(view);
			};
			return view;
		}

		internal override void ApplyTo(ToolStripItem view)
		{
			base.ApplyTo(view);
			if (view is ToolStripDropDownButton)
				view.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
		}

		private void FillDropDown(ToolStripDropDownItem view)
		{
			FillItems(view.DropDownItems, m_itemLinks, ViewKind.Menu);
			// An empty drop-down would never open, so Popup could not fill it: keep a hidden entry.
			if (view.DropDownItems.Count == 0)
				view.DropDownItems.Add(new ToolStripMenuItem() { Available = false });
		}

		private void RebuildDropDowns()
		{
			foreach (BarItemLink link in Links)
			{
				foreach (ToolStripItem view in link.Views)
					FillDropDown((ToolStripDropDownItem)view);
			}
		}
	}

	public class BarSubItem : BarCustomContainerItem
	{
	}

	/// <summary>
	/// One appearance of an item in a bar, menu or drop-down.
	/// </summary>
	public class BarItemLink
	{
		private readonly BarItem m_item;
		private readonly BarItemLinkCollection m_owner;
		private bool m_beginGroup;
		internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

		internal BarItemLink(BarItem item, BarItemLinkCollection owner)
		{
			m_item = item;
			m_owner = owner;
		}

		internal BarItem Item
		{
			get { return m_item; }
		}

		/// <summary>
		/// Puts a separator before the item.
		/// </summary>
		public bool BeginGroup
		{
			get { return m_beginGroup; }
			set
			{
				if (m_beginGroup == value)
					return;
				m_beginGroup = value;
				m_owner.OnChanged();
			}
		}

		internal ToolStripItem CreateView(ViewKind kind)
		{
			ToolStripItem view = m_item.CreateView(this, kind);
			Views.Add(view);
			m_item.ApplyTo(view);
			return view;
		}
	}

	public class BarItemLinkCollection : IEnumerable
	{
		private readonly List<BarItemLink> m_links = new List<BarItemLink>();
		private readonly Action m_changed;

		internal BarItemLinkCollection(Action changed)
		{
			m_changed = changed;
		}

		internal BarItemLink Add(BarItem item)
		{
			BarItemLink link = new BarItemLink(item, this);
			m_links.Add(link);
			item.Links.Add(link);
			OnChanged();
			return link;
		}

		public void Clear()
		{
			foreach (BarItemLink link in m_links)
				link.Item.Links.Remove(link);
			m_links.Clear();
			OnChanged();
		}

		internal void OnChanged()
		{
			if (m_changed != null)
				m_changed();
		}

		public IEnumerator GetEnumerator()
		{
			return m_links.GetEnumerator();
		}
	}

	public class LinkPersistInfo
	{
		private readonly BarItem m_item;
		private readonly bool m_beginGroup;

		public LinkPersistInfo(BarItem item) : this(item, false)
		{
		}

		public LinkPersistInfo(BarItem item, bool beginGroup)
		{
			m_item = item;
			m_beginGroup = beginGroup;
		}

		internal BarItem Item
		{
			get { return m_item; }
		}

		internal bool BeginGroup
		{
			get { return m_beginGroup; }
		}
	}

	/// <summary>
	/// The designer's way of filling a link collection.
	/// </summary>
	public class LinksInfo
	{
		private readonly BarItemLinkCollection m_links;

		internal LinksInfo(BarItemLinkCollection links)
		{
			m_links = links;
		}

		public void AddRange(LinkPersistInfo[] items)
		{
			foreach (LinkPersistInfo info in items)
				m_links.Add(info.Item).BeginGroup = info.BeginGroup;
		}
	}
}
