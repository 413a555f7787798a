/*
 * A panel that draws a gray one-pixel border and a header text, colored from the theme's title bar
 * element for the first dock window of a DevExpress BarManager. Assigning Manager or HeaderFocused
 * reapplies the colors at once, and painting retries the styling until it succeeds. TitleBarElH
 * renders a title bar element into a paint event through a painter and view info it creates.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Objects;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.ComponentModel;
using Quest.DBAdmin.Common.Sys;

namespace Quest.DBAdmin.Common.UI
{
    public class TitleBarHeader : Panel
    {
        #region Fields

        private BarManager m_manager;
        /// <summary>
        /// The label is not added to Controls here; it only holds the text and font that
        /// Header_Paint draws.
        /// </summary>
        private System.Windows.Forms.Label m_label;
        private bool m_focused = false;
        private bool m_Styled = false;

        #endregion
        #region Properties

        public BarManager Manager
        {
            get { return m_manager; }
            set
            {
                m_manager = value;
                SetNewStyle();
            }
        }
        #endregion
        #region Public Properties

        public Label Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        public string HeaderText
        {
            get { return m_label.Text; }
            set
            {
                m_label.Text = value;
                Invalidate();
            }
        }

        public bool HeaderFocused
        {
            get { return m_focused; }
            set
            {
                m_focused = value;
                SetNewStyle();
            }
        }

        public bool Styled
        {
            get { return m_Styled; }
            set { m_Styled = value; }
        }
        #endregion

        public TitleBarHeader(BarManager manager)
        {
            // Manager is assigned before the label exists. This works because SetNewStyle touches
            // only colors, not the label.
            Manager = manager;
            m_label = new System.Windows.Forms.Label();

            if (manager == null)
                return;

            TitleBarEl el = getTitleBar();
            if (el != null)
                this.BackColor = el.BackColor;
        }

        #region Protected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Styled stays false until SetNewStyle finds a title bar, so each paint retries the
            // styling, for example once dock windows have been added to the manager.
            if (!Styled)
                SetNewStyle();

            Header_Paint(e);
        }
        #endregion
        #region Public Methods

        public virtual void Header_Paint(PaintEventArgs e)
        {
            // The four border lines use the same gray, and the text is drawn at (1, 3) with the
            // label's font and the current ForeColor.
            Rectangle Rect = new Rectangle(Location, Size);
            Pen p = new Pen(Color.FromArgb(172, 168, 153));
            Point ptStart = new Point(Rect.X, Rect.Y);
            Point ptEnd = new Point(Rect.Right, Rect.Y);

            e.Graphics.DrawLine(p, ptStart, ptEnd);
            ptStart = new Point(Rect.X, Rect.Y);
            ptEnd = new Point(Rect.X, Rect.Bottom - 1);
            e.Graphics.DrawLine(p, ptStart, ptEnd);
            ptStart = new Point(Rect.Right - 1, Rect.Y);
            ptEnd = new Point(Rect.Right - 1, Rect.Bottom - 1);
            e.Graphics.DrawLine(p, ptStart, ptEnd);

            p = new Pen(Color.FromArgb(172, 168, 153));
            ptStart = new Point(Rect.X, Rect.Bottom - 1);
            ptEnd = new Point(Rect.Right, Rect.Bottom - 1);
            e.Graphics.DrawLine(p, ptStart, ptEnd);

            e.Graphics.DrawString(m_label.Text, m_label.Font,
                new System.Drawing.SolidBrush(ForeColor), 1, 3);
        }

        #endregion
        #region Private Methods

        private void InitializeComponent()
        {
        }

        public virtual void SetNewStyle()
        {
            TitleBarEl el = getTitleBar();
            if (el == null)
                return;

            // A focused header takes the title bar's selected colors and an unfocused one its
            // normal colors. With no title bar the colors stay unchanged and Styled stays false.
            if (HeaderFocused)
            {
                BackColor = el.SelectedBackColor;
                ForeColor = el.SelectedForeColor;
            }
            else
            {
                BackColor = el.BackColor;
                ForeColor = el.ForeColor;
            }

            Styled = true;
        }

        protected virtual TitleBarEl getTitleBar()
        {
            // Returns null when there is no manager or it has no dock windows; callers treat that
            // as no styling available.
            if (m_manager == null || m_manager.DockWindows.Count == 0)
                return null;

            return (TitleBarEl)ThemeHelper.Instance.GetTitleBar(m_manager.DockWindows[0]);
        }

        #endregion
    }

    public class TitleBarElH : TitleBarEl
    {
        #region Constructors

        public TitleBarElH(BarManager manager): base(manager)
        {
        }
        #endregion

        public void Draw(PaintEventArgs e)
        {
            // Wraps the paint event in a graphics cache over the clip rectangle, then renders the
            // element with a painter and view info created on each call.
            GraphicsInfoArgs args = new GraphicsInfoArgs(new DevExpress.Utils.Drawing.GraphicsCache(e), e.ClipRectangle);
            this.CreatePainter().Draw(args, this.CreateViewInfoCore());
        }
    }
}
