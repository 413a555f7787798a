// Stand-in for DevExpress XtraBars' title bar element of dock windows: the caption colours, border and
// painter of a window's title bar, taken from the system colours.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Objects
{
	public class TitleBarBorder
	{
		private readonly BarItemBorderStyle m_border;

		internal TitleBarBorder(BarItemBorderStyle border)
		{
			m_border = border;
		}

		public BarItemBorderStyle Border
		{
			get { return m_border; }
		}

		public bool IsEmpty
		{
			get { return m_border == BarItemBorderStyle.None; }
		}
	}

	public class TitleBarEl
	{
		private readonly BarManager m_manager;
		private readonly TitleBarBorder m_border = new TitleBarBorder(BarItemBorderStyle.Single);

		public TitleBarEl(BarManager manager)
		{
			m_manager = manager;
			BackColor = SystemColors.InactiveCaption;
			ForeColor = SystemColors.InactiveCaptionText;
			SelectedBackColor = SystemColors.ActiveCaption;
			SelectedForeColor = SystemColors.ActiveCaptionText;
		}

		public Color BackColor { get; set; }

		public Color ForeColor { get; set; }

		public Color SelectedBackColor { get; set; }

		public Color SelectedForeColor { get; set; }

		public TitleBarBorder Border
		{
			get { return m_border; }
		}

		/// <summary>
		/// The title bar's own rectangle: one line of the default font with a small margin.
		/// </summary>
		public Rectangle ElementRectangle
		{
			get
			{
				int width = m_manager != null && m_manager.Form != null ? m_manager.Form.Width : 0;
				return new Rectangle(0, 0, width, Control.DefaultFont.Height + 6);
			}
		}

		public virtual TitleBarPainter CreatePainter()
		{
			return new TitleBarPainter();
		}

		public virtual TitleBarViewInfo CreateViewInfoCore()
		{
			return new TitleBarViewInfo(this);
		}
	}

	public class TitleBarViewInfo
	{
		private readonly TitleBarEl m_element;

		internal TitleBarViewInfo(TitleBarEl element)
		{
			m_element = element;
		}

		internal TitleBarEl Element
		{
			get { return m_element; }
		}
	}

	/// <summary>
	/// Draws a title bar: its background and its border. The drawing arguments are any object that
	/// carries a Graphics (directly or in one of its properties) and a Rectangle for the bounds.
	/// </summary>
	public class TitleBarPainter
	{
		public virtual void Draw(object info, object viewInfo)
		{
			Graphics graphics = Find<Graphics>(info, true);
			TitleBarViewInfo view = viewInfo as TitleBarViewInfo;
			if (graphics == null || view == null)
				return;
			Rectangle bounds = Find<Rectangle>(info, false);
			if (bounds.IsEmpty)
				bounds = view.Element.ElementRectangle;
			using (SolidBrush brush = new SolidBrush(view.Element.BackColor))
				graphics.FillRectangle(brush, bounds);
			if (view.Element.Border.Border == BarItemBorderStyle.Single)
			{
				using (Pen pen = new Pen(SystemColors.GrayText))
					graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		}

		private static T Find<T>(object source, bool deep)
		{
			if (source == null)
				return default(T);
			foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.PropertyType == typeof(T) && property.GetIndexParameters().Length == 0)
					return (T)property.GetValue(source, null);
			}
			if (deep)
			{
				foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (property.PropertyType.IsClass && property.PropertyType != typeof(string)
						&& property.GetIndexParameters().Length == 0)
					{
						T value = Find<T>(property.GetValue(source, null), false);
						if (value != null)
							return value;
					}
				}
			}
			return default(T);
		}
	}
}
