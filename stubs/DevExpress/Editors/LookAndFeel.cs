// Stand-in for DevExpress LookAndFeel (UserLookAndFeel, LookAndFeelStyle), built on Windows Forms.
using System;

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle
	{
		Flat,
		UltraFlat,
		Style3D,
		Office2003
	}

	// Paint style of a control: its own, or the shared default when UseDefaultLookAndFeel is set.
	public class UserLookAndFeel
	{
		static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel(null);

		readonly UserLookAndFeel parent;
		LookAndFeelStyle style = LookAndFeelStyle.Flat;
		bool useDefault = true;
		bool useXP;

		public UserLookAndFeel(UserLookAndFeel parent)
		{
			this.parent = parent;
			useDefault = parent != null;
		}

		public static UserLookAndFeel Default
		{
			get { return defaultLookAndFeel; }
		}

		public event EventHandler StyleChanged;

		public LookAndFeelStyle Style
		{
			get { return useDefault && parent != null ? parent.Style : style; }
			set { style = value; OnChanged(); }
		}

		public bool UseDefaultLookAndFeel
		{
			get { return useDefault; }
			set { useDefault = value; OnChanged(); }
		}

		public bool UseWindowsXPTheme
		{
			get { return useDefault && parent != null ? parent.UseWindowsXPTheme : useXP; }
			set { useXP = value; OnChanged(); }
		}

		// True when controls should paint flat (Flat, UltraFlat, Office2003 or the XP theme).
		public bool IsFlat
		{
			get { return Style != LookAndFeelStyle.Style3D || UseWindowsXPTheme; }
		}

		void OnChanged()
		{
			if (StyleChanged != null)
				StyleChanged(this, EventArgs.Empty);
		}
	}
}
