// Stand-in for DevExpress XtraNavBar's NavBarControl: a column of group headers painted with Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
	public class NavBarGroup : Component
	{
		private string m_caption = string.Empty;
		private bool m_expanded;

		internal NavBarControl Owner { get; set; }

		public string Name { get; set; }

		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value ?? string.Empty; Repaint(); }
		}

		public bool Expanded
		{
			get { return m_expanded; }
			set { m_expanded = value; Repaint(); }
		}

		private void Repaint()
		{
			if (Owner != null)
				Owner.Invalidate();
		}
	}

	public class NavBarGroupCollection : IEnumerable
	{
		private readonly NavBarControl m_owner;
		private readonly List<NavBarGroup> m_groups = new List<NavBarGroup>();

		internal NavBarGroupCollection(NavBarControl owner)
		{
			m_owner = owner;
		}

		public void AddRange(NavBarGroup[] groups)
		{
			foreach (NavBarGroup group in groups)
			{
				group.Owner = m_owner;
				m_groups.Add(group);
			}
			m_owner.Invalidate();
		}

		public IEnumerator GetEnumerator()
		{
			return m_groups.GetEnumerator();
		}
	}

	/// <summary>
	/// Group headers stacked from the top; an expanded group keeps an empty area below its header.
	/// Clicking a header makes the group active and expands or collapses it.
	/// </summary>
	public class NavBarControl : Control, ISupportInitialize
	{
		private const int HeaderHeight = 24;
		private const int BodyHeight = 60;
		private readonly NavBarGroupCollection m_groups;
		private NavBarGroup m_activeGroup;

		public NavBarControl()
		{
			m_groups = new NavBarGroupCollection(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint, true);
			BackColor = SystemColors.Window;
		}

		public NavBarGroupCollection Groups
		{
			get { return m_groups; }
		}

		public NavBarGroup ActiveGroup
		{
			get { return m_activeGroup; }
			set { m_activeGroup = value; Invalidate(); }
		}

		void ISupportInitialize.BeginInit()
		{
			SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			ResumeLayout();
			Invalidate();
		}

		private IEnumerable<KeyValuePair<NavBarGroup, Rectangle>> Headers()
		{
			int y = 0;
			foreach (NavBarGroup group in m_groups)
			{
				yield return new KeyValuePair<NavBarGroup, Rectangle>(group, new Rectangle(0, y, ClientSize.Width, HeaderHeight));
				y += HeaderHeight + (group.Expanded ? BodyHeight : 0);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			foreach (KeyValuePair<NavBarGroup, Rectangle> header in Headers())
			{
				Rectangle r = header.Value;
				e.Graphics.FillRectangle(header.Key == m_activeGroup ? SystemBrushes.ActiveCaption : SystemBrushes.Control, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				Color color = header.Key == m_activeGroup ? SystemColors.ActiveCaptionText : SystemColors.ControlText;
				TextRenderer.DrawText(e.Graphics, (header.Key.Expanded ? "- " : "+ ") + header.Key.Caption, Font,
					new Rectangle(r.X + 4, r.Y, r.Width - 8, r.Height), color,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			foreach (KeyValuePair<NavBarGroup, Rectangle> header in Headers())
			{
				if (header.Value.Contains(e.Location))
				{
					m_activeGroup = header.Key;
					header.Key.Expanded = !header.Key.Expanded;
					Invalidate();
					return;
				}
			}
		}
	}
}
