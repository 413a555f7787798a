// Stand-in for DevExpress XtraTreeList nodes (TreeListNode and the TreeListNodes collection).
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
	// One row of a tree list: a value per column, child nodes and images.
	public class TreeListNode
	{
		readonly TreeListNodes nodes;
		readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();
		int imageIndex = -1, selectImageIndex = -1, stateImageIndex = -1;
		object tag;

		internal TreeList Tree;
		internal TreeListNode Parent;
		internal bool ExpandedFlag;

		internal TreeListNode(TreeList tree, TreeListNode parent, int id)
		{
			Tree = tree;
			Parent = parent;
			Id = id;
			nodes = new TreeListNodes(tree, this);
		}

		public int Id { get; private set; }

		public TreeList TreeList
		{
			get { return Tree; }
		}

		public TreeListNodes Nodes
		{
			get { return nodes; }
		}

		public TreeListNode ParentNode
		{
			get { return Parent; }
		}

		public bool HasChildren
		{
			get { return nodes.Count > 0; }
		}

		public int Level
		{
			get { return Parent == null ? 0 : Parent.Level + 1; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public bool Expanded
		{
			get { return ExpandedFlag; }
			set
			{
				if (Tree != null)
					Tree.SetExpanded(this, value);
				else
					ExpandedFlag = value;
			}
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; Repaint(); }
		}

		public int SelectImageIndex
		{
			get { return selectImageIndex; }
			set { selectImageIndex = value; Repaint(); }
		}

		public int StateImageIndex
		{
			get { return stateImageIndex; }
			set { stateImageIndex = value; Repaint(); }
		}

		// columnID is a TreeListColumn, a column index or a field name.
		public object GetValue(object columnID)
		{
			TreeListColumn column = ResolveColumn(columnID);
			object value;
			return column != null && values.TryGetValue(column, out value) ? value : null;
		}

		public void SetValue(object columnID, object val)
		{
			TreeListColumn column = ResolveColumn(columnID);
			if (column == null)
				return;
			values[column] = val;
			if (Tree != null)
				Tree.NodeValueChanged(column);
		}

		TreeListColumn ResolveColumn(object columnID)
		{
			TreeListColumn column = columnID as TreeListColumn;
			if (column != null || Tree == null)
				return column;
			if (columnID is int)
			{
				int index = (int)columnID;
				return index >= 0 && index < Tree.Columns.Count ? Tree.Columns[index] : null;
			}
			return columnID == null ? null : Tree.Columns[columnID.ToString()];
		}

		internal bool IsDescendantOf(TreeListNode node)
		{
			for (TreeListNode n = this; n != null; n = n.Parent)
				if (n == node)
					return true;
			return false;
		}

		void Repaint()
		{
			if (Tree != null)
				Tree.Invalidate();
		}
	}

	// The child nodes of one node, or the root nodes of a tree.
	public class TreeListNodes : IEnumerable
	{
		readonly TreeList tree;
		readonly TreeListNode parentNode;
		readonly List<TreeListNode> items = new List<TreeListNode>();

		internal TreeListNodes(TreeList tree, TreeListNode parentNode)
		{
			this.tree = tree;
			this.parentNode = parentNode;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public TreeListNode this[int index]
		{
			get { return items[index]; }
		}

		public TreeListNode FirstNode
		{
			get { return items.Count > 0 ? items[0] : null; }
		}

		public TreeListNode LastNode
		{
			get { return items.Count > 0 ? items[items.Count - 1] : null; }
		}

		public TreeListNode ParentNode
		{
			get { return parentNode; }
		}

		public int IndexOf(TreeListNode node)
		{
			return items.IndexOf(node);
		}

		public void Remove(TreeListNode node)
		{
			int index = items.IndexOf(node);
			if (index >= 0)
				RemoveAt(index);
		}

		public void RemoveAt(int index)
		{
			TreeListNode node = items[index];
			TreeListNode next = index + 1 < items.Count ? items[index + 1] : index > 0 ? items[index - 1] : parentNode;
			items.RemoveAt(index);
			Detach(node);
			tree.NodesRemoved(node, next);
		}

		public void Clear()
		{
			if (items.Count == 0)
				return;
			TreeListNode[] removed = items.ToArray();
			items.Clear();
			foreach (TreeListNode node in removed)
				Detach(node);
			tree.NodesRemoved(null, parentNode);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		internal List<TreeListNode> List
		{
			get { return items; }
		}

		internal void Add(TreeListNode node)
		{
			items.Add(node);
		}

		static void Detach(TreeListNode node)
		{
			node.Tree = null;
			foreach (TreeListNode child in node.Nodes.items)
				Detach(child);
		}
	}
}
