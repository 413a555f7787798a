// Stand-in for DevExpress XtraBars docking (DockManager, DockPanel, ControlContainer), built on Windows Forms
// docking: panels dock to an edge of the form, carry a caption bar, and a panel holding other panels shows them
// as tabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking.Helpers
{
	/// <summary>
	/// Root panels handed to a DockManager are added to its form, and Arrange sends controls of the
	/// type names listed in TopZIndexControls to the back so that they dock outermost. Each
	/// DockPanel maps its DockingStyle onto Windows Forms docking and paints its own 20-pixel
	/// caption, when it is a root panel, and a 22-pixel tab row, when it is tabbed. A tabbed panel
	/// stretches its visible child panels over its client area and shows only the current one:
	/// ActiveChild if it is visible, otherwise the first. Dragging a root panel's inner 4-pixel
	/// edge resizes it, down to 20 pixels at least.
	/// </summary>
	public enum DockMode
	{
		Standard
	}
}

namespace DevExpress.XtraBars.Docking
{
	using DevExpress.XtraBars.Docking.Helpers;

	public enum DockingStyle
	{
		Top,
		Bottom,
		Left,
		Right,
		Fill
	}

	/// <summary>
	/// These options are only stored and nothing in this stub reads them, so captions show no close
	/// or maximize button and a double-click floats nothing, unlike DevExpress, where these
	/// settings take effect.
	/// </summary>
	public class DockingOptions
	{
		public bool CloseActiveTabOnly { get; set; }

		public bool FloatOnDblClick { get; set; }

		public bool ShowCloseButton { get; set; }

		public bool ShowMaximizeButton { get; set; }
	}

	/// <summary>
	/// Nothing in this stub reads these options: panels never float and cannot be dragged to
	/// another edge, unlike DevExpress, where AllowFloating and the AllowDock settings govern such
	/// moves.
	/// </summary>
	public class DockPanelOptions
	{
		public DockPanelOptions()
		{
			AllowDockFill = AllowDockLeft = AllowDockRight = AllowDockTop = AllowFloating = true;
			FloatOnDblClick = ShowCloseButton = ShowMaximizeButton = true;
		}

		public bool AllowDockFill { get; set; }

		public bool AllowDockLeft { get; set; }

		public bool AllowDockRight { get; set; }

		public bool AllowDockTop { get; set; }

		public bool AllowFloating { get; set; }

		public bool FloatOnDblClick { get; set; }

		public bool ShowCloseButton { get; set; }

		public bool ShowMaximizeButton { get; set; }
	}

	/// <summary>
	/// Names of control types that keep the outer place on the form, docked before the panels.
	/// </summary>
	public class TopZIndexControlCollection
	{
		private readonly List<string> m_names = new List<string>();

		public void AddRange(string[] names)
		{
			m_names.AddRange(names);
		}

		internal bool Matches(Control control)
		{
			for (Type type = control.GetType(); type != null; type = type.BaseType)
			{
				if (m_names.Contains(type.FullName))
					return true;
			}
			return false;
		}
	}

	public class DockPanelCollection : IEnumerable
	{
		private readonly DockManager m_manager;
		private readonly List<DockPanel> m_panels = new List<DockPanel>();

		internal DockPanelCollection(DockManager manager)
		{
			m_manager = manager;
		}

		public void AddRange(DockPanel[] panels)
		{
			foreach (DockPanel panel in panels)
			{
				if (!m_panels.Contains(panel))
					m_panels.Add(panel);
				panel.Manager = m_manager;
			}
			m_manager.Arrange();
		}

		public IEnumerator GetEnumerator()
		{
			return m_panels.GetEnumerator();
		}
	}

	/// <summary>
	/// The dock windows of a bar manager: its bars.
	/// </summary>
	public class DockWindowCollection
	{
		private readonly Bars m_bars;

		internal DockWindowCollection(Bars bars)
		{
			m_bars = bars;
		}

		public int Count
		{
			get { return m_bars.Count; }
		}

		public object this[int index]
		{
			get { return m_bars[index]; }
		}
	}

	/// <summary>
	/// Puts its root panels on the form and keeps the listed outer controls docked before them.
	/// </summary>
	public class DockManager : Component, ISupportInitialize
	{
		private readonly DockingOptions m_options = new DockingOptions();
		private readonly DockPanelCollection m_rootPanels;
		private readonly TopZIndexControlCollection m_topZIndexControls = new TopZIndexControlCollection();
		private ContainerControl m_form;
		private object m_images;
		private bool m_initializing;

		public DockManager()
		{
			m_rootPanels = new DockPanelCollection(this);
		}

		public DockingOptions DockingOptions
		{
			get { return m_options; }
		}

		public DockMode DockMode { get; set; }

		public ContainerControl Form
		{
			get { return m_form; }
			set { m_form = value; Arrange(); }
		}

		/// <summary>
		/// An ImageList; panels show the picture at their ImageIndex in captions and tabs.
		/// </summary>
		public object Images
		{
			get { return m_images; }
			set
			{
				m_images = value;
				foreach (DockPanel panel in m_rootPanels)
					panel.Invalidate(true);
			}
		}

		public DockPanelCollection RootPanels
		{
			get { return m_rootPanels; }
		}

		public TopZIndexControlCollection TopZIndexControls
		{
			get { return m_topZIndexControls; }
		}

		void ISupportInitialize.BeginInit()
		{
			m_initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			m_initializing = false;
			Arrange();
		}

		internal Image GetImage(int index)
		{
			ImageList list = m_images as ImageList;
			if (list == null || index < 0 || index >= list.Images.Count)
				return null;
			return list.Images[index];
		}

		internal void Arrange()
		{
			if (m_initializing || m_form == null)
				return;
			foreach (DockPanel panel in m_rootPanels)
			{
				if (panel.Parent == null)
					m_form.Controls.Add(panel);
			}
			// The control last in the collection is docked first, i.e. outermost.
			List<Control> outer = new List<Control>();
			foreach (Control control in m_form.Controls)
			{
				if (m_topZIndexControls.Matches(control))
					outer.Add(control);
			}
			foreach (Control control in outer)
				control.SendToBack();
		}
	}

	/// <summary>
	/// The client area of a dock panel; it fills the panel.
	/// </summary>
	public class ControlContainer : Panel
	{
	}

	/// <summary>
	/// A docked window with a caption bar. A panel holding other panels shows one of them at a time and
	/// a tab for each along its bottom edge when Tabbed is set.
	/// </summary>
	public class DockPanel : Panel
	{
		private const int CaptionHeight = 20;
		private const int TabHeight = 22;
		private const int SizingEdge = 4;

		private readonly DockPanelOptions m_options = new DockPanelOptions();
		private DockingStyle m_dock = DockingStyle.Fill;
		private bool m_visible = true;
		private bool m_tabbed;
		private DockPanel m_activeChild;
		private int m_imageIndex = -1;
		private Point? m_sizingFrom;

		public DockPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		internal DockManager Manager { get; set; }

		public new DockingStyle Dock
		{
			get { return m_dock; }
			set
			{
				m_dock = value;
				if (!InTabs)
					base.Dock = ToDockStyle(value);
			}
		}

		public bool FloatVertical { get; set; }

		public Guid ID { get; set; }

		public int ImageIndex
		{
			get { return m_imageIndex; }
			set
			{
				m_imageIndex = value;
				Invalidate();
				if (Parent != null)
					Parent.Invalidate();
			}
		}

		public DockPanelOptions Options
		{
			get { return m_options; }
		}

		public bool Tabbed
		{
			get { return m_tabbed; }
			set { m_tabbed = value; UpdatePanels(); }
		}

		/// <summary>
		/// The tab shown in a tabbed panel.
		/// </summary>
		public DockPanel ActiveChild
		{
			get { return CurrentChild; }
			set { m_activeChild = value; UpdatePanels(); }
		}

		/// <summary>
		/// Whether the panel is open; a panel on a tab that is not selected still counts as visible.
		/// </summary>
		public new bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				DockPanel parent = Parent as DockPanel;
				if (parent != null)
					parent.UpdatePanels();
				else
					base.Visible = value;
			}
		}

		private bool InTabs
		{
			get
			{
				DockPanel parent = Parent as DockPanel;
				return parent != null && parent.Tabbed;
			}
		}

		private List<DockPanel> TabPanels
		{
			get
			{
				List<DockPanel> panels = new List<DockPanel>();
				if (m_tabbed)
				{
					foreach (Control control in Controls)
					{
						DockPanel panel = control as DockPanel;
						if (panel != null && panel.m_visible)
							panels.Add(panel);
					}
				}
				return panels;
			}
		}

		private DockPanel CurrentChild
		{
			get
			{
				List<DockPanel> panels = TabPanels;
				if (m_activeChild != null && panels.Contains(m_activeChild))
					return m_activeChild;
				return panels.Count > 0 ? panels[0] : null;
			}
		}

		private static DockStyle ToDockStyle(DockingStyle style)
		{
			switch (style)
			{
				case DockingStyle.Top: return DockStyle.Top;
				case DockingStyle.Bottom: return DockStyle.Bottom;
				case DockingStyle.Left: return DockStyle.Left;
				case DockingStyle.Right: return DockStyle.Right;
				default: return DockStyle.Fill;
			}
		}

		private Image GetImage(DockPanel panel)
		{
			for (Control c = this; c != null; c = c.Parent)
			{
				DockPanel owner = c as DockPanel;
				if (owner != null && owner.Manager != null)
					return owner.Manager.GetImage(panel.m_imageIndex);
			}
			return null;
		}

		/// <summary>
		/// Places the child panels (tabs fill the panel, only the current one shows) and reserves room
		/// for the caption and the tabs.
		/// </summary>
		private void UpdatePanels()
		{
			DockPanel current = CurrentChild;
			foreach (Control control in Controls)
			{
				DockPanel panel = control as DockPanel;
				if (panel == null)
					continue;
				if (m_tabbed)
				{
					panel.SetBaseDock(DockStyle.Fill);
					panel.SetBaseVisible(panel == current);
				}
				else
				{
					panel.SetBaseDock(ToDockStyle(panel.m_dock));
					panel.SetBaseVisible(panel.m_visible);
				}
			}
			int top = Parent is DockPanel ? 0 : CaptionHeight;
			int bottom = TabPanels.Count > 0 ? TabHeight : 0;
			Padding = new Padding(0, top, 0, bottom);
			Invalidate();
		}

		private void SetBaseDock(DockStyle style)
		{
			base.Dock = style;
		}

		private void SetBaseVisible(bool visible)
		{
			base.Visible = visible;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is ControlContainer)
				e.Control.Dock = DockStyle.Fill;
			if (e.Control is DockPanel)
				((DockPanel)e.Control).UpdatePanels();
			UpdatePanels();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			UpdatePanels();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UpdatePanels();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
			if (Parent is DockPanel)
				Parent.Invalidate();
		}

		private List<KeyValuePair<DockPanel, Rectangle>> GetTabs(Graphics graphics)
		{
			List<KeyValuePair<DockPanel, Rectangle>> tabs = new List<KeyValuePair<DockPanel, Rectangle>>();
			int x = 2;
			foreach (DockPanel panel in TabPanels)
			{
				int width = TextRenderer.MeasureText(graphics, panel.Text, Font).Width + 12;
				if (GetImage(panel) != null)
					width += 20;
				tabs.Add(new KeyValuePair<DockPanel, Rectangle>(panel,
					new Rectangle(x, ClientSize.Height - TabHeight, width, TabHeight - 2)));
				x += width;
			}
			return tabs;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			if (Padding.Top > 0)
			{
				DockPanel shown = CurrentChild ?? this;
				Rectangle caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
				g.FillRectangle(SystemBrushes.InactiveCaption, caption);
				DrawLabel(g, shown, caption, SystemColors.InactiveCaptionText);
			}
			DockPanel current = CurrentChild;
			foreach (KeyValuePair<DockPanel, Rectangle> tab in GetTabs(g))
			{
				Rectangle r = tab.Value;
				g.FillRectangle(tab.Key == current ? SystemBrushes.Window : SystemBrushes.Control, r);
				g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				DrawLabel(g, tab.Key, r, SystemColors.ControlText);
			}
		}

		private void DrawLabel(Graphics g, DockPanel panel, Rectangle r, Color color)
		{
			int x = r.X + 4;
			Image image = GetImage(panel);
			if (image != null)
			{
				g.DrawImage(image, x, r.Y + (r.Height - 16) / 2, 16, 16);
				x += 20;
			}
			TextRenderer.DrawText(g, panel.Text, Font, new Rectangle(x, r.Y, r.Right - x, r.Height), color,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}

		/// <summary>
		/// Whether a point lies on the inner edge of an edge-docked root panel, where dragging resizes it.
		/// </summary>
		private bool OnSizingEdge(Point p)
		{
			if (Parent is DockPanel)
				return false;
			switch (m_dock)
			{
				case DockingStyle.Top: return p.Y >= Height - SizingEdge;
				case DockingStyle.Bottom: return p.Y < SizingEdge;
				case DockingStyle.Left: return p.X >= Width - SizingEdge;
				case DockingStyle.Right: return p.X < SizingEdge;
				default: return false;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_sizingFrom != null && e.Button == MouseButtons.Left)
			{
				Point screen = PointToScreen(e.Location);
				int dx = screen.X - m_sizingFrom.Value.X;
				int dy = screen.Y - m_sizingFrom.Value.Y;
				m_sizingFrom = screen;
				switch (m_dock)
				{
					case DockingStyle.Top: Height = Math.Max(CaptionHeight, Height + dy); break;
					case DockingStyle.Bottom: Height = Math.Max(CaptionHeight, Height - dy); break;
					case DockingStyle.Left: Width = Math.Max(CaptionHeight, Width + dx); break;
					case DockingStyle.Right: Width = Math.Max(CaptionHeight, Width - dx); break;
				}
				return;
			}
			bool edge = OnSizingEdge(e.Location);
			Cursor = !edge ? Cursors.Default
				: m_dock == DockingStyle.Top || m_dock == DockingStyle.Bottom ? Cursors.HSplit : Cursors.VSplit;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_sizingFrom = null;
		}

		/// <summary>
		/// A press on the inner edge starts resizing; a click on a tab selects that panel and raises its
		/// Click.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && OnSizingEdge(e.Location))
			{
				m_sizingFrom = PointToScreen(e.Location);
				return;
			}
			using (Graphics g = CreateGraphics())
			{
				foreach (KeyValuePair<DockPanel, Rectangle> tab in GetTabs(g))
				{
					if (tab.Value.Contains(e.Location))
					{
						ActiveChild = tab.Key;
						InvokeOnClick(tab.Key, EventArgs.Empty);
						return;
					}
				}
			}
		}
	}
}
