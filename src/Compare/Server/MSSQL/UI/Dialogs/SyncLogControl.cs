/*
 * Displays a synchronization log file in two tabs: the raw file text, and a flat list of parsed
 * records, each row showing a state icon, caption, group, sync type and message. LoadLog reads the
 * file into the text tab first, then parses it with SyncLog.OpenLog and fills the tree. If parsing
 * fails, only the text tab is kept. If reading fails, the exception message is shown there
 * instead. The pane under the list is refreshed by loadMessage after each load and on every focus
 * change, using the m_syncLog state that LoadLog leaves behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using Quest.Compare.Server.MSSQL.PL.SyncManager;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	public class SyncLogControl : UserControl
	{
		#region private controls
		private Panel m_pnlRecords;
		private System.Windows.Forms.Panel m_pnlMessage;
		private System.Windows.Forms.RichTextBox m_boxMessage;
		private DevExpress.XtraTreeList.TreeList m_tree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnAction;
		private TabControl m_tabPages;
		private TabPage m_tabList;
		private Splitter m_splitter;
		private TabPage m_tabText;
		private RichTextBox m_boxText;
		private ImageList m_tabImages;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnIcon;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_PictureEdit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnDesc;
		private IContainer components;
		#endregion

		#region Private fields
		/// <summary>
		/// Parsed log from the last LoadLog whose parse succeeded; LoadLog sets it to null when
		/// parsing fails, and loadMessage uses that null to show an empty message pane.
		/// </summary>
		private SyncLog m_syncLog;
		#endregion

		#region Constructor

		public SyncLogControl()
		{
			InitializeComponent();

			// Grid style hides root lines, so the records read as a plain list; clearing leaves
			// the list empty until LoadLog runs.
			TreeHelper.ApplyStyle(this.m_tree, true);
			m_tree.Nodes.Clear();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncLogControl));
			this.m_pnlRecords = new Panel();
			this.m_tree = new DevExpress.XtraTreeList.TreeList();
			this.m_columnIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_PictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.m_columnObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_pnlMessage = new System.Windows.Forms.Panel();
			this.m_boxMessage = new System.Windows.Forms.RichTextBox();
			this.m_tabPages = new System.Windows.Forms.TabControl();
			this.m_tabList = new System.Windows.Forms.TabPage();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_tabText = new System.Windows.Forms.TabPage();
			this.m_boxText = new System.Windows.Forms.RichTextBox();
			this.m_tabImages = new System.Windows.Forms.ImageList(components);
			this.m_pnlRecords.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_PictureEdit)).BeginInit();
			this.m_pnlMessage.SuspendLayout();
			this.m_tabPages.SuspendLayout();
			this.m_tabList.SuspendLayout();
			this.m_tabText.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pnlRecords
			// 
			this.m_pnlRecords.Controls.Add(this.m_tree);
			this.m_pnlRecords.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pnlRecords.Location = new System.Drawing.Point(0, 0);
			this.m_pnlRecords.Name = "m_pnlRecords";
			this.m_pnlRecords.Size = new System.Drawing.Size(346, 152);
			this.m_pnlRecords.TabIndex = 0;
			// 
			// m_tree
			// 
			this.m_tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnIcon,
            this.m_columnObject,
            this.m_columnType,
            this.m_columnAction,
            this.m_columnDesc});
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tree.Location = new System.Drawing.Point(0, 0);
			this.m_tree.Name = "m_tree";
			this.m_tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_PictureEdit});
			this.m_tree.Size = new System.Drawing.Size(346, 152);
			this.m_tree.TabIndex = 1;
			this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.m_tree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
			this.m_tree.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.m_tree_CustomDrawNodeCell);
			this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
			this.m_tree.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.m_tree_BeforeCollapse);
			this.m_tree.GetCustomNodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_tree_GetCustomNodeCellStyle);
			// 
			// m_columnIcon
			// 
			this.m_columnIcon.ColumnEdit = this.m_PictureEdit;
			this.m_columnIcon.FieldName = "treeListColumn1";
			this.m_columnIcon.MinWidth = 22;
			this.m_columnIcon.Name = "m_columnIcon";
			this.m_columnIcon.OptionsColumn.AllowSize = false;
			this.m_columnIcon.OptionsColumn.FixedWidth = true;
			this.m_columnIcon.Visible = true;
			this.m_columnIcon.VisibleIndex = 0;
			this.m_columnIcon.Width = 22;
			// 
			// m_PictureEdit
			// 
			this.m_PictureEdit.Name = "m_PictureEdit";
			this.m_PictureEdit.ReadOnly = true;
			// 
			// m_columnObject
			// 
			this.m_columnObject.Caption = "Object";
			this.m_columnObject.FieldName = "treeListColumn1";
			this.m_columnObject.Name = "m_columnObject";
			this.m_columnObject.Visible = true;
			this.m_columnObject.VisibleIndex = 1;
			this.m_columnObject.Width = 70;
			// 
			// m_columnType
			// 
			this.m_columnType.Caption = "Type";
			this.m_columnType.FieldName = "treeListColumn1";
			this.m_columnType.Name = "m_columnType";
			this.m_columnType.Visible = true;
			this.m_columnType.VisibleIndex = 2;
			this.m_columnType.Width = 60;
			// 
			// m_columnAction
			// 
			this.m_columnAction.Caption = "Action";
			this.m_columnAction.FieldName = "treeListColumn1";
			this.m_columnAction.Name = "m_columnAction";
			this.m_columnAction.Visible = true;
			this.m_columnAction.VisibleIndex = 3;
			this.m_columnAction.Width = 60;
			// 
			// m_columnDesc
			// 
			this.m_columnDesc.Caption = "Message";
			this.m_columnDesc.FieldName = "treeListColumn1";
			this.m_columnDesc.Name = "m_columnDesc";
			this.m_columnDesc.Visible = true;
			this.m_columnDesc.VisibleIndex = 4;
			this.m_columnDesc.Width = 80;
			// 
			// m_pnlMessage
			// 
			this.m_pnlMessage.Controls.Add(this.m_boxMessage);
			this.m_pnlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnlMessage.Location = new System.Drawing.Point(0, 155);
			this.m_pnlMessage.Name = "m_pnlMessage";
			this.m_pnlMessage.Size = new System.Drawing.Size(346, 82);
			this.m_pnlMessage.TabIndex = 2;
			// 
			// m_boxMessage
			// 
			this.m_boxMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_boxMessage.Location = new System.Drawing.Point(0, 0);
			this.m_boxMessage.Name = "m_boxMessage";
			this.m_boxMessage.Size = new System.Drawing.Size(346, 82);
			this.m_boxMessage.TabIndex = 0;
			this.m_boxMessage.Text = "";
			// 
			// m_tabPages
			// 
			this.m_tabPages.Controls.Add(this.m_tabList);
			this.m_tabPages.Controls.Add(this.m_tabText);
			this.m_tabPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabPages.ImageList = this.m_tabImages;
			this.m_tabPages.Location = new System.Drawing.Point(0, 0);
			this.m_tabPages.Name = "m_tabPages";
			this.m_tabPages.SelectedIndex = 0;
			this.m_tabPages.Size = new System.Drawing.Size(354, 264);
			this.m_tabPages.TabIndex = 4;
			// 
			// m_tabList
			// 
			this.m_tabList.Controls.Add(this.m_pnlMessage);
			this.m_tabList.Controls.Add(this.m_splitter);
			this.m_tabList.Controls.Add(this.m_pnlRecords);
			this.m_tabList.ImageIndex = 0;
			this.m_tabList.Location = new System.Drawing.Point(4, 23);
			this.m_tabList.Name = "m_tabList";
			this.m_tabList.Size = new System.Drawing.Size(346, 237);
			this.m_tabList.TabIndex = 0;
			this.m_tabList.Text = "List";
			this.m_tabList.Resize += new System.EventHandler(this.m_tabList_Resize);
			// 
			// m_splitter
			// 
			this.m_splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_splitter.Location = new System.Drawing.Point(0, 152);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(346, 3);
			this.m_splitter.TabIndex = 3;
			this.m_splitter.TabStop = false;
			// 
			// m_tabText
			// 
			this.m_tabText.Controls.Add(this.m_boxText);
			this.m_tabText.ImageIndex = 1;
			this.m_tabText.Location = new System.Drawing.Point(4, 23);
			this.m_tabText.Name = "m_tabText";
			this.m_tabText.Size = new System.Drawing.Size(346, 237);
			this.m_tabText.TabIndex = 1;
			this.m_tabText.Text = "Text";
			// 
			// m_boxText
			// 
			this.m_boxText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_boxText.Location = new System.Drawing.Point(0, 0);
			this.m_boxText.Name = "m_boxText";
			this.m_boxText.Size = new System.Drawing.Size(346, 237);
			this.m_boxText.TabIndex = 0;
			this.m_boxText.Text = "";
			// 
			// m_tabImages
			// 
			this.m_tabImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_tabImages.ImageStream")));
			this.m_tabImages.TransparentColor = System.Drawing.Color.Teal;
			this.m_tabImages.Images.SetKeyName(0, "");
			this.m_tabImages.Images.SetKeyName(1, "");
			// 
			// SyncLogControl
			// 
			this.Controls.Add(this.m_tabPages);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "SyncLogControl";
			this.Size = new System.Drawing.Size(354, 264);
			this.m_pnlRecords.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_PictureEdit)).EndInit();
			this.m_pnlMessage.ResumeLayout(false);
			this.m_tabPages.ResumeLayout(false);
			this.m_tabList.ResumeLayout(false);
			this.m_tabText.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Load Log
		/// <summary>
		/// Two nested try blocks separate the failures: a read error replaces the text tab with the
		/// exception message, while a parse error keeps the raw text readable and only empties the
		/// list.
		/// </summary>
		public void LoadLog(string path)
		{
			try
			{
				using (StreamReader reader = File.OpenText(path))
				{
					m_boxText.Text = reader.ReadToEnd();

					reader.Close();
				}

				try
				{
					m_syncLog = SyncLog.OpenLog(path);

					// EndUpdate sits in finally so the tree is unlocked and repainted even if a
					// record throws partway through.
					m_tree.BeginUpdate();
					try
					{
						m_tree.Nodes.Clear();

						foreach (SyncLog.SyncLogRecord rec in m_syncLog.Records)
						{
							TreeListNode node;

							// A null parent makes every record a top-level node, so the tree has
							// no hierarchy.
							node = m_tree.AppendNode(null, null);

							// Only Error and Warning get their own icons; every other result value
							// shows the Success icon.
							switch (rec.SyncResult)
							{
								case SyncResult.Error:
									node.SetValue(this.m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
									break;
								case SyncResult.Warning:
									node.SetValue(this.m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
									break;
								default:
									node.SetValue(this.m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Success));
									break;
							}
							node.SetValue(this.m_columnObject, rec.Caption);
							node.SetValue(this.m_columnType, rec.Group);
							node.SetValue(this.m_columnAction, rec.SyncType.ToString());
							node.SetValue(this.m_columnDesc, rec.Message.ToString());

							// The record kept in Tag is what loadMessage reads for the message
							// pane and what GetCustomNodeCellStyle checks.
							node.Tag = rec;

						}
					}
					finally
					{
						m_tree.EndUpdate();
					}
				}
				catch
				{
					// Nodes added before the failure are removed, and m_syncLog is reset even if
					// OpenLog had already returned.
					m_tree.ClearNodes();

					this.m_tabPages.SelectedTab = m_tabText;
					this.m_syncLog = null;
				}
			}
			catch(Exception exc)
			{
				m_tree.ClearNodes();
				this.m_tabPages.SelectedTab = m_tabText;
				m_boxText.Text = exc.Message;
			}
			// Runs after every path, success or failure, so the message pane matches the newly
			// loaded state.
			loadMessage();
		}

		private void loadMessage()
		{
			// Order of choice: the focused record's message first, then an empty pane when no log
			// was parsed, then the log's start and stop messages joined together.
			if (this.m_tree.FocusedNode != null && this.m_tree.FocusedNode.Tag != null)
			{
				this.m_boxMessage.Text = ((SyncLog.SyncLogRecord)this.m_tree.FocusedNode.Tag).Message;
			}
			else if (this.m_syncLog == null)
			{
				this.m_boxMessage.Text = String.Empty;
			}
			else
			{
				this.m_boxMessage.Text = "Start: " + m_syncLog.StartMessage + "Stop: " + m_syncLog.StopMessage;

			}
		}
		#endregion

		#region Event Handlers
		private void m_tree_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
		{
			// Collapsing is always refused, so no node can hide its rows.
			e.CanCollapse = false;
		}

		private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			loadMessage();
		}

		private void m_tree_GetCustomNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			// Rows without a record in Tag are drawn bold; LoadLog tags every row it adds.
			if (e.Node.Tag == null)
				e.Appearance.Font = new Font(m_tree.Font, FontStyle.Bold);
		}

		private void m_tree_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{

		}
		#endregion

		private void m_tabList_Resize(object sender, EventArgs e)
		{
			// Integer division gives the list two thirds of the tab, e.g. a height of 237 gives
			// 237 / 3 = 79, times 2 = 158. The splitter and message panel share the rest.
			this.m_pnlRecords.Height = (this.m_tabList.Height / 3) * 2;
		}

		private void m_tree_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
		{
			// The handler unsubscribes itself, so the measurement runs once and the result is
			// stored in RowHeight for every row. For example, a font whose "A" measures 13.6 high
			// gives 13 + 7 = 20.
			this.m_tree.CalcNodeHeight -= new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
			Graphics gr = this.m_tree.CreateGraphics();
			SizeF sz = gr.MeasureString("A", this.m_tree.Font);
			this.m_tree.RowHeight = (int)sz.Height + 7;
			e.NodeHeight = (int)sz.Height + 7;
		}
	}
}
