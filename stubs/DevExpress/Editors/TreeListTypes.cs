// Stand-in for DevExpress XtraTreeList support types: options, appearances, hit information, event arguments.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public enum LineStyle
	{
		None,
		Percent50,
		Solid
	}

	public enum ShowButtonModeEnum
	{
		Default,
		ShowAlways,
		ShowForFocusedRow,
		ShowForFocusedCell,
		ShowOnlyInEditor
	}

	public enum SummaryItemType
	{
		None,
		Sum,
		Min,
		Max,
		Count,
		Average,
		Custom
	}

	public enum HitInfoType
	{
		None,
		Empty,
		Column,
		Indicator,
		RowIndent,
		Button,
		SelectImage,
		StateImage,
		Cell
	}

	// Base of the option groups; a change repaints the owning tree.
	public abstract class TreeListOptionsBase
	{
		internal event EventHandler Changed;

		/// <summary>
		/// Raises Changed on every assignment, even when the value does not change, whereas
		/// DevExpress option setters return early on an unchanged value.
		/// </summary>
		protected void Set<T>(ref T field, T value)
		{
			field = value;
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class TreeListOptionsView : TreeListOptionsBase
	{
		bool autoWidth = true, showColumns = true, showHorzLines = true, showVertLines = true;
		bool showIndicator = true, showRoot = true, showFocusedFrame = true, evenRow, oddRow;

		public bool AutoWidth { get { return autoWidth; } set { Set(ref autoWidth, value); } }
		public bool ShowColumns { get { return showColumns; } set { Set(ref showColumns, value); } }
		public bool ShowHorzLines { get { return showHorzLines; } set { Set(ref showHorzLines, value); } }
		public bool ShowVertLines { get { return showVertLines; } set { Set(ref showVertLines, value); } }
		public bool ShowIndicator { get { return showIndicator; } set { Set(ref showIndicator, value); } }
		public bool ShowRoot { get { return showRoot; } set { Set(ref showRoot, value); } }
		public bool ShowFocusedFrame { get { return showFocusedFrame; } set { Set(ref showFocusedFrame, value); } }
		public bool EnableAppearanceEvenRow { get { return evenRow; } set { Set(ref evenRow, value); } }
		public bool EnableAppearanceOddRow { get { return oddRow; } set { Set(ref oddRow, value); } }
	}

	public class TreeListOptionsBehavior : TreeListOptionsBase
	{
		bool autoNodeHeight = true, editable = true;

		public TreeListOptionsBehavior()
		{
			AutoSelectAllInEditor = true;
			ExpandNodeOnDrag = true;
			MoveOnEdit = true;
		}

		public bool AutoNodeHeight { get { return autoNodeHeight; } set { Set(ref autoNodeHeight, value); } }
		public bool Editable { get { return editable; } set { Set(ref editable, value); } }
		public bool AutoSelectAllInEditor { get; set; }
		public bool ExpandNodeOnDrag { get; set; }
		public bool MoveOnEdit { get; set; }
	}

	public class TreeListOptionsMenu
	{
		public TreeListOptionsMenu()
		{
			EnableColumnMenu = true;
			EnableFooterMenu = true;
		}

		public bool EnableColumnMenu { get; set; }
		public bool EnableFooterMenu { get; set; }
	}

	public class TreeListOptionsSelection : TreeListOptionsBase
	{
		bool focusedCell = true, focusedRow = true, multiSelect;

		public bool EnableAppearanceFocusedCell { get { return focusedCell; } set { Set(ref focusedCell, value); } }
		public bool EnableAppearanceFocusedRow { get { return focusedRow; } set { Set(ref focusedRow, value); } }
		public bool MultiSelect { get { return multiSelect; } set { Set(ref multiSelect, value); } }
	}

	public class TreeListAppearanceCollection
	{
		readonly AppearanceObject empty = new AppearanceObject();
		readonly AppearanceObject row = new AppearanceObject();
		readonly AppearanceObject focusedRow = new AppearanceObject();
		readonly AppearanceObject focusedCell = new AppearanceObject();
		readonly AppearanceObject selectedRow = new AppearanceObject();
		readonly AppearanceObject headerPanel = new AppearanceObject();
		readonly AppearanceObject footerPanel = new AppearanceObject();

		internal TreeListAppearanceCollection(EventHandler changed)
		{
			foreach (AppearanceObject app in new AppearanceObject[] { empty, row, focusedRow, focusedCell, selectedRow, headerPanel, footerPanel })
				app.Changed += changed;
		}

		public AppearanceObject Empty { get { return empty; } }
		public AppearanceObject Row { get { return row; } }
		public AppearanceObject FocusedRow { get { return focusedRow; } }
		public AppearanceObject FocusedCell { get { return focusedCell; } }
		public AppearanceObject SelectedRow { get { return selectedRow; } }
		public AppearanceObject HeaderPanel { get { return headerPanel; } }
		public AppearanceObject FooterPanel { get { return footerPanel; } }
	}

	// What lies under a point of the tree.
	public class TreeListHitInfo
	{
		internal TreeListHitInfo(HitInfoType hitInfoType, TreeListNode node, TreeListColumn column)
		{
			HitInfoType = hitInfoType;
			Node = node;
			Column = column;
		}

		public HitInfoType HitInfoType { get; private set; }
		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
	}

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node)
		{
			Node = node;
		}

		public TreeListNode Node { get; private set; }
	}

	public class FocusedNodeChangedEventArgs : NodeEventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node)
		{
			OldNode = oldNode;
		}

		public TreeListNode OldNode { get; private set; }
	}

	public class BeforeCollapseEventArgs : NodeEventArgs
	{
		public BeforeCollapseEventArgs(TreeListNode node) : base(node)
		{
			CanCollapse = true;
		}

		public bool CanCollapse { get; set; }
	}

	public class CalcNodeHeightEventArgs : NodeEventArgs
	{
		public CalcNodeHeightEventArgs(TreeListNode node, int nodeHeight) : base(node)
		{
			NodeHeight = nodeHeight;
		}

		public int NodeHeight { get; set; }
	}

	public class GetSelectImageEventArgs : NodeEventArgs
	{
		public GetSelectImageEventArgs(TreeListNode node, int nodeImageIndex, bool focusedNode) : base(node)
		{
			NodeImageIndex = nodeImageIndex;
			FocusedNode = focusedNode;
		}

		public int NodeImageIndex { get; set; }
		public bool FocusedNode { get; private set; }
	}

	public class NodeClickEventArgs : EventArgs
	{
		public NodeClickEventArgs(TreeListNode node, Point point)
		{
			Node = node;
			Point = point;
		}

		public TreeListNode Node { get; private set; }
		public Point Point { get; private set; }
	}

	public class GetCustomNodeCellEditEventArgs : EventArgs
	{
		public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem item)
		{
			Node = node;
			Column = column;
			RepositoryItem = item;
		}

		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
		public RepositoryItem RepositoryItem { get; set; }
	}

	public class GetCustomNodeCellStyleEventArgs : EventArgs
	{
		public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
		{
			Node = node;
			Column = column;
			Appearance = appearance;
		}

		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
		public AppearanceObject Appearance { get; private set; }
	}

	// Painting of one element; a handler that sets Handled has painted it itself.
	public class CustomDrawEventArgs : EventArgs
	{
		public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
		{
			Cache = cache;
			Bounds = bounds;
			Appearance = appearance;
		}

		public GraphicsCache Cache { get; private set; }
		public Rectangle Bounds { get; private set; }
		public AppearanceObject Appearance { get; private set; }
		public bool Handled { get; set; }

		public Graphics Graphics
		{
			get { return Cache.Graphics; }
		}
	}

	public class CustomDrawNodeButtonEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeButtonEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node)
			: base(cache, bounds, appearance)
		{
			Node = node;
			Expanded = node.Expanded;
		}

		public TreeListNode Node { get; private set; }
		public bool Expanded { get; private set; }
	}

	public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
			TreeListNode node, TreeListColumn column, object cellValue, bool focused)
			: base(cache, bounds, appearance)
		{
			Node = node;
			Column = column;
			CellValue = cellValue;
			CellText = RepositoryItem.FormatValue(cellValue);
			Focused = focused;
		}

		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
		public object CellValue { get; private set; }
		public string CellText { get; set; }
		public bool Focused { get; private set; }
	}

	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
	public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
	public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);
	public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
	public delegate void NodeClickEventHandler(object sender, NodeClickEventArgs e);
	public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
	public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
	public delegate void CustomDrawNodeButtonEventHandler(object sender, CustomDrawNodeButtonEventArgs e);
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
}
