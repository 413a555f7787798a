// Stand-in for DevExpress XtraEditors controls (BaseControl, BaseEdit, TextEdit, HyperLinkEdit, ProgressBarControl,
// SimpleButton, CheckedListBoxControl, GroupControl), built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	// A control painted in the style its LookAndFeel gives.
	public class BaseControl : Control
	{
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel(UserLookAndFeel.Default);

		public BaseControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			lookAndFeel.StyleChanged += delegate { Invalidate(); };
		}

		public UserLookAndFeel LookAndFeel
		{
			get { return lookAndFeel; }
		}
	}

	// An editor with a value (EditValue) and settings (Properties).
	public abstract class BaseEdit : BaseControl
	{
		readonly RepositoryItem properties;
		object editValue;

		protected BaseEdit()
		{
			properties = CreateProperties();
			properties.PropertiesChanged += delegate { OnPropertiesChanged(); };
		}

		public event EventHandler EditValueChanged;

		protected override Size DefaultSize
		{
			get { return new Size(100, 20); }
		}

		protected abstract RepositoryItem CreateProperties();

		public RepositoryItem Properties
		{
			get { return properties; }
		}

		public virtual object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value))
					return;
				editValue = value;
				OnEditValueChanged();
			}
		}

		protected virtual void OnEditValueChanged()
		{
			Invalidate();
			if (EditValueChanged != null)
				EditValueChanged(this, EventArgs.Empty);
		}

		protected virtual void OnPropertiesChanged()
		{
			Invalidate();
		}

		protected Color EditorBackColor
		{
			get { return properties.Appearance.Options.UseBackColor ? properties.Appearance.BackColor : SystemColors.Window; }
		}
	}

	// A single-line text box whose text is the EditValue.
	public class TextEdit : BaseEdit
	{
		readonly TextBox box = new TextBox();

		public TextEdit()
		{
			box.Dock = DockStyle.Fill;
			box.TextChanged += delegate { base.EditValue = box.Text; };
			Controls.Add(box);
			ApplyProperties();
		}

		protected override RepositoryItem CreateProperties()
		{
			return new RepositoryItemTextEdit();
		}

		public new RepositoryItemTextEdit Properties
		{
			get { return (RepositoryItemTextEdit)base.Properties; }
		}

		public override object EditValue
		{
			get { return base.EditValue; }
			set
			{
				string text = RepositoryItem.FormatValue(value);
				if (box.Text != text)
					box.Text = text;
				base.EditValue = value;
			}
		}

		public override string Text
		{
			get { return box.Text; }
			set { EditValue = value; }
		}

		protected override void OnPropertiesChanged()
		{
			ApplyProperties();
			base.OnPropertiesChanged();
		}

		void ApplyProperties()
		{
			box.ReadOnly = base.Properties.ReadOnly;
			box.BackColor = EditorBackColor;
			if (base.Properties.Appearance.Options.UseForeColor)
				box.ForeColor = base.Properties.Appearance.ForeColor;
			if (base.Properties.Appearance.Options.UseFont)
				box.Font = base.Properties.Appearance.Font;
			BorderStyles border = EditorPaint.Resolve(base.Properties.BorderStyle, LookAndFeel);
			box.BorderStyle = border == BorderStyles.NoBorder ? BorderStyle.None
				: border == BorderStyles.Style3D ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
		}
	}

	// Shows EditValue as a link; a click raises OpenLink and opens the link.
	public class HyperLinkEdit : BaseEdit
	{
		public HyperLinkEdit()
		{
			Cursor = Cursors.Hand;
		}

		protected override RepositoryItem CreateProperties()
		{
			return new RepositoryItemHyperLinkEdit();
		}

		public new RepositoryItemHyperLinkEdit Properties
		{
			get { return (RepositoryItemHyperLinkEdit)base.Properties; }
		}

		public event OpenLinkEventHandler OpenLink
		{
			add { Properties.OpenLink += value; }
			remove { Properties.OpenLink -= value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Properties.CellClick(this, EditValue);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			using (Brush back = new SolidBrush(EditorBackColor))
				e.Graphics.FillRectangle(back, r);
			BorderStyles border = EditorPaint.Resolve(Properties.BorderStyle, LookAndFeel);
			EditorPaint.DrawBorder(e.Graphics, r, border);
			r.Inflate(-EditorPaint.BorderWidth(border), -EditorPaint.BorderWidth(border));
			Utils.AppearanceObject app = new Utils.AppearanceObject();
			app.Assign(Properties.Appearance);
			if (!app.Options.UseFont)
				app.Font = Font;
			Properties.DrawCell(e.Graphics, r, app, EditValue, false);
			base.OnPaint(e);
		}
	}

	public abstract class ProgressBarBaseControl : BaseEdit
	{
		public new RepositoryItemProgressBar Properties
		{
			get { return (RepositoryItemProgressBar)base.Properties; }
		}

		protected override RepositoryItem CreateProperties()
		{
			return new RepositoryItemProgressBar();
		}
	}

	// A bar filled in proportion to Position between Properties.Minimum and Properties.Maximum.
	public class ProgressBarControl : ProgressBarBaseControl
	{
		public ProgressBarControl()
		{
			base.EditValue = 0;
		}

		public int Position
		{
			get { return (int)base.EditValue; }
			set { base.EditValue = Properties.Clamp(value); }
		}

		public override object EditValue
		{
			get { return base.EditValue; }
			set { Position = value == null ? 0 : Convert.ToInt32(value); }
		}

		public void PerformStep()
		{
			Position = Position + Properties.Step;
		}

		protected override void OnPropertiesChanged()
		{
			base.EditValue = Properties.Clamp(Position);
			base.OnPropertiesChanged();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			e.Graphics.FillRectangle(SystemBrushes.Window, r);
			BorderStyles border = EditorPaint.Resolve(Properties.BorderStyle, LookAndFeel);
			EditorPaint.DrawBorder(e.Graphics, r, border);
			int inset = EditorPaint.BorderWidth(border);
			r.Inflate(-inset, -inset);
			Utils.AppearanceObject app = new Utils.AppearanceObject();
			app.Font = Font;
			EditorPaint.DrawProgress(e.Graphics, r, Properties.Minimum, Properties.Maximum, Position, Properties.PercentView, app);
			base.OnPaint(e);
		}
	}

	// A push button drawn flat or raised according to its LookAndFeel.
	public class SimpleButton : Button
	{
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel(UserLookAndFeel.Default);

		public SimpleButton()
		{
			lookAndFeel.StyleChanged += delegate { ApplyStyle(); };
			ApplyStyle();
		}

		public UserLookAndFeel LookAndFeel
		{
			get { return lookAndFeel; }
		}

		/// <summary>
		/// Only Windows Forms FlatStyle is set here: Flat and UltraFlat give Flat, and Style3D and
		/// Office2003 both give Standard. DevExpress instead paints each look-and-feel style with
		/// its own painter.
		/// </summary>
		void ApplyStyle()
		{
			LookAndFeelStyle style = lookAndFeel.Style;
			FlatStyle = style == LookAndFeelStyle.Flat || style == LookAndFeelStyle.UltraFlat ? FlatStyle.Flat : FlatStyle.Standard;
		}
	}

	// A list of items with check boxes.
	public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
	{
		public void BeginInit()
		{
			BeginUpdate();
		}

		public void EndInit()
		{
			EndUpdate();
		}
	}

	// A panel with a caption bar showing Text; children are laid out below the caption.
	public class GroupControl : Panel, ISupportInitialize
	{
		const int CaptionHeight = 20;

		public GroupControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Padding = new Padding(2, CaptionHeight, 2, 2);
		}

		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; Invalidate(); }
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout(true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.Control, caption);
			ControlPaint.DrawBorder3D(e.Graphics, caption, Border3DStyle.RaisedInner);
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				using (Font bold = new Font(Font, FontStyle.Bold))
					e.Graphics.DrawString(Text, bold, SystemBrushes.ControlText, Rectangle.Inflate(caption, -4, 0), format);
			}
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
		}
	}
}
