// Stand-in for DevExpress XtraTreeList columns (TreeListColumn, its options and the column collection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public TreeListOptionsColumn()
		{
			AllowEdit = AllowFocus = AllowMove = AllowMoveToCustomizationForm = true;
			AllowSize = AllowSort = ShowInCustomizationForm = true;
		}

		public bool AllowEdit { get; set; }
		public bool AllowFocus { get; set; }
		public bool AllowMove { get; set; }
		public bool AllowMoveToCustomizationForm { get; set; }
		public bool AllowSize { get; set; }
		public bool AllowSort { get; set; }
		public bool FixedWidth { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowInCustomizationForm { get; set; }
	}

	// One column of a tree list: header caption, width, position among the shown columns and cell editor.
	public class TreeListColumn
	{
		readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();
		string caption = string.Empty;
		int width = 75;
		int minWidth = 20;
		int visibleIndex = -1;
		RepositoryItem columnEdit;
		SortOrder sortOrder = SortOrder.None;

		internal TreeList Tree;

		public TreeListColumn()
		{
			FieldName = string.Empty;
			Name = string.Empty;
		}

		public string Name { get; set; }
		public string FieldName { get; set; }
		public SummaryItemType SummaryFooter { get; set; }

		public TreeListOptionsColumn OptionsColumn
		{
			get { return optionsColumn; }
		}

		public TreeList TreeList
		{
			get { return Tree; }
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value ?? string.Empty; Changed(); }
		}

		public int Width
		{
			get { return width; }
			set { width = Math.Max(value, minWidth); Changed(); }
		}

		public int MinWidth
		{
			get { return minWidth; }
			set { minWidth = Math.Max(0, value); Changed(); }
		}

		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = Math.Max(-1, value); Changed(); }
		}

		public bool Visible
		{
			get { return visibleIndex >= 0; }
			set
			{
				if (value == Visible)
					return;
				VisibleIndex = value ? (Tree == null ? 0 : Tree.VisibleColumnCount) : -1;
			}
		}

		public RepositoryItem ColumnEdit
		{
			get { return columnEdit; }
			set { columnEdit = value; Changed(); }
		}

		public SortOrder SortOrder
		{
			get { return sortOrder; }
			set
			{
				sortOrder = value;
				if (Tree != null && value != SortOrder.None)
					Tree.SortColumnChanged(this);
				Changed();
			}
		}

		public int AbsoluteIndex
		{
			get { return Tree == null ? -1 : Tree.Columns.IndexOf(this); }
		}

		// Text shown in the header.
		internal string HeaderText
		{
			get { return caption.Length > 0 ? caption : FieldName; }
		}

		void Changed()
		{
			if (Tree != null)
				Tree.LayoutChanged();
		}

		public override string ToString()
		{
			return HeaderText;
		}
	}
}

namespace DevExpress.XtraTreeList
{
	using DevExpress.XtraTreeList.Columns;

	public class TreeListColumnCollection : IEnumerable
	{
		readonly TreeList tree;
		readonly List<TreeListColumn> items = new List<TreeListColumn>();

		internal TreeListColumnCollection(TreeList tree)
		{
			this.tree = tree;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public TreeListColumn this[int index]
		{
			get { return items[index]; }
		}

		public TreeListColumn this[string fieldName]
		{
			get { return items.Find(c => c.FieldName == fieldName); }
		}

		public int IndexOf(TreeListColumn column)
		{
			return items.IndexOf(column);
		}

		public void Add(TreeListColumn column)
		{
			column.Tree = tree;
			items.Add(column);
			tree.LayoutChanged();
		}

		public void AddRange(TreeListColumn[] columns)
		{
			foreach (TreeListColumn column in columns)
				Add(column);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
