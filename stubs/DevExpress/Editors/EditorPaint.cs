// Stand-in drawing helpers for DevExpress editors: text, buttons, progress bars and borders drawn with GDI+.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	internal static class EditorPaint
	{
		public static void DrawText(Graphics g, string text, Rectangle bounds, AppearanceObject app, Font font)
		{
			if (string.IsNullOrEmpty(text))
				return;
			Rectangle r = Rectangle.Inflate(bounds, -2, 0);
			using (StringFormat format = app.TextOptions.GetStringFormat())
			using (Brush brush = new SolidBrush(app.ForeColor.IsEmpty ? SystemColors.WindowText : app.ForeColor))
			{
				int newLine = text.IndexOf('\n');
				if (newLine >= 0)
					text = text.Substring(0, newLine).TrimEnd('\r');
				g.DrawString(text, font, brush, r, format);
			}
		}

		public static void DrawButton(Graphics g, Rectangle r, string text, Font font, bool pressed)
		{
			ControlPaint.DrawButton(g, r, pressed ? ButtonState.Pushed : ButtonState.Normal);
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(text, font, SystemBrushes.ControlText, r, format);
			}
		}

		public static void DrawImageCentered(Graphics g, Image image, Rectangle bounds)
		{
			Size size = image.Size;
			if (size.Width > bounds.Width || size.Height > bounds.Height)
			{
				float scale = Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
				size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
			}
			g.DrawImage(image, new Rectangle(bounds.X + (bounds.Width - size.Width) / 2,
				bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height));
		}

		public static void DrawProgress(Graphics g, Rectangle r, int min, int max, int position, bool percentView, AppearanceObject app)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			g.FillRectangle(SystemBrushes.Window, r);
			int range = max - min;
			int filled = range <= 0 ? 0 : (int)((long)(r.Width - 2) * (position - min) / range);
			if (filled > 0)
				g.FillRectangle(SystemBrushes.Highlight, r.X + 1, r.Y + 1, filled, r.Height - 2);
			g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			if (percentView && range > 0)
			{
				string text = ((position - min) * 100 / range) + "%";
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					Font font = app == null ? Control.DefaultFont : app.Font;
					g.DrawString(text, font, SystemBrushes.ControlText, r, format);
				}
			}
		}

		// Width of the border drawn by DrawBorder.
		public static int BorderWidth(BorderStyles style)
		{
			if (style == BorderStyles.NoBorder)
				return 0;
			return style == BorderStyles.Style3D ? 2 : 1;
		}

		public static void DrawBorder(Graphics g, Rectangle r, BorderStyles style)
		{
			if (style == BorderStyles.NoBorder)
				return;
			if (style == BorderStyles.Style3D)
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
			else
				g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
		}

		// Border style after resolving Default against the look-and-feel style.
		public static BorderStyles Resolve(BorderStyles style, LookAndFeel.UserLookAndFeel lookAndFeel)
		{
			if (style != BorderStyles.Default)
				return style;
			return lookAndFeel.Style == LookAndFeel.LookAndFeelStyle.Style3D && !lookAndFeel.UseWindowsXPTheme
				? BorderStyles.Style3D : BorderStyles.Simple;
		}
	}
}
