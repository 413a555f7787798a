/*
 * Platform invoke declarations for four uxtheme.dll visual-style functions, exposed as static
 * methods with the Winapi calling convention and automatic character set.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.DBAdmin.Common.Sys
{
	public class Uxtheme
	{
		/// <summary>
		/// The caller allocates the three char buffers and passes each length in characters; on
		/// success each holds a null-terminated string.
		/// </summary>
		[DllImport("uxtheme.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool GetCurrentThemeName(char[] themeName, int nameSize, char[] colorName, int colorSize, char[] sizeName, int sizeSize);

		/// <summary>
		/// Yields IntPtr.Zero when the window has no theme.
		/// </summary>
		[DllImport("uxtheme.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern IntPtr GetWindowTheme(IntPtr hWnd);

		[DllImport("uxtheme.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool IsAppThemed();

		[DllImport("uxtheme.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool IsThemeActive();

	}
}
