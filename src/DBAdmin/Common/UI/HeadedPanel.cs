/*
 * A WinForms panel with a title bar header docked at its top, rebuilt whenever a BarManager is
 * assigned. Clicking the header marks it focused and then selects the linked control, if one is
 * set.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
namespace Quest.DBAdmin.Common.UI
{
    /// <summary>
    /// Панельо с  вложенным заголовком
    /// </summary>
    public class HeadedPanel : Panel
    {
        private TitleBarHeader titleBarHeader;
        private BarManager m_manager;
        private Control m_LiedControl;

        /// <summary>
        /// Конструктор
        /// </summary>
        public HeadedPanel()
        {
            // The header is built at construction without a manager, so Header is not null after
            // the constructor.
            ReCreateHeader(null);
        }

        /// <summary>
        /// Переинициализация заголовка
        /// </summary>
        private void ReCreateHeader(BarManager manager)
        {
            // The old header is detached and disposed before the new one is made, so the panel
            // never holds two headers.
            if (titleBarHeader != null)
            {
                titleBarHeader.Parent = null;
                titleBarHeader.Dispose();
                titleBarHeader = null;
            }
            titleBarHeader = new TitleBarHeader(manager);
            titleBarHeader.Parent = this;
            titleBarHeader.Height = 18;
            titleBarHeader.Dock = DockStyle.Top;
            titleBarHeader.Click += new EventHandler(titleBarHeader_Click);
        }

        void titleBarHeader_Click(object sender, EventArgs e)
        {
            DoHeaderClick();
        }

        protected virtual void DoHeaderClick()
        {
            // Subclasses may override this; the base version sets the focus flag first, then moves
            // input focus.
            Header.HeaderFocused = true;
            if (LiedControl != null)
            {
                LiedControl.Select();
            }
        }

        public BarManager Manager
        {
            get { return m_manager; }
            set
            {
                m_manager = value;
                // Each assignment, even of the same manager or null, builds a new header, so any
                // reference taken earlier from Header points to a disposed control.
                ReCreateHeader(m_manager);
            }
        }

        public TitleBarHeader Header
        {
            get { return titleBarHeader; }
        }

        public Control LiedControl
        {
            get { return m_LiedControl; }
            set { m_LiedControl = value; }
        }
    }
}
