// Stand-in for DevExpress XtraEditors.Repository: editor settings that also paint a value inside a tree cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
	// Settings shared by an editor control and by tree cells that show values with it.
	public class RepositoryItem : Component, ISupportInitialize
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		BorderStyles borderStyle = BorderStyles.Default;
		bool readOnly;
		int initCount;

		public RepositoryItem()
		{
			AllowFocused = true;
			AutoHeight = true;
			appearance.Changed += delegate { OnPropertiesChanged(); };
		}

		// Raised when a setting that changes the look is set.
		internal event EventHandler PropertiesChanged;

		public string Name { get; set; }
		public bool AllowFocused { get; set; }
		public bool AutoHeight { get; set; }

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; OnPropertiesChanged(); }
		}

		public BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; OnPropertiesChanged(); }
		}

		public AppearanceObject Appearance
		{
			get { return appearance; }
		}

		public void BeginInit()
		{
			initCount++;
		}

		public void EndInit()
		{
			if (initCount > 0 && --initCount == 0)
				OnPropertiesChanged();
		}

		protected void OnPropertiesChanged()
		{
			if (initCount == 0 && PropertiesChanged != null)
				PropertiesChanged(this, EventArgs.Empty);
		}

		internal static string FormatValue(object value)
		{
			if (value == null || value is Image || value == DBNull.Value)
				return string.Empty;
			// In this stub there is no DisplayFormat or NullText. A value shows as its own
			// ToString, and null or DBNull shows as empty text, whereas DevExpress formats it
			// through the editor's display settings.
			return value.ToString();
		}

		// Paints value inside bounds; the background is already filled.
		internal virtual void DrawCell(Graphics g, Rectangle bounds, AppearanceObject app, object value, bool showButtons)
		{
			EditorPaint.DrawText(g, FormatValue(value), bounds, app, app.Font);
		}

		// Index of the editor button under pt, or -1.
		internal virtual int ButtonAt(Rectangle bounds, Point pt, bool showButtons)
		{
			return -1;
		}

		// A click on a cell shown with this editor.
		internal virtual void CellClick(object sender, object value)
		{
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
	}

	// Text with buttons at its right end; a click on a button raises ButtonClick.
	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		readonly EditorButtonCollection buttons = new EditorButtonCollection();
		TextEditStyles textEditStyle = TextEditStyles.Standard;

		public RepositoryItemButtonEdit()
		{
			buttons.Changed += delegate { OnPropertiesChanged(); };
		}

		public event ButtonPressedEventHandler ButtonPressed;
		public event ButtonPressedEventHandler ButtonClick;

		public EditorButtonCollection Buttons
		{
			get { return buttons; }
		}

		public TextEditStyles TextEditStyle
		{
			get { return textEditStyle; }
			set { textEditStyle = value; OnPropertiesChanged(); }
		}

		internal Rectangle ButtonBounds(Rectangle bounds, int index)
		{
			int width = Math.Min(17, Math.Max(bounds.Height, 12));
			int right = bounds.Right - (buttons.Count - 1 - index) * width;
			return new Rectangle(right - width, bounds.Y, width, bounds.Height);
		}

		internal override void DrawCell(Graphics g, Rectangle bounds, AppearanceObject app, object value, bool showButtons)
		{
			Rectangle text = bounds;
			if (showButtons && buttons.Count > 0)
			{
				text.Width = ButtonBounds(bounds, 0).Left - bounds.Left;
				for (int i = 0; i < buttons.Count; i++)
					EditorPaint.DrawButton(g, ButtonBounds(bounds, i), buttons[i].FaceText, app.Font, false);
			}
			base.DrawCell(g, text, app, value, showButtons);
		}

		internal override int ButtonAt(Rectangle bounds, Point pt, bool showButtons)
		{
			if (!showButtons)
				return -1;
			for (int i = 0; i < buttons.Count; i++)
				if (ButtonBounds(bounds, i).Contains(pt))
					return i;
			return -1;
		}

		internal void RaiseButtonPressed(object sender, int index)
		{
			if (ButtonPressed != null)
				ButtonPressed(sender, new ButtonPressedEventArgs(buttons[index]));
		}

		internal void RaiseButtonClick(object sender, int index)
		{
			if (ButtonClick != null)
				ButtonClick(sender, new ButtonPressedEventArgs(buttons[index]));
		}
	}

	// Link-styled text; a click raises OpenLink and then opens the link with the system handler.
	public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
	{
		public event OpenLinkEventHandler OpenLink;

		internal override void DrawCell(Graphics g, Rectangle bounds, AppearanceObject app, object value, bool showButtons)
		{
			AppearanceObject link = new AppearanceObject();
			link.Assign(app);
			if (!Appearance.Options.UseForeColor)
				link.ForeColor = Color.Blue;
			using (Font font = new Font(app.Font, app.Font.Style | FontStyle.Underline))
				EditorPaint.DrawText(g, FormatValue(value), bounds, link, font);
		}

		internal override void CellClick(object sender, object value)
		{
			OpenLinkEventArgs e = new OpenLinkEventArgs(value);
			if (OpenLink != null)
				OpenLink(sender, e);
			if (e.Handled || e.EditValue == null || e.EditValue.ToString().Trim().Length == 0)
				return;
			try
			{
				Process.Start(e.EditValue.ToString().Trim());
			}
			catch (Exception)
			{
				// No handler for the link on this system: nothing to open.
			}
		}
	}

	// Shows an Image value centred in the cell, shrunk to fit when larger.
	public class RepositoryItemPictureEdit : RepositoryItem
	{
		public RepositoryItemPictureEdit()
		{
			ShowMenu = true;
		}

		/// <summary>
		/// In this stub ShowMenu is only stored and no context menu ever opens on the picture,
		/// unlike DevExpress, where true shows one.
		/// </summary>
		public bool ShowMenu { get; set; }

		internal override void DrawCell(Graphics g, Rectangle bounds, AppearanceObject app, object value, bool showButtons)
		{
			Image image = value as Image;
			if (image != null)
				EditorPaint.DrawImageCentered(g, image, bounds);
		}
	}

	// Shows an int value as a progress bar between Minimum and Maximum.
	public class RepositoryItemProgressBar : RepositoryItem
	{
		int minimum;
		int maximum = 100;
		bool percentView = true;

		public RepositoryItemProgressBar()
		{
			Step = 10;
		}

		public int Minimum
		{
			get { return minimum; }
			set { minimum = value; OnPropertiesChanged(); }
		}

		public int Maximum
		{
			get { return maximum; }
			set { maximum = value; OnPropertiesChanged(); }
		}

		public int Step { get; set; }

		public bool PercentView
		{
			get { return percentView; }
			set { percentView = value; OnPropertiesChanged(); }
		}

		internal int Clamp(int position)
		{
			return Math.Max(minimum, Math.Min(Math.Max(minimum, maximum), position));
		}

		internal override void DrawCell(Graphics g, Rectangle bounds, AppearanceObject app, object value, bool showButtons)
		{
			int position = minimum;
			if (value is IConvertible)
			{
				try { position = Convert.ToInt32(value); }
				catch (FormatException) { }
			}
			Rectangle bar = bounds;
			bar.Inflate(-1, -1);
			EditorPaint.DrawProgress(g, bar, minimum, maximum, Clamp(position), percentView, app);
		}
	}

	public class RepositoryItemCollection : IEnumerable
	{
		readonly List<RepositoryItem> items = new List<RepositoryItem>();

		public int Count
		{
			get { return items.Count; }
		}

		public RepositoryItem this[int index]
		{
			get { return items[index]; }
		}

		public void Add(RepositoryItem item)
		{
			items.Add(item);
		}

		public void AddRange(RepositoryItem[] items)
		{
			this.items.AddRange(items);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
