// Stand-in for DevExpress XtraBars' BarManager, bars and popup menus, built on Windows Forms menu, tool and
// status strips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Objects;

namespace DevExpress.XtraBars
{
	public enum BarDockStyle
	{
		Top,
		Bottom
	}

	/// <summary>
	/// Serves one control (Form): shows its bars in the dock controls along the control's edges, clicks
	/// items by their shortcuts and raises ItemClick for every item clicked.
	/// </summary>
	public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
	{
		private readonly BarDockControls m_dockControls;
		private readonly BarItems m_items;
		private readonly Bars m_bars;
		private readonly DockWindowCollection m_dockWindows;
		private Control m_form;
		private Form m_keyForm;
		private object m_images;
		private Bar m_mainMenu;
		private Bar m_statusBar;
		private bool m_initializing;

		public event ItemClickEventHandler ItemClick;

		public BarManager()
		{
			m_dockControls = new BarDockControls(this);
			m_items = new BarItems(this);
			m_bars = new Bars(this);
			m_dockWindows = new DockWindowCollection(m_bars);
		}

		public BarManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public BarDockControls DockControls
		{
			get { return m_dockControls; }
		}

		public BarItems Items
		{
			get { return m_items; }
		}

		public Bars Bars
		{
			get { return m_bars; }
		}

		/// <summary>
		/// The bars, seen as windows docked along the form; each has a title bar element that gives the
		/// caption colours.
		/// </summary>
		public DockWindowCollection DockWindows
		{
			get { return m_dockWindows; }
		}

		public int MaxItemId { get; set; }

		public Bar MainMenu
		{
			get { return m_mainMenu; }
			set { m_mainMenu = value; UpdateBars(); }
		}

		public Bar StatusBar
		{
			get { return m_statusBar; }
			set { m_statusBar = value; UpdateBars(); }
		}

		/// <summary>
		/// An ImageList; items pick their pictures from it by ImageIndex.
		/// </summary>
		public object Images
		{
			get { return m_images; }
			set
			{
				m_images = value;
				foreach (BarItem item in m_items)
					item.Refresh();
			}
		}

		public Control Form
		{
			get { return m_form; }
			set
			{
				if (m_form != null)
				{
					m_form.HandleCreated -= OnFormHandleCreated;
					m_form.ParentChanged -= OnFormHandleCreated;
				}
				m_form = value;
				if (m_form != null)
				{
					m_form.HandleCreated += OnFormHandleCreated;
					m_form.ParentChanged += OnFormHandleCreated;
					HookKeys();
				}
				UpdateBars();
			}
		}

		/// <summary>
		/// Shows the menu when the control is right-clicked.
		/// </summary>
		public void SetPopupContextMenu(Control control, PopupMenuBase menu)
		{
			if (menu != null && menu.Manager == null)
				menu.Manager = this;
			control.ContextMenuStrip = menu != null ? menu.Strip : null;
		}

		void ISupportInitialize.BeginInit()
		{
			m_initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			m_initializing = false;
			UpdateBars();
		}

		internal Image GetImage(int index)
		{
			ImageList list = m_images as ImageList;
			if (list == null || index < 0 || index >= list.Images.Count)
				return null;
			return list.Images[index];
		}

		internal void RaiseItemClick(ItemClickEventArgs e)
		{
			if (ItemClick != null)
				ItemClick(this, e);
		}

		/// <summary>
		/// Puts every bar's strip into the top or bottom dock control, in the order of Bars.
		/// </summary>
		internal void UpdateBars()
		{
			if (m_initializing || m_form == null)
				return;
			if (m_dockControls.Count == 0 && m_bars.Count > 0)
			{
				// No dock controls were given: make the four edges and put them outermost on the form.
				for (int i = 0; i < 4; i++)
				{
					BarDockControl dockControl = new BarDockControl();
					m_dockControls.Add(dockControl);
					m_form.Controls.Add(dockControl);
				}
			}
			BarDockControl top = m_dockControls.Find(DockStyle.Top);
			BarDockControl bottom = m_dockControls.Find(DockStyle.Bottom);
			if (top == null || bottom == null)
				return;

			top.SuspendLayout();
			bottom.SuspendLayout();
			top.Controls.Clear();
			bottom.Controls.Clear();
			// Within a dock control the strip added last is docked first, so the first bar goes on top.
			for (int i = m_bars.Count - 1; i >= 0; i--)
			{
				Bar bar = m_bars[i];
				ViewKind kind = bar == m_mainMenu ? ViewKind.Menu : bar == m_statusBar ? ViewKind.Status : ViewKind.Tool;
				ToolStrip strip = bar.GetStrip(kind);
				(bar.DockStyle == BarDockStyle.Bottom ? bottom : top).Controls.Add(strip);
			}
			top.ResumeLayout();
			bottom.ResumeLayout();
			foreach (BarDockControl dockControl in m_dockControls)
				dockControl.UpdateHeight();
		}

		private void OnFormHandleCreated(object sender, EventArgs e)
		{
			HookKeys();
		}

		/// <summary>
		/// Item shortcuts work while the form that holds Form is active: that form previews the keys.
		/// </summary>
		private void HookKeys()
		{
			Form form = m_form.FindForm();
			if (form == m_keyForm)
				return;
			if (m_keyForm != null)
				m_keyForm.KeyDown -= OnFormKeyDown;
			m_keyForm = form;
			if (m_keyForm != null)
			{
				m_keyForm.KeyPreview = true;
				m_keyForm.KeyDown += OnFormKeyDown;
			}
		}

		private void OnFormKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled || m_form == null || !m_form.Visible || !m_form.Enabled)
				return;
			foreach (BarItem item in m_items)
			{
				if (item.ItemShortcut != null && item.ItemShortcut.Key == e.KeyData && item.Enabled && item.IsShown
					&& !(item is BarCustomContainerItem))
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					item.PerformClick();
					return;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_keyForm != null)
			{
				m_keyForm.KeyDown -= OnFormKeyDown;
				m_keyForm = null;
			}
			base.Dispose(disposing);
		}
	}

	public class BarItems : IEnumerable
	{
		private readonly BarManager m_manager;
		private readonly List<BarItem> m_items = new List<BarItem>();

		internal BarItems(BarManager manager)
		{
			m_manager = manager;
		}

		public void Add(BarItem item)
		{
			if (m_items.Contains(item))
				return;
			m_items.Add(item);
			item.Manager = m_manager;
		}

		public void AddRange(BarItem[] items)
		{
			foreach (BarItem item in items)
				Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}

	public class Bars : IEnumerable
	{
		private readonly BarManager m_manager;
		private readonly List<Bar> m_bars = new List<Bar>();

		internal Bars(BarManager manager)
		{
			m_manager = manager;
		}

		public int Count
		{
			get { return m_bars.Count; }
		}

		public Bar this[int index]
		{
			get { return m_bars[index]; }
		}

		public void Add(Bar bar)
		{
			if (m_bars.Contains(bar))
				return;
			m_bars.Add(bar);
			m_manager.UpdateBars();
		}

		public void AddRange(Bar[] bars)
		{
			foreach (Bar bar in bars)
				Add(bar);
		}

		public IEnumerator GetEnumerator()
		{
			return m_bars.GetEnumerator();
		}
	}

	public class OptionsBar
	{
		private readonly Bar m_bar;
		private bool m_useWholeRow;
		private bool m_multiLine;
		private bool m_drawDragBorder = true;

		internal OptionsBar(Bar bar)
		{
			m_bar = bar;
		}

		/// <summary>
		/// The bar takes a row of its own; every bar here is shown that way.
		/// </summary>
		public bool UseWholeRow
		{
			get { return m_useWholeRow; }
			set { m_useWholeRow = value; m_bar.ApplyOptions(); }
		}

		/// <summary>
		/// Items that do not fit wrap to another line instead of going to an overflow button.
		/// </summary>
		public bool MultiLine
		{
			get { return m_multiLine; }
			set { m_multiLine = value; m_bar.ApplyOptions(); }
		}

		/// <summary>
		/// Shows the grip at the left of the bar.
		/// </summary>
		public bool DrawDragBorder
		{
			get { return m_drawDragBorder; }
			set { m_drawDragBorder = value; m_bar.ApplyOptions(); }
		}
	}

	/// <summary>
	/// A row of item links: a MenuStrip when it is the manager's main menu, a StatusStrip when it is the
	/// status bar, a ToolStrip otherwise.
	/// </summary>
	public class Bar
	{
		private readonly BarManager m_manager;
		private readonly BarItemLinkCollection m_itemLinks;
		private readonly LinksInfo m_linksInfo;
		private readonly OptionsBar m_options;
		private BarDockStyle m_dockStyle = BarDockStyle.Top;
		private bool m_visible = true;
		private ToolStrip m_strip;
		private ViewKind m_kind;
		private TitleBarEl m_titleBar;

		public Bar(BarManager manager, string name)
		{
			m_manager = manager;
			BarName = name;
			m_itemLinks = new BarItemLinkCollection(Rebuild);
			m_linksInfo = new LinksInfo(m_itemLinks);
			m_options = new OptionsBar(this);
			if (manager != null)
				manager.Bars.Add(this);
		}

		public string BarName { get; set; }

		public BarDockStyle DockStyle
		{
			get { return m_dockStyle; }
			set
			{
				m_dockStyle = value;
				if (m_manager != null)
					m_manager.UpdateBars();
			}
		}

		public OptionsBar OptionsBar
		{
			get { return m_options; }
		}

		public LinksInfo LinksPersistInfo
		{
			get { return m_linksInfo; }
		}

		public BarItemLinkCollection ItemLinks
		{
			get { return m_itemLinks; }
		}

		public bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				if (m_strip == null)
					return;
				m_strip.Visible = value;
				BarDockControl dockControl = m_strip.Parent as BarDockControl;
				if (dockControl != null)
					dockControl.UpdateHeight();
			}
		}

		/// <summary>
		/// Read by the theme code through reflection for the colours of captions.
		/// </summary>
		private TitleBarEl TitleBar
		{
			get
			{
				if (m_titleBar == null)
					m_titleBar = new TitleBarEl(m_manager);
				return m_titleBar;
			}
		}

		internal ToolStrip Strip
		{
			get { return m_strip; }
		}

		internal ToolStrip GetStrip(ViewKind kind)
		{
			if (m_strip == null || m_kind != kind)
			{
				if (m_strip != null)
				{
					BarItem.ReleaseViews(m_strip.Items);
					m_strip.Dispose();
				}
				m_kind = kind;
				if (kind == ViewKind.Menu)
					m_strip = new MenuStrip();
				else if (kind == ViewKind.Status)
					m_strip = new StatusStrip() { SizingGrip = false };
				else
					m_strip = new ToolStrip();
				m_strip.Name = BarName;
				m_strip.Tag = this;
				m_strip.Dock = System.Windows.Forms.DockStyle.Top;
				m_strip.SizeChanged += delegate
				{
					BarDockControl dockControl = m_strip.Parent as BarDockControl;
					if (dockControl != null)
						dockControl.UpdateHeight();
				};
				Rebuild();
			}
			m_strip.Visible = m_visible;
			ApplyOptions();
			return m_strip;
		}

		internal void ApplyOptions()
		{
			if (m_strip == null)
				return;
			if (m_kind == ViewKind.Tool)
				m_strip.GripStyle = m_options.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
			if (m_kind != ViewKind.Status)
				m_strip.LayoutStyle = m_options.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
		}

		private void Rebuild()
		{
			if (m_strip != null)
				BarItem.FillItems(m_strip.Items, m_itemLinks, m_kind);
		}
	}

	/// <summary>
	/// A strip along one edge of the manager's form that holds the bars docked there.
	/// </summary>
	public class BarDockControl : Control
	{
		public BarDockControl()
		{
			TabStop = false;
			Size = Size.Empty;
		}

		/// <summary>
		/// Fits the control to the visible bars it holds (the side edges hold none); an empty one is
		/// hidden.
		/// </summary>
		internal void UpdateHeight()
		{
			int height = 0;
			if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
			{
				foreach (Control strip in Controls)
				{
					if (IsBarVisible(strip))
						height += strip.Height;
				}
				Height = height;
			}
			Visible = height > 0;
		}

		private static bool IsBarVisible(Control strip)
		{
			// Control.Visible reads false until the form is shown, so ask the bar itself.
			Bar bar = strip.Tag as Bar;
			return bar == null || bar.Visible;
		}
	}

	public class BarDockControls : IEnumerable
	{
		private static readonly DockStyle[] s_edges = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
		private readonly BarManager m_manager;
		private readonly List<BarDockControl> m_controls = new List<BarDockControl>();

		internal BarDockControls(BarManager manager)
		{
			m_manager = manager;
		}

		internal int Count
		{
			get { return m_controls.Count; }
		}

		/// <summary>
		/// The first four controls added take the top, bottom, left and right edges.
		/// </summary>
		public void Add(BarDockControl control)
		{
			if (m_controls.Contains(control))
				return;
			if (m_controls.Count < s_edges.Length)
				control.Dock = s_edges[m_controls.Count];
			m_controls.Add(control);
			m_manager.UpdateBars();
		}

		internal BarDockControl Find(DockStyle edge)
		{
			return m_controls.Find(c => c.Dock == edge);
		}

		public IEnumerator GetEnumerator()
		{
			return m_controls.GetEnumerator();
		}
	}

	public abstract class PopupMenuBase : Component
	{
		public BarManager Manager { get; set; }

		public string Name { get; set; }

		internal abstract ContextMenuStrip Strip { get; }
	}

	/// <summary>
	/// A context menu whose links are turned into menu items each time it opens.
	/// </summary>
	public class PopupMenu : PopupMenuBase, ISupportInitialize
	{
		private readonly BarItemLinkCollection m_itemLinks;
		private readonly LinksInfo m_linksInfo;
		private ContextMenuStrip m_strip;

		public PopupMenu()
		{
			m_itemLinks = new BarItemLinkCollection(Rebuild);
			m_linksInfo = new LinksInfo(m_itemLinks);
		}

		public PopupMenu(IContainer container) : this()
		{
			container.Add(this);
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

		internal override ContextMenuStrip Strip
		{
			get
			{
				if (m_strip == null)
				{
					m_strip = new ContextMenuStrip();
					m_strip.Opening += OnOpening;
					Rebuild();
				}
				return m_strip;
			}
		}

		/// <summary>
		/// The menu items follow the links at once, so the menu has its full size when it opens.
		/// </summary>
		private void Rebuild()
		{
			if (m_strip != null)
				BarItem.FillItems(m_strip.Items, m_itemLinks, ViewKind.Menu);
		}

		/// <summary>
		/// A menu with nothing to show does not open.
		/// </summary>
		private void OnOpening(object sender, CancelEventArgs e)
		{
			bool any = false;
			foreach (ToolStripItem view in m_strip.Items)
				any |= view.Available && !(view is ToolStripSeparator);
			e.Cancel = !any;
		}

		// Links are turned into menu items as they change, so nothing waits for the end of
		// initialization.
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_strip != null)
				m_strip.Dispose();
			base.Dispose(disposing);
		}
	}
}
