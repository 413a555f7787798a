// Stand-in for DevExpress XtraTreeList's TreeList control, built on Windows Forms: a multi-column tree that
// draws its own header, rows, tree lines, expand buttons, node images and in-cell editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public class TreeList : Control, ISupportInitialize
	{
		const int LevelWidth = 18;
		const int IndicatorWidth = 14;
		const int ResizeZone = 3;

		// A shown row: its node and its vertical extent in the scrolled row area.
		class Row
		{
			public TreeListNode Node;
			public int Top;
			public int Height;
		}

		readonly TreeListColumnCollection columns;
		readonly TreeListNodes nodes;
		readonly TreeListAppearanceCollection appearance;
		readonly TreeListOptionsView optionsView = new TreeListOptionsView();
		readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
		readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
		readonly TreeListOptionsSelection optionsSelection = new TreeListOptionsSelection();
		readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		/// <summary>
		/// This stub can only scroll vertically. With AutoWidth off, columns that run past the
		/// right edge cannot be scrolled into view, whereas the DevExpress TreeList shows a
		/// horizontal scroll bar.
		/// </summary>
		readonly VScrollBar scrollBar = new VScrollBar();

		readonly List<Row> rows = new List<Row>();
		readonly List<TreeListColumn> shownColumns = new List<TreeListColumn>();
		readonly List<int> columnLefts = new List<int>();
		readonly List<int> columnWidths = new List<int>();
		Rectangle contentBounds;
		int headerHeight;
		int rowsHeight;
		bool layoutValid;

		int lockCount;
		int nextId;
		TreeListNode focusedNode;
		TreeListColumn focusedColumn;
		int rowHeight = -1;
		LineStyle treeLineStyle = LineStyle.Percent50;
		BorderStyles borderStyle = BorderStyles.Default;
		ShowButtonModeEnum showButtonMode = ShowButtonModeEnum.Default;
		ImageList selectImageList;
		ImageList stateImageList;

		// Editor button held down: its cell and index.
		TreeListNode pressedNode;
		TreeListColumn pressedColumn;
		int pressedButton = -1;
		// Header border being dragged to resize a column.
		TreeListColumn sizingColumn;
		int sizingStartX;
		int sizingStartWidth;
		readonly EventHandler styleChanged;

		public TreeList()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			columns = new TreeListColumnCollection(this);
			nodes = new TreeListNodes(this, null);
			appearance = new TreeListAppearanceCollection(delegate { LayoutChanged(); });
			EventHandler changed = delegate { LayoutChanged(); };
			optionsView.Changed += changed;
			optionsBehavior.Changed += changed;
			optionsSelection.Changed += changed;
			scrollBar.Visible = false;
			scrollBar.ValueChanged += delegate { Invalidate(); };
			Controls.Add(scrollBar);
			// In this stub the three field names start empty and the tree never reads them. In
			// DevExpress, KeyFieldName and ParentFieldName default to ID and ParentID.
			KeyFieldName = ParentFieldName = ImageIndexFieldName = string.Empty;
			styleChanged = changed;
			UserLookAndFeel.Default.StyleChanged += styleChanged;
		}

		#region Events

		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event BeforeCollapseEventHandler BeforeCollapse;
		public event CalcNodeHeightEventHandler CalcNodeHeight;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event CustomDrawNodeButtonEventHandler CustomDrawNodeButton;
		public event GetCustomNodeCellEditEventHandler GetCustomNodeCellEdit;
		public event GetCustomNodeCellStyleEventHandler GetCustomNodeCellStyle;
		public event GetSelectImageEventHandler GetSelectImage;
		public event NodeClickEventHandler SelectImageClick;
		public event CancelEventHandler ShowingEditor;

		#endregion

		#region Properties

		public TreeListColumnCollection Columns { get { return columns; } }
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListAppearanceCollection Appearance { get { return appearance; } }
		public TreeListOptionsView OptionsView { get { return optionsView; } }
		public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
		public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
		public TreeListOptionsSelection OptionsSelection { get { return optionsSelection; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }

		// Kept for data binding settings; this tree is always filled with AppendNode.
		public string KeyFieldName { get; set; }
		public string ParentFieldName { get; set; }
		public string ImageIndexFieldName { get; set; }

		// The component that shows this tree's context menus.
		public IDXMenuManager MenuManager { get; set; }

		public object SelectImageList
		{
			get { return selectImageList; }
			set { selectImageList = value as ImageList; LayoutChanged(); }
		}

		public object StateImageList
		{
			get { return stateImageList; }
			set { stateImageList = value as ImageList; LayoutChanged(); }
		}

		// Height of a row; -1 sizes rows from the font and images.
		public int RowHeight
		{
			get { return rowHeight; }
			set
			{
				if (rowHeight == value)
					return;
				rowHeight = value;
				LayoutChanged();
			}
		}

		public LineStyle TreeLineStyle
		{
			get { return treeLineStyle; }
			set { treeLineStyle = value; Invalidate(); }
		}

		public BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; LayoutChanged(); }
		}

		public ShowButtonModeEnum ShowButtonMode
		{
			get { return showButtonMode; }
			set { showButtonMode = value; Invalidate(); }
		}

		public TreeListNode FocusedNode
		{
			get { return focusedNode; }
			set { SetFocusedNode(value); }
		}

		public TreeListColumn FocusedColumn
		{
			get
			{
				if (focusedColumn == null || !focusedColumn.Visible || focusedColumn.Tree != this)
					focusedColumn = FirstFocusableColumn();
				return focusedColumn;
			}
			set
			{
				if (value == focusedColumn)
					return;
				focusedColumn = value;
				Invalidate();
			}
		}

		internal int VisibleColumnCount
		{
			get
			{
				int count = 0;
				foreach (TreeListColumn column in columns)
					if (column.Visible)
						count++;
				return count;
			}
		}

		#endregion

		#region Nodes

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			TreeListNodes owner = parentNode == null ? nodes : parentNode.Nodes;
			TreeListNode node = new TreeListNode(this, parentNode, nextId++);
			object[] values = nodeData as object[];
			if (values != null)
				for (int i = 0; i < values.Length && i < columns.Count; i++)
					node.SetValue(columns[i], values[i]);
			owner.Add(node);
			NodesAdded();
			return node;
		}

		public TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			return AppendNode(nodeData, FindNodeByID(parentNodeId, nodes));
		}

		public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
		{
			TreeListNode node = AppendNode(nodeData, parentNodeId);
			node.ImageIndex = imageIndex;
			node.SelectImageIndex = selectImageIndex;
			node.StateImageIndex = stateImageIndex;
			return node;
		}

		static TreeListNode FindNodeByID(int id, TreeListNodes list)
		{
			if (id < 0)
				return null;
			foreach (TreeListNode node in list)
			{
				if (node.Id == id)
					return node;
				TreeListNode found = FindNodeByID(id, node.Nodes);
				if (found != null)
					return found;
			}
			return null;
		}

		public void ClearNodes()
		{
			nodes.Clear();
		}

		public int GetNodeIndex(TreeListNode node)
		{
			return Owner(node).IndexOf(node);
		}

		public void SetNodeIndex(TreeListNode node, int index)
		{
			List<TreeListNode> list = Owner(node).List;
			list.Remove(node);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), node);
			LayoutChanged();
		}

		TreeListNodes Owner(TreeListNode node)
		{
			return node.ParentNode == null ? nodes : node.ParentNode.Nodes;
		}

		void NodesAdded()
		{
			LayoutChanged();
			if (focusedNode == null && lockCount == 0 && nodes.Count > 0)
				SetFocusedNode(nodes[0]);
		}

		// Called by a node collection after it removed nodes; next is the node focus moves to
		// when the focused node was among them.
		internal void NodesRemoved(TreeListNode removed, TreeListNode next)
		{
			if (nodes.Count == 0)
				nextId = 0;
			if (pressedNode != null && pressedNode.Tree == null)
				pressedNode = null;
			LayoutChanged();
			if (focusedNode != null && focusedNode.Tree == null)
				SetFocusedNode(next != null && next.Tree == this ? next : null);
		}

		internal void NodeValueChanged(TreeListColumn column)
		{
			if (column.SortOrder != SortOrder.None)
				LayoutChanged();
			else
				Invalidate();
		}

		internal void SetExpanded(TreeListNode node, bool value)
		{
			if (node.ExpandedFlag == value)
				return;
			if (!value)
			{
				BeforeCollapseEventArgs e = new BeforeCollapseEventArgs(node);
				if (BeforeCollapse != null)
					BeforeCollapse(this, e);
				if (!e.CanCollapse)
					return;
			}
			node.ExpandedFlag = value;
			LayoutChanged();
			if (!value && focusedNode != null && focusedNode != node && focusedNode.IsDescendantOf(node))
				SetFocusedNode(node);
		}

		public void SetFocusedNode(TreeListNode node)
		{
			if (node != null && node.Tree != this)
				node = null;
			if (node == focusedNode)
				return;
			TreeListNode old = focusedNode;
			focusedNode = node;
			if (node != null)
			{
				for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
					if (!parent.ExpandedFlag)
					{
						parent.ExpandedFlag = true;
						layoutValid = false;
					}
				MakeNodeVisible(node);
			}
			Invalidate();
			if (FocusedNodeChanged != null)
				FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
		}

		public void MakeNodeVisible(TreeListNode node)
		{
			if (lockCount > 0 || !IsHandleCreated)
				return;
			EnsureLayout();
			Row row = rows.Find(r => r.Node == node);
			if (row == null)
				return;
			int view = RowsViewHeight;
			int top = scrollBar.Visible ? scrollBar.Value : 0;
			if (row.Top < top)
				SetScroll(row.Top);
			else if (row.Top + row.Height > top + view)
				SetScroll(row.Top + row.Height - view);
		}

		internal void SortColumnChanged(TreeListColumn sorted)
		{
			foreach (TreeListColumn column in columns)
				if (column != sorted)
					column.SortOrder = SortOrder.None;
		}

		#endregion

		#region Update locking

		public void BeginUpdate()
		{
			lockCount++;
		}

		public void EndUpdate()
		{
			if (lockCount > 0)
				lockCount--;
			if (lockCount > 0)
				return;
			LayoutChanged();
			if (focusedNode == null && nodes.Count > 0)
				SetFocusedNode(nodes[0]);
			else if (focusedNode != null)
				MakeNodeVisible(focusedNode);
		}

		public void BeginUnboundLoad()
		{
			BeginUpdate();
		}

		public void EndUnboundLoad()
		{
			EndUpdate();
		}

		public void BeginInit()
		{
			BeginUpdate();
		}

		public void EndInit()
		{
			EndUpdate();
		}

		internal void LayoutChanged()
		{
			layoutValid = false;
			if (lockCount == 0)
				Invalidate();
		}

		#endregion

		#region Layout

		int BorderWidth
		{
			get { return EditorPaint.BorderWidth(ResolvedBorder); }
		}

		BorderStyles ResolvedBorder
		{
			get { return EditorPaint.Resolve(borderStyle, UserLookAndFeel.Default); }
		}

		int RowsTop
		{
			get { return contentBounds.Top + headerHeight; }
		}

		int RowsViewHeight
		{
			get { return Math.Max(0, contentBounds.Height - headerHeight); }
		}

		int RowsLeft
		{
			get { return contentBounds.Left + (optionsView.ShowIndicator ? IndicatorWidth : 0); }
		}

		int ScrollOffset
		{
			get { return scrollBar.Visible ? scrollBar.Value : 0; }
		}

		Font RowFont
		{
			get { return appearance.Row.Options.UseFont ? appearance.Row.Font : Font; }
		}

		Font HeaderFont
		{
			get { return appearance.HeaderPanel.Options.UseFont ? appearance.HeaderPanel.Font : Font; }
		}

		int DefaultRowHeight
		{
			get
			{
				int height = RowFont.Height + 5;
				if (selectImageList != null)
					height = Math.Max(height, selectImageList.ImageSize.Height + 2);
				if (stateImageList != null)
					height = Math.Max(height, stateImageList.ImageSize.Height + 2);
				return height;
			}
		}

		void EnsureLayout()
		{
			if (layoutValid)
				return;
			layoutValid = true;
			int border = BorderWidth;
			contentBounds = Rectangle.Inflate(ClientRectangle, -border, -border);
			headerHeight = optionsView.ShowColumns ? HeaderFont.Height + 8 : 0;

			rows.Clear();
			int top = 0;
			int baseHeight = rowHeight > 0 ? rowHeight : DefaultRowHeight;
			AddRows(nodes, ref top, baseHeight);
			rowsHeight = top;

			bool scroll = rowsHeight > RowsViewHeight && RowsViewHeight > 0;
			int scrollWidth = scroll ? SystemInformation.VerticalScrollBarWidth : 0;
			scrollBar.Visible = scroll;
			if (scroll)
			{
				scrollBar.Bounds = new Rectangle(contentBounds.Right - scrollWidth, contentBounds.Top, scrollWidth, contentBounds.Height);
				scrollBar.Maximum = rowsHeight - 1;
				scrollBar.LargeChange = Math.Max(1, RowsViewHeight);
				scrollBar.SmallChange = baseHeight;
				if (scrollBar.Value > rowsHeight - RowsViewHeight)
					scrollBar.Value = Math.Max(0, rowsHeight - RowsViewHeight);
			}
			else if (scrollBar.Value != 0)
				scrollBar.Value = 0;
			LayoutColumns(contentBounds.Right - scrollWidth - RowsLeft);
		}

		void AddRows(TreeListNodes list, ref int top, int baseHeight)
		{
			foreach (TreeListNode node in DisplayOrder(list))
			{
				int height = baseHeight;
				if (CalcNodeHeight != null)
				{
					CalcNodeHeightEventArgs e = new CalcNodeHeightEventArgs(node, height);
					CalcNodeHeight(this, e);
					height = Math.Max(1, e.NodeHeight);
				}
				rows.Add(new Row { Node = node, Top = top, Height = height });
				top += height;
				if (node.ExpandedFlag)
					AddRows(node.Nodes, ref top, baseHeight);
			}
		}

		// The nodes of a collection in shown order: sorted by the sorted column, if any.
		IList<TreeListNode> DisplayOrder(TreeListNodes list)
		{
			TreeListColumn sortColumn = null;
			foreach (TreeListColumn column in columns)
				if (column.SortOrder != SortOrder.None)
					sortColumn = column;
			if (sortColumn == null)
				return list.List;
			List<TreeListNode> sorted = new List<TreeListNode>(list.List);
			int sign = sortColumn.SortOrder == SortOrder.Descending ? -1 : 1;
			// Stable: equal values keep their collection order.
			List<TreeListNode> original = list.List;
			sorted.Sort((a, b) =>
			{
				int result = CompareValues(a.GetValue(sortColumn), b.GetValue(sortColumn)) * sign;
				return result != 0 ? result : original.IndexOf(a).CompareTo(original.IndexOf(b));
			});
			return sorted;
		}

		static int CompareValues(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (a.GetType() == b.GetType() && a is IComparable)
				return ((IComparable)a).CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
		}

		// The shown columns ordered by VisibleIndex.
		List<TreeListColumn> OrderedVisibleColumns()
		{
			List<TreeListColumn> list = new List<TreeListColumn>();
			foreach (TreeListColumn column in columns)
				if (column.Visible)
					list.Add(column);
			list.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex)
				: columns.IndexOf(a).CompareTo(columns.IndexOf(b)));
			return list;
		}

		void LayoutColumns(int available)
		{
			shownColumns.Clear();
			columnLefts.Clear();
			columnWidths.Clear();
			shownColumns.AddRange(OrderedVisibleColumns());

			int fixedTotal = 0, freeTotal = 0;
			foreach (TreeListColumn column in shownColumns)
				if (column.OptionsColumn.FixedWidth)
					fixedTotal += column.Width;
				else
					freeTotal += column.Width;
			int freeSpace = available - fixedTotal;
			int x = RowsLeft, freeLeft = freeSpace, freeWidthLeft = freeTotal;
			foreach (TreeListColumn column in shownColumns)
			{
				int width = column.Width;
				if (optionsView.AutoWidth && !column.OptionsColumn.FixedWidth && freeWidthLeft > 0)
				{
					// Shares the free space out in proportion to Width; the last free column takes the rest.
					width = freeWidthLeft == column.Width ? freeLeft : (int)((long)freeLeft * column.Width / freeWidthLeft);
					width = Math.Max(width, column.MinWidth);
					freeLeft -= width;
					freeWidthLeft -= column.Width;
				}
				columnLefts.Add(x);
				columnWidths.Add(width);
				x += width;
			}
		}

		int TreeColumnIndent(TreeListNode node)
		{
			return (node.Level + (optionsView.ShowRoot ? 1 : 0)) * LevelWidth;
		}

		int SelectImageWidth
		{
			get { return selectImageList == null ? 0 : selectImageList.ImageSize.Width + 2; }
		}

		int StateImageWidth
		{
			get { return stateImageList == null ? 0 : stateImageList.ImageSize.Width + 2; }
		}

		Rectangle RowBounds(Row row)
		{
			return new Rectangle(RowsLeft, RowsTop + row.Top - ScrollOffset, columnLefts.Count == 0 ? 0
				: columnLefts[columnLefts.Count - 1] + columnWidths[columnWidths.Count - 1] - RowsLeft, row.Height);
		}

		// Bounds of the cell of the column at index i; the tree column's cell starts after the indent and images.
		Rectangle CellBounds(Row row, int i)
		{
			Rectangle rowBounds = RowBounds(row);
			int left = columnLefts[i];
			int width = columnWidths[i];
			if (i == 0)
			{
				int tree = Math.Min(width, TreeColumnIndent(row.Node) + SelectImageWidth + StateImageWidth);
				left += tree;
				width -= tree;
			}
			return new Rectangle(left, rowBounds.Top, width, rowBounds.Height);
		}

		Row RowAt(int y)
		{
			if (y < RowsTop || y >= contentBounds.Bottom)
				return null;
			int top = y - RowsTop + ScrollOffset;
			foreach (Row row in rows)
				if (top >= row.Top && top < row.Top + row.Height)
					return row;
			return null;
		}

		void SetScroll(int value)
		{
			if (!scrollBar.Visible)
				return;
			int max = Math.Max(0, scrollBar.Maximum - scrollBar.LargeChange + 1);
			scrollBar.Value = Math.Max(0, Math.Min(max, value));
		}

		#endregion

		#region Hit testing

		public TreeListHitInfo CalcHitInfo(Point pt)
		{
			EnsureLayout();
			if (!contentBounds.Contains(pt) || (scrollBar.Visible && pt.X >= scrollBar.Left))
				return new TreeListHitInfo(HitInfoType.None, null, null);
			if (pt.Y < RowsTop)
			{
				int header = ColumnIndexAt(pt.X);
				return new TreeListHitInfo(header >= 0 ? HitInfoType.Column : HitInfoType.Empty, null,
					header >= 0 ? shownColumns[header] : null);
			}
			Row row = RowAt(pt.Y);
			if (row == null)
				return new TreeListHitInfo(HitInfoType.Empty, null, null);
			if (pt.X < RowsLeft)
				return new TreeListHitInfo(HitInfoType.Indicator, row.Node, null);
			int index = ColumnIndexAt(pt.X);
			if (index < 0)
				return new TreeListHitInfo(HitInfoType.Empty, row.Node, null);
			if (index == 0)
			{
				int x = pt.X - columnLefts[0];
				int indent = TreeColumnIndent(row.Node);
				if (x < indent)
				{
					bool onButton = row.Node.HasChildren && x >= indent - LevelWidth && (optionsView.ShowRoot || row.Node.Level > 0);
					return new TreeListHitInfo(onButton ? HitInfoType.Button : HitInfoType.RowIndent, row.Node, null);
				}
				if (x < indent + SelectImageWidth)
					return new TreeListHitInfo(HitInfoType.SelectImage, row.Node, null);
				if (x < indent + SelectImageWidth + StateImageWidth)
					return new TreeListHitInfo(HitInfoType.StateImage, row.Node, null);
			}
			return new TreeListHitInfo(HitInfoType.Cell, row.Node, shownColumns[index]);
		}

		public TreeListHitInfo GetHitInfo(Point pt)
		{
			return CalcHitInfo(pt);
		}

		int ColumnIndexAt(int x)
		{
			for (int i = 0; i < columnLefts.Count; i++)
				if (x >= columnLefts[i] && x < columnLefts[i] + columnWidths[i])
					return i;
			return -1;
		}

		// The column whose right header border is at x, when it can be resized.
		TreeListColumn SizingColumnAt(Point pt)
		{
			if (!optionsView.ShowColumns || pt.Y < contentBounds.Top || pt.Y >= RowsTop)
				return null;
			for (int i = 0; i < columnLefts.Count; i++)
			{
				int right = columnLefts[i] + columnWidths[i];
				TreeListColumn column = shownColumns[i];
				if (Math.Abs(pt.X - right) <= ResizeZone && column.OptionsColumn.AllowSize && !column.OptionsColumn.FixedWidth)
					return column;
			}
			return null;
		}

		#endregion

		#region Cell editors and appearance

		RepositoryItem GetEditor(TreeListNode node, TreeListColumn column)
		{
			RepositoryItem item = column.ColumnEdit;
			if (GetCustomNodeCellEdit != null)
			{
				GetCustomNodeCellEditEventArgs e = new GetCustomNodeCellEditEventArgs(node, column, item);
				GetCustomNodeCellEdit(this, e);
				item = e.RepositoryItem;
			}
			return item ?? TextEditor;
		}

		static readonly RepositoryItemTextEdit TextEditor = new RepositoryItemTextEdit();

		bool ShowButtons(TreeListNode node, TreeListColumn column)
		{
			switch (showButtonMode)
			{
				case ShowButtonModeEnum.ShowAlways:
					return true;
				case ShowButtonModeEnum.ShowForFocusedRow:
					return node == focusedNode;
				default:
					return node == focusedNode && column == FocusedColumn;
			}
		}

		/// <summary>
		/// This stub never opens an in-place editor. ShowingEditor is raised only to decide whether
		/// a hyperlink click or an editor-button press goes ahead, whereas DevExpress raises it
		/// before activating a cell editor.
		/// </summary>
		bool CanShowEditor(TreeListColumn column)
		{
			if (!optionsBehavior.Editable || !column.OptionsColumn.AllowEdit)
				return false;
			CancelEventArgs e = new CancelEventArgs();
			if (ShowingEditor != null)
				ShowingEditor(this, e);
			return !e.Cancel;
		}

		// The appearance a row is painted with before per-cell changes.
		AppearanceObject RowAppearance(TreeListNode node)
		{
			AppearanceObject app = new AppearanceObject();
			app.BackColor = SystemColors.Window;
			app.ForeColor = SystemColors.WindowText;
			app.Font = Font;
			app.Combine(appearance.Row);
			if (node == focusedNode && optionsSelection.EnableAppearanceFocusedRow)
			{
				if (Focused)
				{
					app.BackColor = SystemColors.Highlight;
					app.ForeColor = SystemColors.HighlightText;
					app.Combine(appearance.FocusedRow);
				}
				else
				{
					app.BackColor = SystemColors.Control;
					app.ForeColor = SystemColors.ControlText;
					app.Combine(appearance.SelectedRow);
				}
			}
			return app;
		}

		AppearanceObject CellAppearance(TreeListNode node, TreeListColumn column, AppearanceObject rowApp)
		{
			AppearanceObject app = new AppearanceObject();
			app.Assign(rowApp);
			if (node == focusedNode && column == FocusedColumn && Focused && optionsSelection.EnableAppearanceFocusedCell)
			{
				app.BackColor = SystemColors.Window;
				app.ForeColor = SystemColors.WindowText;
				app.Combine(appearance.FocusedCell);
			}
			if (GetCustomNodeCellStyle != null)
				GetCustomNodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, column, app));
			return app;
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			EnsureLayout();
			Graphics g = e.Graphics;
			using (GraphicsCache cache = new GraphicsCache(g))
			{
				Color empty = appearance.Empty.Options.UseBackColor ? appearance.Empty.BackColor : SystemColors.Window;
				g.FillRectangle(cache.GetSolidBrush(empty), ClientRectangle);

				GraphicsState state = g.Save();
				g.SetClip(new Rectangle(contentBounds.Left, RowsTop, contentBounds.Width - (scrollBar.Visible ? scrollBar.Width : 0), RowsViewHeight));
				int offset = ScrollOffset;
				foreach (Row row in rows)
				{
					if (row.Top + row.Height <= offset || row.Top >= offset + RowsViewHeight)
						continue;
					DrawRow(cache, row);
				}
				g.Restore(state);
				if (headerHeight > 0)
					DrawHeader(cache);
				EditorPaint.DrawBorder(g, ClientRectangle, ResolvedBorder);
			}
			base.OnPaint(e);
		}

		void DrawHeader(GraphicsCache cache)
		{
			Graphics g = cache.Graphics;
			AppearanceObject app = new AppearanceObject();
			app.BackColor = SystemColors.Control;
			app.ForeColor = SystemColors.ControlText;
			app.Font = Font;
			app.Combine(appearance.HeaderPanel);
			bool flat = UserLookAndFeel.Default.IsFlat;
			int right = contentBounds.Right - (scrollBar.Visible ? scrollBar.Width : 0);
			Rectangle whole = new Rectangle(contentBounds.Left, contentBounds.Top, right - contentBounds.Left, headerHeight);
			DrawHeaderCell(g, whole, flat, app);
			if (optionsView.ShowIndicator)
				DrawHeaderCell(g, new Rectangle(contentBounds.Left, contentBounds.Top, IndicatorWidth, headerHeight), flat, app);
			for (int i = 0; i < shownColumns.Count; i++)
			{
				Rectangle r = new Rectangle(columnLefts[i], contentBounds.Top, columnWidths[i], headerHeight);
				DrawHeaderCell(g, r, flat, app);
				TreeListColumn column = shownColumns[i];
				Rectangle text = Rectangle.Inflate(r, -3, 0);
				if (column.SortOrder != SortOrder.None && text.Width > 16)
				{
					text.Width -= 12;
					int cx = text.Right + 5, cy = r.Top + r.Height / 2;
					Point[] arrow = column.SortOrder == SortOrder.Ascending
						? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
						: new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
					g.FillPolygon(cache.GetSolidBrush(SystemColors.ControlDark), arrow);
				}
				EditorPaint.DrawText(g, column.HeaderText, text, app, app.Font);
			}
		}

		static void DrawHeaderCell(Graphics g, Rectangle r, bool flat, AppearanceObject app)
		{
			if (r.Width <= 0)
				return;
			using (Brush back = new SolidBrush(app.BackColor))
				g.FillRectangle(back, r);
			if (flat)
			{
				g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom - 3);
				g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			}
			else
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
		}

		void DrawRow(GraphicsCache cache, Row row)
		{
			Graphics g = cache.Graphics;
			TreeListNode node = row.Node;
			Rectangle rowBounds = RowBounds(row);
			AppearanceObject rowApp = RowAppearance(node);

			if (optionsView.ShowIndicator)
			{
				Rectangle ind = new Rectangle(contentBounds.Left, rowBounds.Top, IndicatorWidth, rowBounds.Height);
				g.FillRectangle(SystemBrushes.Control, ind);
				g.DrawLine(SystemPens.ControlDark, ind.Right - 1, ind.Top, ind.Right - 1, ind.Bottom - 1);
				g.DrawLine(SystemPens.ControlDark, ind.Left, ind.Bottom - 1, ind.Right - 1, ind.Bottom - 1);
				if (node == focusedNode)
				{
					int cx = ind.Left + 5, cy = ind.Top + ind.Height / 2;
					g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx, cy - 4), new Point(cx + 4, cy), new Point(cx, cy + 4) });
				}
			}

			for (int i = 0; i < shownColumns.Count; i++)
			{
				TreeListColumn column = shownColumns[i];
				if (i == 0)
					DrawTreeArea(cache, row, rowBounds);
				Rectangle cell = CellBounds(row, i);
				if (cell.Width > 0)
					DrawCell(cache, node, column, cell, rowApp);
				if (optionsView.ShowVertLines)
				{
					int x = columnLefts[i] + columnWidths[i] - 1;
					g.DrawLine(cache.GetPen(Color.LightGray), x, rowBounds.Top, x, rowBounds.Bottom - 1);
				}
			}
			if (optionsView.ShowHorzLines)
				g.DrawLine(cache.GetPen(Color.LightGray), rowBounds.Left, rowBounds.Bottom - 1, rowBounds.Right - 1, rowBounds.Bottom - 1);
		}

		void DrawCell(GraphicsCache cache, TreeListNode node, TreeListColumn column, Rectangle cell, AppearanceObject rowApp)
		{
			Graphics g = cache.Graphics;
			AppearanceObject app = CellAppearance(node, column, rowApp);
			bool focusedCell = Focused && node == focusedNode && column == FocusedColumn;
			object value = node.GetValue(column);
			RepositoryItem editor = GetEditor(node, column);
			if (CustomDrawNodeCell != null)
			{
				CustomDrawNodeCellEventArgs e = new CustomDrawNodeCellEventArgs(cache, cell, app, node, column, value, focusedCell);
				GraphicsState state = g.Save();
				g.SetClip(cell, CombineMode.Intersect);
				CustomDrawNodeCell(this, e);
				g.Restore(state);
				if (e.Handled)
					return;
			}
			g.FillRectangle(cache.GetSolidBrush(app.BackColor), cell);
			GraphicsState saved = g.Save();
			g.SetClip(cell, CombineMode.Intersect);
			editor.DrawCell(g, cell, app, value, ShowButtons(node, column));
			g.Restore(saved);
			if (focusedCell && optionsView.ShowFocusedFrame && editor.AllowFocused)
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cell, -1, -1), app.ForeColor, app.BackColor);
		}

		// Indent with tree lines, the expand button and the node's images, in the first shown column.
		void DrawTreeArea(GraphicsCache cache, Row row, Rectangle rowBounds)
		{
			Graphics g = cache.Graphics;
			TreeListNode node = row.Node;
			int left = columnLefts[0];
			int indent = TreeColumnIndent(node);
			Rectangle area = new Rectangle(left, rowBounds.Top, Math.Min(columnWidths[0], indent + SelectImageWidth + StateImageWidth), rowBounds.Height);
			AppearanceObject app = new AppearanceObject();
			app.BackColor = SystemColors.Window;
			app.Combine(appearance.Row);
			g.FillRectangle(cache.GetSolidBrush(app.BackColor), area);
			GraphicsState state = g.Save();
			g.SetClip(area, CombineMode.Intersect);

			if (treeLineStyle != LineStyle.None && indent > 0)
				DrawTreeLines(cache, node, left, rowBounds);

			bool hasButton = node.HasChildren && (optionsView.ShowRoot || node.Level > 0);
			if (hasButton)
			{
				Rectangle slot = new Rectangle(left + indent - LevelWidth, rowBounds.Top, LevelWidth, rowBounds.Height);
				CustomDrawNodeButtonEventArgs e = new CustomDrawNodeButtonEventArgs(cache, slot, app, node);
				if (CustomDrawNodeButton != null)
					CustomDrawNodeButton(this, e);
				if (!e.Handled)
					DrawExpandButton(cache, slot, node.ExpandedFlag);
			}

			int x = left + indent;
			if (selectImageList != null)
			{
				int index = node == focusedNode ? node.SelectImageIndex : node.ImageIndex;
				if (GetSelectImage != null)
				{
					GetSelectImageEventArgs e = new GetSelectImageEventArgs(node, index, node == focusedNode);
					GetSelectImage(this, e);
					index = e.NodeImageIndex;
				}
				DrawListImage(g, selectImageList, index, x, rowBounds);
				x += SelectImageWidth;
			}
			if (stateImageList != null)
				DrawListImage(g, stateImageList, node.StateImageIndex, x, rowBounds);
			g.Restore(state);
		}

		static void DrawListImage(Graphics g, ImageList list, int index, int x, Rectangle rowBounds)
		{
			if (index < 0 || index >= list.Images.Count)
				return;
			Size size = list.ImageSize;
			g.DrawImage(list.Images[index], x + 1, rowBounds.Top + (rowBounds.Height - size.Height) / 2, size.Width, size.Height);
		}

		void DrawTreeLines(GraphicsCache cache, TreeListNode node, int left, Rectangle rowBounds)
		{
			Graphics g = cache.Graphics;
			using (Pen pen = new Pen(Color.Gray))
			{
				if (treeLineStyle == LineStyle.Percent50)
					pen.DashStyle = DashStyle.Dot;
				int rootSlots = optionsView.ShowRoot ? 1 : 0;
				int midY = rowBounds.Top + rowBounds.Height / 2;
				// Own slot: a line up to the parent, across to the content and down to a next sibling.
				int slot = node.Level + rootSlots - 1;
				if (slot >= 0)
				{
					int cx = left + slot * LevelWidth + LevelWidth / 2;
					bool first = node.ParentNode == null && Owner(node).IndexOf(node) == 0;
					g.DrawLine(pen, cx, first ? midY : rowBounds.Top, cx, HasNextSibling(node) ? rowBounds.Bottom : midY);
					g.DrawLine(pen, cx, midY, left + (slot + 1) * LevelWidth, midY);
				}
				// Ancestors' slots: a through line where that ancestor has a next sibling.
				for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
				{
					int parentSlot = parent.Level + rootSlots - 1;
					if (parentSlot >= 0 && HasNextSibling(parent))
					{
						int cx = left + parentSlot * LevelWidth + LevelWidth / 2;
						g.DrawLine(pen, cx, rowBounds.Top, cx, rowBounds.Bottom);
					}
				}
			}
		}

		bool HasNextSibling(TreeListNode node)
		{
			IList<TreeListNode> order = DisplayOrder(Owner(node));
			return order.IndexOf(node) < order.Count - 1;
		}

		static void DrawExpandButton(GraphicsCache cache, Rectangle slot, bool expanded)
		{
			Graphics g = cache.Graphics;
			Rectangle box = new Rectangle(slot.X + (slot.Width - 9) / 2, slot.Y + (slot.Height - 9) / 2, 8, 8);
			g.FillRectangle(Brushes.White, box);
			g.DrawRectangle(SystemPens.ControlDark, box);
			int cy = box.Top + 4, cx = box.Left + 4;
			g.DrawLine(Pens.Black, box.Left + 2, cy, box.Right - 2, cy);
			if (!expanded)
				g.DrawLine(Pens.Black, cx, box.Top + 2, cx, box.Bottom - 2);
		}

		#endregion

		#region Mouse and keyboard

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!Focused)
				Focus();
			sizingColumn = e.Button == MouseButtons.Left ? SizingColumnAt(e.Location) : null;
			if (sizingColumn != null)
			{
				sizingStartX = e.X;
				sizingStartWidth = columnWidths[shownColumns.IndexOf(sizingColumn)];
			}
			else
				HandleMouseDown(e);
			base.OnMouseDown(e);
		}

		void HandleMouseDown(MouseEventArgs e)
		{
			TreeListHitInfo hit = CalcHitInfo(e.Location);
			if (hit.HitInfoType == HitInfoType.Column && e.Button == MouseButtons.Left && hit.Column.OptionsColumn.AllowSort)
			{
				hit.Column.SortOrder = hit.Column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
				return;
			}
			if (hit.Node == null)
				return;
			if (hit.HitInfoType == HitInfoType.Button)
			{
				if (e.Button == MouseButtons.Left)
					hit.Node.Expanded = !hit.Node.Expanded;
				return;
			}
			SetFocusedNode(hit.Node);
			if (hit.Column != null && hit.Column.OptionsColumn.AllowFocus)
				FocusedColumn = hit.Column;
			if (e.Button != MouseButtons.Left)
				return;
			if (hit.HitInfoType == HitInfoType.SelectImage && SelectImageClick != null)
				SelectImageClick(this, new NodeClickEventArgs(hit.Node, e.Location));
			if (hit.HitInfoType != HitInfoType.Cell)
				return;

			RepositoryItem editor = GetEditor(hit.Node, hit.Column);
			Row row = rows.Find(r => r.Node == hit.Node);
			Rectangle cell = CellBounds(row, shownColumns.IndexOf(hit.Column));
			int button = editor.ButtonAt(cell, e.Location, ShowButtons(hit.Node, hit.Column));
			RepositoryItemButtonEdit buttonEdit = editor as RepositoryItemButtonEdit;
			if (editor is RepositoryItemHyperLinkEdit && CanShowEditor(hit.Column))
				editor.CellClick(this, hit.Node.GetValue(hit.Column));
			else if (buttonEdit != null && button >= 0 && CanShowEditor(hit.Column))
			{
				pressedNode = hit.Node;
				pressedColumn = hit.Column;
				pressedButton = button;
				buttonEdit.RaiseButtonPressed(this, button);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (sizingColumn != null)
			{
				ResizeColumn(sizingColumn, sizingStartWidth + e.X - sizingStartX);
				Update();
			}
			else if (e.Button == MouseButtons.None)
				Cursor = SizingColumnAt(e.Location) != null ? Cursors.VSplit : Cursors.Default;
			base.OnMouseMove(e);
		}

		// Gives a column a new shown width; with AutoWidth the next free column gives or takes the difference.
		void ResizeColumn(TreeListColumn column, int width)
		{
			int index = shownColumns.IndexOf(column);
			width = Math.Max(width, column.MinWidth);
			if (!optionsView.AutoWidth)
			{
				column.Width = width;
				return;
			}
			int next = index + 1;
			while (next < shownColumns.Count && shownColumns[next].OptionsColumn.FixedWidth)
				next++;
			if (next >= shownColumns.Count)
				return;
			int pair = columnWidths[index] + columnWidths[next];
			width = Math.Min(width, pair - shownColumns[next].MinWidth);
			for (int i = 0; i < shownColumns.Count; i++)
				if (!shownColumns[i].OptionsColumn.FixedWidth)
					shownColumns[i].Width = i == index ? width : i == next ? pair - width : columnWidths[i];
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			sizingColumn = null;
			if (pressedNode != null && e.Button == MouseButtons.Left)
			{
				TreeListHitInfo hit = CalcHitInfo(e.Location);
				RepositoryItemButtonEdit editor = GetEditor(pressedNode, pressedColumn) as RepositoryItemButtonEdit;
				Row row = rows.Find(r => r.Node == pressedNode);
				int button = pressedButton;
				bool same = hit.Node == pressedNode && hit.Column == pressedColumn && editor != null && row != null
					&& editor.ButtonAt(CellBounds(row, shownColumns.IndexOf(pressedColumn)), e.Location, true) == button;
				pressedNode = null;
				pressedColumn = null;
				pressedButton = -1;
				if (same)
					editor.RaiseButtonClick(this, button);
			}
			base.OnMouseUp(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			TreeListHitInfo hit = CalcHitInfo(PointToClient(MousePosition));
			if (hit.Node != null && hit.Node.HasChildren && (hit.HitInfoType == HitInfoType.Cell || hit.HitInfoType == HitInfoType.StateImage))
				hit.Node.Expanded = !hit.Node.Expanded;
			base.OnDoubleClick(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			EnsureLayout();
			SetScroll(ScrollOffset - e.Delta / 120 * 3 * scrollBar.SmallChange);
			base.OnMouseWheel(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			TreeListNode before = focusedNode;
			bool beforeExpanded = before != null && before.ExpandedFlag;
			base.OnKeyDown(e);
			// A KeyDown handler that handled the key, moved the focus or expanded/collapsed has done the work.
			if (e.Handled || focusedNode != before || (before != null && before.ExpandedFlag != beforeExpanded))
				return;
			EnsureLayout();
			int index = focusedNode == null ? -1 : rows.FindIndex(r => r.Node == focusedNode);
			int page = Math.Max(1, RowsViewHeight / Math.Max(1, scrollBar.SmallChange));
			switch (e.KeyCode)
			{
				case Keys.Up: MoveFocus(index - 1); break;
				case Keys.Down: MoveFocus(index + 1); break;
				case Keys.PageUp: MoveFocus(index - page); break;
				case Keys.PageDown: MoveFocus(index + page); break;
				case Keys.Home: MoveFocus(0); break;
				case Keys.End: MoveFocus(rows.Count - 1); break;
				case Keys.Left: MoveFocusedColumn(-1); break;
				case Keys.Right: MoveFocusedColumn(1); break;
				case Keys.Add:
					if (focusedNode != null)
						focusedNode.Expanded = true;
					break;
				case Keys.Subtract:
					if (focusedNode != null)
						focusedNode.Expanded = false;
					break;
				default:
					return;
			}
			e.Handled = true;
		}

		void MoveFocus(int index)
		{
			if (rows.Count == 0)
				return;
			SetFocusedNode(rows[Math.Max(0, Math.Min(rows.Count - 1, index))].Node);
		}

		void MoveFocusedColumn(int step)
		{
			int index = shownColumns.IndexOf(FocusedColumn);
			for (int i = index + step; i >= 0 && i < shownColumns.Count; i += step)
				if (shownColumns[i].OptionsColumn.AllowFocus)
				{
					FocusedColumn = shownColumns[i];
					return;
				}
		}

		TreeListColumn FirstFocusableColumn()
		{
			List<TreeListColumn> list = OrderedVisibleColumns();
			foreach (TreeListColumn column in list)
				if (column.OptionsColumn.AllowFocus)
					return column;
			return list.Count > 0 ? list[0] : null;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		protected override void OnResize(EventArgs e)
		{
			layoutValid = false;
			base.OnResize(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			LayoutChanged();
			base.OnFontChanged(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (focusedNode != null)
				MakeNodeVisible(focusedNode);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				UserLookAndFeel.Default.StyleChanged -= styleChanged;
			base.Dispose(disposing);
		}

		#endregion
	}
}
