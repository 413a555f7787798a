/*
 * Loads a predefined Windows system icon through user32 LoadIcon and wraps the handle as a managed
 * Icon.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Quest.Compare.Server.MSSQL.UI.Wizards
{
    public abstract class SysIcons
    {
        [DllImport("user32.dll")]
        private static extern IntPtr LoadIcon(IntPtr hInstance, IntPtr lpIconName);

        public static Icon GetSysIcon(SysIcon icon)
        {
            // A null instance selects the system icons, and the enum value is passed as the
            // resource identifier; a zero handle gives null.
            IntPtr cIcon = LoadIcon(IntPtr.Zero, (IntPtr)(int)icon);
            if (cIcon == IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return Icon.FromHandle(cIcon);
            }
        }
    }
}
