/*
 * Shows every error and warning found on the two sides of a comparison object tree in a flat
 * DevExpress tree list, with one row per message. Setting RootObject climbs to the top of the
 * given tree. If that top differs from the current one, the list is cleared and the tree is walked
 * depth-first to add the rows. Each row's Tag holds the comparison object the message came from.
 * ActiveObject reads and sets focus through that Tag, and the tree's focus changes and double
 * clicks are raised again as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Components;

namespace Quest.Compare.Server.MSSQL.UI
{
	public class SyncMessagesControl : UserControl
	{
		/// <summary>
		/// Values are stored as integers in the Type column, which is never made visible.
		/// </summary>
		private enum messageType
		{
			warning = 0,
			error = 1
		}

		#region Control
		private DevExpress.XtraTreeList.TreeList m_tree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnServer;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnMessage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnMessageType;
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnState;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_editorPicture;
		#endregion

		/// <summary>
		/// Holds the topmost object of the tree, not necessarily the object that was assigned.
		/// </summary>
		private ConsolidateObject m_root = null;
		private EventHandler e_activeObjectChanged = null;
		private EventHandler e_activeObjectDoubleClick = null;
		
		public SyncMessagesControl()
		{
			InitializeComponent();

			// The designer appends two empty placeholder rows, so clearing here keeps them from
			// showing before any root is set.
			TreeHelper.ApplyStyle(m_tree, true);
			m_tree.Nodes.Clear();
			m_tree.Appearance.Row.Font = Font;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
			// 
			// m_tree
			// 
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
			this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.m_tree.DoubleClick += new System.EventHandler(this.m_tree_DoubleClick);
			this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
			this.m_tree.GetCustomNodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_tree_GetCustomNodeCellStyle);

			this.m_columnState.ColumnEdit = this.m_editorPicture;
			this.m_columnState.FieldName = "treeListColumn1";
			this.m_columnState.MinWidth = 22;
			this.m_columnState.Name = "m_columnState";
			this.m_columnState.OptionsColumn.AllowSize = false;
			this.m_columnState.OptionsColumn.FixedWidth = true;
			this.m_columnState.Visible = true;
			this.m_columnState.VisibleIndex = 0;
			this.m_columnState.Width = 22;

			this.m_editorPicture.Name = "m_editorPicture";
			this.m_editorPicture.ReadOnly = true;

			this.m_columnServer.Caption = "Server";
			this.m_columnServer.FieldName = "treeListColumn1";
			this.m_columnServer.Name = "m_columnServer";
			this.m_columnServer.Visible = true;
			this.m_columnServer.VisibleIndex = 1;
			this.m_columnServer.Width = 126;

			this.m_columnObject.Caption = "Object";
			this.m_columnObject.FieldName = "treeListColumn1";
			this.m_columnObject.Name = "m_columnObject";
			this.m_columnObject.Visible = true;
			this.m_columnObject.VisibleIndex = 2;
			this.m_columnObject.Width = 226;

			this.m_columnMessage.Caption = "Message";
			this.m_columnMessage.FieldName = "treeListColumn1";
			this.m_columnMessage.Name = "m_columnMessage";
			this.m_columnMessage.Visible = true;
			this.m_columnMessage.VisibleIndex = 3;
			this.m_columnMessage.Width = 205;

			this.m_columnMessageType.Caption = "Type";
			this.m_columnMessageType.FieldName = "treeListColumn1";
			this.m_columnMessageType.Name = "m_columnMessageType";
			// 
			// SyncMessagesControl
			// 
			this.Controls.Add(this.m_tree);
			this.Name = "SyncMessagesControl";
			this.Size = new System.Drawing.Size(624, 200);
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editorPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region Exposed properties
		public ConsolidateObject RootObject
		{
			get
			{
				return m_root;
			}
			set
			{
				ConsolidateObject root = value;
				// Climbs while Parent is a ConsolidateObject. If a parent is of another type, the
				// `as` cast yields null, and the root ends up null, which clears the list.
				for(;root != null && root.Parent != null; root = root.Parent as ConsolidateObject){}
				// Assigning any object from the tree already shown does nothing, so messages are
				// not reloaded in that case.
				if(root != m_root)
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
				if(m_tree.FocusedNode == null)
					return null;
				return m_tree.FocusedNode.Tag as ConsolidateObject;
			}
			set 
			{
				// Only top-level nodes are searched, which covers every row because all rows are
				// appended without a parent. Tags are compared by reference, and several rows can
				// share one object, so the first match gets focus. If nothing matches, focus is
				// left unchanged.
				for(int i = 0; i < m_tree.Nodes.Count; i++)
				{
					if(m_tree.Nodes[i].Tag == value)
					{
						m_tree.FocusedNode = m_tree.Nodes[i];
						return;
					}
				}
			}
		}

		public event EventHandler ActiveObjectChanged
		{
			add { e_activeObjectChanged += value; }
			remove { e_activeObjectChanged -= value; }
		}

		public event EventHandler ActiveObjectDoubleClick
		{
			add { e_activeObjectDoubleClick += value; }
			remove { e_activeObjectDoubleClick -= value; }
		}
		#endregion
		
		private void loadMessages()
		{
			// EndUpdate sits in finally so repainting resumes after the early return on a null
			// root or after an exception.
			m_tree.BeginUpdate();
			try
			{
				m_tree.Nodes.Clear();
				if(m_root == null)
					return;

				loadMessages(m_root);
			}
			finally
			{
				m_tree.EndUpdate();
			}
		}

		/// <summary>
		/// Rows come in this order: the first side before the second, the error before its
		/// warnings, and a parent before its children.
		/// </summary>
		private void loadMessages(ConsolidateObject obj)
		{
			if(null != obj.FirstObject)
			{
				if(obj.FirstObject.HasError)
				{
					TreeListNode node = m_tree.AppendNode(null, null);
					// The Server column takes the root's side rather than obj's, so every row
					// names the top-level object of that side.
					node.SetValue(m_columnServer, m_root.FirstObject.ToString());
					node.SetValue(m_columnObject, getObjectCaption(obj.FirstObject));
					node.SetValue(m_columnMessage, obj.FirstObject.ErrorText);
					node.SetValue(m_columnMessageType, (int)messageType.error);
                    node.SetValue(m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
                    node.Tag = obj;
				}
				if(obj.FirstObject.HasWarnings)
				{
					foreach(string message in obj.FirstObject.Warnings)
					{
						TreeListNode node = m_tree.AppendNode(null, null);
						node.SetValue(m_columnServer, m_root.FirstObject.ToString());
						node.SetValue(m_columnObject, getObjectCaption(obj.FirstObject));
						node.SetValue(m_columnMessage, message);
						node.SetValue(m_columnMessageType, (int)messageType.warning);
						node.SetValue(m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
						node.Tag = obj;
					}
				}
			}
			if(null != obj.SecondObject)
			{
				if(obj.SecondObject.HasError)
				{
					TreeListNode node = m_tree.AppendNode(null, null);
					node.SetValue(m_columnServer, m_root.SecondObject.ToString());
					node.SetValue(m_columnObject, getObjectCaption(obj.SecondObject));
					node.SetValue(m_columnMessage, obj.SecondObject.ErrorText);
					node.SetValue(m_columnMessageType, (int)messageType.error);
					node.SetValue(m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
					node.Tag = obj;
				}
				if(obj.SecondObject.HasWarnings)
				{
					foreach(string message in obj.SecondObject.Warnings)
					{
						TreeListNode node = m_tree.AppendNode(null, null);
						node.SetValue(m_columnServer, m_root.SecondObject.ToString());
						node.SetValue(m_columnObject, getObjectCaption(obj.SecondObject));
						node.SetValue(m_columnMessage, message);
						node.SetValue(m_columnMessageType, (int)messageType.warning);
						node.SetValue(m_columnState, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
						node.Tag = obj;
					}
				}
			}

			if(obj.HasChildObjects)
				foreach(ConsolidateObject subObj in obj.ChildObjects)
				{
					loadMessages(subObj);
				}
		}

		/// <summary>
		/// Builds a dotted path by recursing up the parents, stopping below a ServerObject or at a
		/// null parent. For example, "Orders" under "dbo" under a server gives "dbo.Orders".
		/// </summary>
		private string getObjectCaption(IBrowsableObject obj)
		{
			if(null == obj.Parent)
				return obj.Caption;
			if(obj.Parent is ServerObject)
				return obj.Caption;
			else 
				return getObjectCaption(obj.Parent) + '.' + obj.Caption;
		}


		#region Events
		/// <summary>
		/// Listeners get this control as sender and can read ActiveObject to find the focused row's
		/// object.
		/// </summary>
		protected virtual void OnActiveObjectChanged(EventArgs e)
		{
			if (e_activeObjectChanged != null)
				e_activeObjectChanged(this, e);
		}

		protected virtual void OnActiveObjectDoubleClick(EventArgs e)
		{
			if (e_activeObjectDoubleClick != null)
				e_activeObjectDoubleClick(this, e);
		}
		#endregion

		#region event handlers
		private void m_tree_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
		{
			System.Drawing.Graphics gr = this.m_tree.CreateGraphics();
			System.Drawing.SizeF sz = gr.MeasureString("A", this.m_tree.Font);
			e.NodeHeight = (int)(sz.Height) + 7;
		}

		private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			this.OnActiveObjectChanged(EventArgs.Empty);
		}

		private void m_tree_DoubleClick(object sender, EventArgs e)
		{
			// The hit is computed from the current cursor position, so double clicks on empty
			// space below the rows raise no event.
			DevExpress.XtraTreeList.TreeListHitInfo hitInfo =
				this.m_tree.GetHitInfo(this.m_tree.PointToClient(Cursor.Position));
			if (null != hitInfo.Node)
				this.OnActiveObjectDoubleClick(EventArgs.Empty);
		}

		private void m_tree_GetCustomNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
		}

		#endregion

	}
}
