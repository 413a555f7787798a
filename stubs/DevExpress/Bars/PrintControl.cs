// Stand-in for DevExpress XtraPrinting's PrintControl: a Windows Forms print preview control.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
	public class PrintControl : PrintPreviewControl
	{
		/// <summary>
		/// Whether measurements are shown in metric units.
		/// </summary>
		public bool IsMetric { get; set; }
	}
}
