/*
 * Paints a thin border in a fixed RGB colour around a user control after the normal painting is
 * done. The constructor narrows the client area by 4 pixels from the starting width, and OnPaint
 * redraws the border on every repaint.
 */
namespace Quest.DBAdmin.Common.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BorderedPanel : UserControl
    {
        private IContainer components;

        public BorderedPanel()
        {
            this.InitializeComponent();
            this.MyInitializeComponents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.Name = "BorderedPanel";
        }

        private void MyInitializeComponents()
        {
            this.ClientSize = new System.Drawing.Size(this.Width - 4, this.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.PaintBorder(e);
        }

        private void PaintBorder(PaintEventArgs e)
        {
            // Example: a 100 by 50 panel gives a rectangle at x 1 with width 97 and height 49.
            // DrawRectangle covers width + 1 and height + 1 pixels, so the outline spans x 1..98
            // and y 0..49.
            Rectangle rc = new Rectangle(new System.Drawing.Point { X = 0, Y = 0 }, base.Size);
            rc.X = 1;
            rc.Width = this.Width - 3;
            rc.Height = this.Height - 1;
            Pen pen = new Pen(Color.FromArgb(0xac, 0xa8, 0x99));
            e.Graphics.DrawRectangle(pen, rc);
        }
    }
}
