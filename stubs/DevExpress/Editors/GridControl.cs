// Stand-in for DevExpress XtraGrid's GridControl: a bordered data area painted in its LookAndFeel style.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid
{
	public class GridControl : BaseControl
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.Window, ClientRectangle);
			EditorPaint.DrawBorder(e.Graphics, ClientRectangle, EditorPaint.Resolve(XtraEditors.Controls.BorderStyles.Default, LookAndFeel));
			base.OnPaint(e);
		}
	}
}
