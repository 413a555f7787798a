/*
 * Applies one shared look to a DevExpress TreeList. It sets system window colours, turns off odd
 * and even row shading, highlights the focused row but not the focused cell, disables the column
 * and footer menus, allows single selection only, and makes every column read-only. The gridStyle
 * flag switches between a flat grid, with no root lines and a row indicator, and a tree, with root
 * lines and no indicator.
 */
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraTreeList;

using DevExpress.XtraTreeList.Nodes;

namespace Quest.Compare.Server.MSSQL.UI
{
	class TreeHelper
	{
		public static void ApplyStyle(TreeList tree, bool gridStyle)
		{
			tree.Appearance.Empty.BackColor = SystemColors.Window;
			tree.Appearance.Row.Font = tree.Font;
			tree.Appearance.Row.BackColor = SystemColors.Window;
			tree.Appearance.Row.ForeColor = SystemColors.WindowText;
			tree.Appearance.FocusedRow.Font = tree.Font;

			tree.OptionsView.EnableAppearanceEvenRow = false;
			tree.OptionsView.EnableAppearanceOddRow = false;
			tree.OptionsSelection.EnableAppearanceFocusedCell = false;
			tree.OptionsSelection.EnableAppearanceFocusedRow = true;
			tree.OptionsBehavior.Editable = true;
			tree.OptionsBehavior.AutoNodeHeight = false;
			tree.OptionsMenu.EnableColumnMenu = false;
			tree.OptionsMenu.EnableFooterMenu = false;
			tree.OptionsSelection.MultiSelect = false;
			tree.OptionsView.AutoWidth = true;
			tree.OptionsView.ShowColumns = true;
			tree.OptionsView.ShowHorzLines = true;
			tree.OptionsView.ShowVertLines = true;
			tree.OptionsView.ShowFocusedFrame = false;

			// Applies only to columns that exist when this is called, so it must run after the
			// columns are added.
			foreach(DevExpress.XtraTreeList.Columns.TreeListColumn column in tree.Columns)
			{
				column.OptionsColumn.AllowEdit = false;
				column.OptionsColumn.ReadOnly = true;

				// Fixed-width columns also lose user resizing.
				if (column.OptionsColumn.FixedWidth == true)
					column.OptionsColumn.AllowSize = false;
			}

			if (gridStyle == true)
			{
				tree.OptionsView.ShowRoot = false;
				tree.OptionsView.ShowIndicator = true;
			}
			else
			{
				tree.OptionsView.ShowRoot = true;
				tree.OptionsView.ShowIndicator = false;
			}
		}
	}
}
