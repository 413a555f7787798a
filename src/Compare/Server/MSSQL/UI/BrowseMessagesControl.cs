/*
 * Shows the errors and warnings from a tree of ConsolidateObject comparison pairs as flat rows in
 * a DevExpress tree list. Setting RootObject climbs to the topmost parent and, if that root
 * changed, rebuilds the rows in a recursive pre-order walk. Each object adds rows for its
 * first-side error and warnings, then its second-side error and warnings, then a not-exists error,
 * then its children. Each row's Tag holds its source ConsolidateObject. ActiveObject reads and
 * writes through that Tag, and focus changes and row double clicks are re-raised as
 * ActiveObjectChanged and ActiveObjectDoubleClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Quest.Compare.Server.MSSQL.PL.Components;

namespace Quest.Compare.Server.MSSQL.UI
{
	public class BrowseMessagesControl : System.Windows.Forms.UserControl
	{
		private DevExpress.XtraTreeList.TreeList m_tree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnServer;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnMessage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnMessageType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnState;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_editorPicture;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Topmost ConsolidateObject; its FirstObject and SecondObject supply the server name shown
		/// on every row.
		/// </summary>
		private ConsolidateObject m_root = null;

		/// <summary>
		/// Backing delegates for the custom event accessors below; raised through
		/// OnActiveObjectChanged and OnActiveObjectDoubleClick.
		/// </summary>
		private System.EventHandler e_activeObjectChanged = null;
		private System.EventHandler e_activeObjectDoubleClick = null;

		/// <summary>
		/// -1 means the row height has not been measured yet; m_tree_CalcNodeHeight fills it in
		/// once.
		/// </summary>
		private int m_height = -1;

		public BrowseMessagesControl()
		{
			InitializeComponent();
			TreeHelper.ApplyStyle(m_tree, true);
			// Removes the two empty placeholder nodes that InitializeComponent appends.
			m_tree.Nodes.Clear();
			m_tree.Appearance.Row.Font = this.Font;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_tree = new DevExpress.XtraTreeList.TreeList();
			this.m_columnState = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_editorPicture = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.m_columnServer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnMessage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnMessageType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editorPicture)).BeginInit();
			this.SuspendLayout();
			this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.m_columnState,
				this.m_columnServer,
				this.m_columnObject,
				this.m_columnMessage,
				this.m_columnMessageType});
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tree.Location = new System.Drawing.Point(0, 0);
			this.m_tree.Name = "m_tree";
			this.m_tree.BeginUnboundLoad();
			this.m_tree.AppendNode(new object[] {
				null,
				null,
				null,
				null,
				null}, -1);
			this.m_tree.AppendNode(new object[] {
				null,
				null,
				null,
				null,
				null}, -1);
			this.m_tree.EndUnboundLoad();
			this.m_tree.OptionsBehavior.AutoNodeHeight = false;
			this.m_tree.OptionsView.ShowRoot = false;
			this.m_tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.m_editorPicture});
			this.m_tree.Size = new System.Drawing.Size(624, 200);
			this.m_tree.TabIndex = 0;
			this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
			this.m_tree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
			this.m_tree.DoubleClick += new System.EventHandler(this.m_tree_DoubleClick);
			this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
			this.m_tree.GetCustomNodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_tree_GetCustomNodeCellStyle);
			// 
			// m_columnState
			// 
			this.m_columnState.ColumnEdit = this.m_editorPicture;
			this.m_columnState.FieldName = "treeListColumn1";
			this.m_columnState.MinWidth = 22;
			this.m_columnState.Name = "m_columnState";
			this.m_columnState.OptionsColumn.AllowSize = false;
			this.m_columnState.OptionsColumn.FixedWidth = true;
			this.m_columnState.Visible = true;
			this.m_columnState.VisibleIndex = 0;
			this.m_columnState.Width = 22;
			// 
			// m_editorPicture
			// 
			this.m_editorPicture.Name = "m_editorPicture";
			this.m_editorPicture.ReadOnly = true;
			// 
			// m_columnServer
			// 
			this.m_columnServer.Caption = "Server";
			this.m_columnServer.FieldName = "treeListColumn1";
			this.m_columnServer.Name = "m_columnServer";
			this.m_columnServer.Visible = true;
			this.m_columnServer.VisibleIndex = 1;
			this.m_columnServer.Width = 100;
			// 
			// m_columnObject
			// 
			this.m_columnObject.Caption = "Object";
			this.m_columnObject.FieldName = "treeListColumn1";
			this.m_columnObject.Name = "m_columnObject";
			this.m_columnObject.Visible = true;
			this.m_columnObject.VisibleIndex = 2;
			this.m_columnObject.Width = 200;
			// 
			// m_columnMessage
			// 
			this.m_columnMessage.Caption = "Message";
			this.m_columnMessage.FieldName = "treeListColumn1";
			this.m_columnMessage.Name = "m_columnMessage";
			this.m_columnMessage.Visible = true;
			this.m_columnMessage.VisibleIndex = 3;
			this.m_columnMessage.Width = 180;
			// 
			// m_columnMessageType
			// 
			this.m_columnMessageType.Caption = "Type";
			this.m_columnMessageType.FieldName = "treeListColumn1";
			this.m_columnMessageType.Name = "m_columnMessageType";
			// 
			// BrowseMessagesControl
			// 
			this.Controls.Add(this.m_tree);
			this.Name = "BrowseMessagesControl";
			this.Size = new System.Drawing.Size(624, 200);
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editorPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public ConsolidateObject RootObject
		{
			get
			{
				return m_root;
			}
			set
			{
				ConsolidateObject root = value;
				// Climbs to the top, so passing any object in the tree selects its whole tree. If
				// a Parent is not a ConsolidateObject, the cast yields null and the list is
				// cleared.
				while (root != null && root.Parent != null)
				{
					root = root.Parent as ConsolidateObject;
				}
				// Setting an object under the current root does not reload. Setting null while a
				// root is loaded clears the rows.
				if (root != m_root)
				{
					m_root = root;
					loadMessages();
				}
			}
		}

		public ConsolidateObject ActiveObject
		{
			get
			{
				if (m_tree.FocusedNode == null)
					return null;
				// Null also when the focused row's Tag is not a ConsolidateObject.
				return (m_tree.FocusedNode.Tag as ConsolidateObject);
			}
			set
			{
				// Only top-level nodes are searched, which covers every row because loadMessages
				// appends all rows without a parent. Several rows can share one object, so the
				// first match gets focus. With no match, focus is left unchanged.
				for (int i = 0; i < m_tree.Nodes.Count; ++i)
				{
					if (m_tree.Nodes[i].Tag == value)
					{
						m_tree.FocusedNode = m_tree.Nodes[i];
						return;
					}
				}
			}
		}

		public event EventHandler ActiveObjectChanged
		{
			add
			{
				e_activeObjectChanged += value;
			}
			remove
			{
				e_activeObjectChanged -= value;
			}
		}

		public event EventHandler ActiveObjectDoubleClick
		{
			add
			{
				e_activeObjectDoubleClick += value;
			}
			remove
			{
				e_activeObjectDoubleClick -= value;
			}
		}

		private void loadMessages()
		{
			// The update lock is released in finally, so the tree repaints once even after the
			// early return on a null root or an exception.
			m_tree.BeginUpdate();
			try
			{
				m_tree.Nodes.Clear();
				if(m_root == null)
				{
					return;
				}
				loadMessages(m_root);
			}
			finally
			{
				m_tree.EndUpdate();
			}
		}

		private void loadMessages(ConsolidateObject obj)
		{
			// m_root is required because each row takes its server name from the root pair.
			if (obj == null || m_root == null)
			{
				return;
			}
			if (obj.FirstObject != null)
			{
				if (obj.FirstObject.HasError)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode node;
					node = m_tree.AppendNode(null, null);
					// The server column shows the root's first-side name, not anything from obj.
					// Message type 1 marks errors and 0 marks warnings, in a column that is not
					// made visible.
					node.SetValue(this.m_columnServer, m_root.FirstObject.ToString());
					node.SetValue(this.m_columnObject, getObjectCaption(obj.FirstObject));
					node.SetValue(this.m_columnMessage, obj.FirstObject.ErrorText);
					node.SetValue(this.m_columnMessageType, 1);
					node.SetValue(this.m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
					node.Tag = obj;
				}
				if (obj.FirstObject.HasWarnings)
				{
					// One row per warning string, all tagged with the same object.
					foreach (string msg in obj.FirstObject.Warnings)
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode node;
						node = m_tree.AppendNode(null, null);
						node.SetValue(this.m_columnServer, m_root.FirstObject.ToString());
						node.SetValue(this.m_columnObject, getObjectCaption(obj.FirstObject));
						node.SetValue(this.m_columnMessage, msg);
						node.SetValue(this.m_columnMessageType, 0);
						node.SetValue(this.m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
						node.Tag = obj;
					}
				}
			}
			if (obj.SecondObject != null)
			{
				if (obj.SecondObject.HasError)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode node;
					node = m_tree.AppendNode(null, null);
					node.SetValue(this.m_columnServer, m_root.SecondObject.ToString());
					node.SetValue(this.m_columnObject, getObjectCaption(obj.SecondObject));
					node.SetValue(this.m_columnMessage, obj.SecondObject.ErrorText);
					node.SetValue(this.m_columnMessageType, 1);
					node.SetValue(this.m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
					node.Tag = obj;
				}
				if (obj.SecondObject.HasWarnings)
				{
					foreach (string msg in obj.SecondObject.Warnings)
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode node;
						node = m_tree.AppendNode(null, null);
						node.SetValue(this.m_columnServer, m_root.SecondObject.ToString());
						node.SetValue(this.m_columnObject, getObjectCaption(obj.SecondObject));
						node.SetValue(this.m_columnMessage, msg);
						node.SetValue(this.m_columnMessageType, 0);
						node.SetValue(this.m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
						node.Tag = obj;
					}
				}
			}
			// The not-exists row names the side that lacks the object. If FirstObject is null, the
			// object exists only on the second side, so the row shows the first server's name with
			// the second object's caption; otherwise it is the reverse.
			if (obj.HasErrorNotExists)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode node;
				node = m_tree.AppendNode(null, null);
				if (obj.FirstObject == null)
				{
					node.SetValue(this.m_columnServer, m_root.FirstObject.ToString());
					node.SetValue(this.m_columnObject, getObjectCaption(obj.SecondObject));
				}
				else
				{
					node.SetValue(this.m_columnServer, m_root.SecondObject.ToString());
					node.SetValue(this.m_columnObject, getObjectCaption(obj.FirstObject));
				}
				node.SetValue(this.m_columnMessage, obj.ErrorIfNotExistsText);
				node.SetValue(this.m_columnMessageType, 1);
				node.SetValue(this.m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
				node.Tag = obj;
			}
			// Children are visited after the object's own rows, so rows follow a depth-first order
			// of the tree.
			if (obj.HasChildObjects)
			{
				foreach (ConsolidateObject child in obj.ChildObjects)
				{
					loadMessages(child);
				}
			}
		}

		/// <summary>
		/// Joins captions with dots from the object up to, but not including, a ServerObject
		/// parent, or up to an object with no parent. For example, a column C under table T under
		/// database D under a server gives "D.T.C".
		/// </summary>
		private string getObjectCaption(PL.Interfaces.IBrowsableObject obj)
		{
			if (obj.Parent == null)
			{
				return obj.Caption;
			}
			if (obj.Parent as ServerObject != null)
			{
				return obj.Caption;
			}
			return getObjectCaption(obj.Parent) + "." + obj.Caption;
		}

		protected virtual void OnActiveObjectChanged(EventArgs e)
		{
			if (e_activeObjectChanged != null)
				e_activeObjectChanged (this, e);
		}

		protected virtual void OnActiveObjectDoubleClick(EventArgs e)
		{
			if (e_activeObjectDoubleClick != null)
				e_activeObjectDoubleClick (this, e);
		}

		#region private Events
		private void m_tree_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
		{
			// Unsubscribes on the first call; later rows use the RowHeight set here, so measuring
			// happens once.
			m_tree.CalcNodeHeight -= new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);

			if (m_height == -1)
			{
				Graphics g = this.m_tree.CreateGraphics();
				SizeF size = g.MeasureString("A", this.m_tree.Font);
				// Measured text height truncated plus 7 pixels; for example, 13.8 gives 13 + 7 =
				// 20.
				m_height = (int)size.Height + 7;
				m_tree.RowHeight = m_height;
			}
			e.NodeHeight = m_height;
		}

		private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			this.OnActiveObjectChanged(EventArgs.Empty);
		}

		private void m_tree_DoubleClick(object sender, System.EventArgs e)
		{
			DevExpress.XtraTreeList.TreeListHitInfo info;
			// Hit-tests the current mouse position, so a double click where no node is hit raises
			// nothing.
			info = m_tree.GetHitInfo(m_tree.PointToClient(Control.MousePosition));
			if (info.Node != null)
				this.OnActiveObjectDoubleClick(EventArgs.Empty);

		}

		#region tree events
		private void m_tree_GetCustomNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
		}
		#endregion
		#endregion
	}
}
