using System;
using System.Windows.Forms;

namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Styling of the DevExpress editors: each one gets its own look and feel, Office 2003 under
	/// an XP theme and 3D otherwise, like the DevExpress buttons and grids.
	/// </summary>
	public partial class ControlStyles
	{
		private bool SetStyleForDevCheck(Control container)
		{
			return SetStyleForDevEditor(container, "CheckEdit");
		}

		private bool SetStyleForDevCombo(Control container)
		{
			return SetStyleForDevEditor(container, "ComboBoxEdit");
		}

		private bool SetStyleForDevSpinEdit(Control container)
		{
			return SetStyleForDevEditor(container, "SpinEdit");
		}

		private bool SetStyleForDevColorEdit(Control container)
		{
			return SetStyleForDevEditor(container, "ColorEdit");
		}

		/// <summary>
		/// Matches a DevExpress editor of the named XtraEditors class or of a class derived from it.
		/// </summary>
		private bool SetStyleForDevEditor(Control container, string editorClass)
		{
			DevExpress.XtraEditors.BaseControl editor = container as DevExpress.XtraEditors.BaseControl;
			if (editor == null || !IsOfClass(container.GetType(), editorClass))
				return false;

			editor.LookAndFeel.UseDefaultLookAndFeel = false;
			editor.LookAndFeel.Style = IsXP
				? DevExpress.LookAndFeel.LookAndFeelStyle.Office2003
				: DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
			return true;
		}

		private static bool IsOfClass(Type type, string editorClass)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type.Name == editorClass && type.Namespace == "DevExpress.XtraEditors")
					return true;
			}
			return false;
		}
	}
}
