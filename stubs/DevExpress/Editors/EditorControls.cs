// Stand-in for DevExpress XtraEditors.Controls (editor buttons, border styles, editor event arguments).
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles
	{
		Default,
		NoBorder,
		Simple,
		Flat,
		HotFlat,
		UltraFlat,
		Style3D,
		Office2003
	}

	public enum TextEditStyles
	{
		Standard,
		DisableTextEditor,
		HideTextEditor
	}

	public enum ButtonPredefines
	{
		Ellipsis,
		Glyph,
		Combo
	}

	// One button shown at the right of a button editor.
	public class EditorButton
	{
		public EditorButton()
		{
			Kind = ButtonPredefines.Ellipsis;
			Caption = string.Empty;
		}

		public EditorButton(ButtonPredefines kind) : this()
		{
			Kind = kind;
		}

		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; }

		// Text drawn on the button face.
		internal string FaceText
		{
			get
			{
				if (Kind == ButtonPredefines.Glyph)
					return Caption;
				return Kind == ButtonPredefines.Combo ? "\u25BE" : "...";
			}
		}
	}

	public class EditorButtonCollection : IEnumerable
	{
		readonly List<EditorButton> items = new List<EditorButton>();

		public event EventHandler Changed;

		public int Count
		{
			get { return items.Count; }
		}

		public EditorButton this[int index]
		{
			get { return items[index]; }
		}

		public void Add(EditorButton button)
		{
			items.Add(button);
			OnChanged();
		}

		public void AddRange(EditorButton[] buttons)
		{
			items.AddRange(buttons);
			OnChanged();
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button)
		{
			Button = button;
		}

		public EditorButton Button { get; private set; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	// Raised before a link is opened; handlers may change the target or set Handled to open nothing.
	public class OpenLinkEventArgs : EventArgs
	{
		public OpenLinkEventArgs(object editValue)
		{
			EditValue = editValue;
		}

		public object EditValue { get; set; }
		public bool Handled { get; set; }
	}

	public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}
