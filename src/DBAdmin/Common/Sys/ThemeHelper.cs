/*
 * Wraps the Windows visual-styles API through the Uxtheme class. A window passes its messages to
 * WndProc on a ThemeHelper, usually Instance. On WM_THEMECHANGED, and only when subscribers exist,
 * WndProc reads the current theme file, color and size and raises ThemeChanged with them.
 * GetCurrentThemeName, IsAppThemed and IsThemeActive catch every exception and report false.
 * GetTitleBar reads a non-public TitleBar property from any object by reflection.
 */
namespace Quest.DBAdmin.Common.Sys
{
	using System;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;

    #region public class ThemeHelper

    public class ThemeHelper
    {
        #region Константы состояний
        /// <summary>
        /// Windows message sent to top-level windows when the visual style changes.
        /// </summary>
        private const int WM_THEMECHANGED = 0x031A;
        #endregion

        private ThemeHandler m_themeChanged;
        public event ThemeHandler ThemeChanged
        {
            // Lock-free subscribe: read the current delegate, combine it with the new handler, and
            // swap it in only if the field still holds what was read; otherwise retry with the
            // newer value.
            add
            {
                ThemeHandler comparand;
                ThemeHandler source = this.m_themeChanged;
                do
                {
                    comparand = source;
                    ThemeHandler combined = (ThemeHandler)Delegate.Combine(comparand, value);
                    source = Interlocked.CompareExchange<ThemeHandler>(ref this.m_themeChanged, combined, comparand);
                }
                while (!ReferenceEquals(source, comparand));
            }
            remove
            {
                ThemeHandler comparand;
                ThemeHandler source = this.m_themeChanged;
                do
                {
                    comparand = source;
                    // Delegate.Remove yields null once the last handler is gone, which sets the
                    // field back to null so WndProc skips the event.
                    ThemeHandler removed = (ThemeHandler) Delegate.Remove( comparand, value);
                    source = Interlocked.CompareExchange<ThemeHandler>(ref this.m_themeChanged, removed, comparand);
                }
                while (!ReferenceEquals(source, comparand));
            }
        }

		/// <summary>
		/// Created on the first read of Instance. The constructor is public, so other instances can
		/// also exist.
		/// </summary>
		private static ThemeHelper m_instance = null;

		public ThemeHelper()
		{
		}


        #region Функции класса

        public static bool GetCurrentThemeName(ref string theme, ref string color, ref string size)
        {
            bool succeeded;
            try
            {
                // The buffers hold 256 chars but 255 is passed as their length, so the tail stays
                // '\0'. Trim(new char[1]) trims that '\0' padding, so a buffer holding "Luna"
                // followed by zeros becomes "Luna".
                char[] pszThemeFileName = new char[0x100];
                char[] pszColorBuff = new char[0x100];
                char[] pszSizeBuff = new char[0x100];
                Uxtheme.GetCurrentThemeName(pszThemeFileName, 0xff, pszColorBuff, 0xff, pszSizeBuff, 0xff);
                theme = new string(pszThemeFileName, 0, 0x100).Trim(new char[1]);
                color = new string(pszColorBuff, 0, 0x100).Trim(new char[1]);
                size = new string(pszSizeBuff, 0, 0x100).Trim(new char[1]);
                succeeded = true;
            }
            catch
            {
                succeeded = false;
            }
            return succeeded;
        }
		
        /// <summary>
        /// This is not an override, so a form must call it from its own WndProc for ThemeChanged to
        /// fire.
        /// </summary>
        public void WndProc(ref Message m)
        {
            if ((m.Msg == WM_THEMECHANGED) && (this.m_themeChanged != null))
            {
                ThemeEventArgs args = new ThemeEventArgs();
                string theme = string.Empty;
                string color = string.Empty;
                string size = string.Empty;
                // When reading the theme name fails, no event is raised for this message.
                if (GetCurrentThemeName(ref theme, ref color, ref size))
                {
                    args.Theme = theme;
                    args.Color = color;
                    args.Size = size;
                    this.m_themeChanged(this, args);
                }
            }
        }
        
        
        /// <summary>
        /// Функция возвращает объект <see>TitleBar</see> по объекту <paramref name="sender"/>.
        /// </summary>
        /// <param name="sender">Объект, из которого необходимо получить свойство <see>TitleBar</see></param>
        /// <returns>Объект <see>TitleBar</see></returns>
        public object GetTitleBar(object sender)
        {
            if (sender == null)
                return (null);

            // Свойство объекта Form
            Type classType = sender.GetType();
            // Only a non-public instance property is looked up, so a public TitleBar property is
            // not found and null is returned.
            PropertyInfo titleInfo = classType.GetProperty("TitleBar", (BindingFlags.NonPublic | BindingFlags.Instance));

            if (titleInfo == null)
                return(null);

            return(titleInfo.GetValue( sender, null));
        }
        #endregion

        #region Свойства объекта

        /// <summary>
        /// Функция возвращает статус использования текущей темы для окон.
        /// </summary>
        /// <returns>Статус использования текущей темы для окон</returns>
		public static bool IsAppThemed
		{
			get
			{
				try
				{
					// Any exception from the native call is reported as false rather than
					// propagated.
					return Uxtheme.IsAppThemed();
				}
				catch
				{
					return false;
				}
			}
		}

        /// <summary>
        /// Функция возвращает статус активной темы объекта.
        /// </summary>
        /// <returns>Статус активной темы</returns>
		public static bool IsThemeActive
		{
			get
			{
				try
				{
					return Uxtheme.IsThemeActive();
				}
				catch
				{
					return false;
				}
			}
		}

        /// <summary>
        /// Статический объект класса (Singleton)
        /// </summary>
        public static ThemeHelper Instance
        {
            get
            {
                // Lazy creation: the first read constructs the instance, and later reads return
                // the same object.
                if (m_instance == null)
                    m_instance = new ThemeHelper();

                return (m_instance);
            }
        }
        #endregion
    }
    #endregion
}
