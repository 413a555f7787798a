/*
 * Process-wide holder of the chosen visual style. Setting Style applies the style to the
 * DevExpress default look and feel and raises StyleChanged on the shared instance, with a wait
 * cursor shown and restored in a finally block. IsXPTheme asks UxTheme for the current theme name
 * and treats a zero return as a theme being active.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quest.DBAdmin.Common.Repository
{
	public class LookAndFeelEx
	{

		/// <summary>
		/// Fills the three buffers with the theme file, colour and size names and returns an
		/// HRESULT, where 0 means success.
		/// </summary>
		[DllImport("UxTheme.dll")]
		private static extern int GetCurrentThemeName(byte[] pszThemeFileName,
			int dwMaxNameChars, byte[] pszColorBuff, int cchMaxColorChars,
			byte[] pszSizeBuff, int cchMaxSizeChars);

		public event EventHandler StyleChanged;

		/// <summary>
		/// Shared instance created when the type loads; all static members read and raise events on
		/// this object, not on instances built with the public constructor.
		/// </summary>
		private static LookAndFeelEx instance = new LookAndFeelEx();
		
		/// <summary>
		/// Only handlers attached to Instance.StyleChanged are notified.
		/// </summary>
		protected static void RaiseStyleChanged(object sender, EventArgs e) 
		{
			if(instance.StyleChanged != null) 
			{
				instance.StyleChanged(sender, e);
			}
		}
		
		/// <summary>
		/// Starts as Flat without calling SetStyle, so the DevExpress defaults stay untouched until
		/// Style is set to a different value.
		/// </summary>
		private LookAndFeelExStyle style = LookAndFeelExStyle.Flat;

		private static void SetStyle(LookAndFeelExStyle style) 
		{
			switch(style) 
			{
				case LookAndFeelExStyle.Style3D: 
				{
					DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
					DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
					return;
				}
				case LookAndFeelExStyle.Flat: 
				{
					DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
					DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
					return;
				}
				case LookAndFeelExStyle.UltraFlat: 
				{
					DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
					DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
					return;
				}
				// XP and MixedXP only turn on the XP theme and leave the DevExpress Style as it
				// was before.
				case LookAndFeelExStyle.XP: 
				case LookAndFeelExStyle.MixedXP: 
				{
					DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = true;
					return;
				}
				case LookAndFeelExStyle.Office2003: 
				{
					DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
					DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
					return;
				}
			}
		}

			
		public LookAndFeelEx()
		{
		}


		public static LookAndFeelEx Instance 
		{
			get { return instance; }
		}

		public static LookAndFeelExStyle Style 
		{
			get { return instance.style; }
			set 
			{
				Cursor cur = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				
				try 
				{
					
					// An unchanged value returns at once, with no DevExpress change and no event,
					// but the finally block still restores the cursor.
					if(value == instance.style) return;
					
					instance.style = value;
					
					SetStyle(value);
					
					RaiseStyleChanged(instance, EventArgs.Empty);
				}
				finally 
				{
					Cursor.Current = cur;
				}
			}
		}

		public static bool IsXPTheme() 
		{
			int retval = 0;

			// Each buffer holds two bytes for every character count passed with it to the native call.
			byte[] name = new byte[512], color = new byte[512], size = new byte[512];

			try 
			{
				retval = GetCurrentThemeName(name, 256,
					color, 256,
					size, 256);
			}
			catch 
			{
				// Any exception from the native call, such as the library not being found, is
				// reported as no theme.
				return false;
			}

			// A non-zero HRESULT means no theme is active or the call failed.
			return (retval == 0);
		}
	}
}
