/*
 * A Windows Forms user control that shows a tree of comparison objects taken from an
 * IBrowsableObjectCollection, with a check image on each node, a filter by CompareResult and a
 * context menu for checking, unchecking and refreshing. Setting Groups or Filter rebuilds the tree
 * through refreshTree, which reuses existing nodes matched by name and then prunes leaves that
 * fall outside the filter. An object whose ServerObject is itself stores its own Checked flag, a
 * container with no ServerObject derives its state from its children, and any other object reports
 * its ServerObject's state. Menu clicks are posted back to the control as a window message
 * carrying the item's hash code, and WndProc dispatches them to executeMenuItem. The host is
 * notified through ActiveObjectChanged, ChecksChanged and ObjectActionClick, while m_loadMode
 * keeps focus changes made during a rebuild from raising ActiveObjectChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Resources;

using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;

using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.DBAdmin.Common.Repository;

using Quest.Compare.Server.MSSQL.UI;
namespace Quest.Compare.Server.MSSQL.UI
{
	public class BrowseGroupsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Private message used to hand menu clicks back to this control; the value lies in the
        /// application-defined range that starts at WM_APP (0x8000).
        /// </summary>
        private const uint WM_POPUPMSG = 0x8001;

        private DevExpress.XtraTreeList.TreeList m_tree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObjectName;
        private DevExpress.XtraBars.PopupMenu m_popupMenu;
        private DevExpress.XtraBars.BarManager m_toolsManager;
        private System.Windows.Forms.ImageList m_imageListPopUp;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem m_btnCheck;
        private DevExpress.XtraBars.BarSubItem m_btnUncheck;
        private DevExpress.XtraBars.BarButtonItem m_btnCheckIdentical;
        private DevExpress.XtraBars.BarButtonItem m_btnCheckDifferent;
        private DevExpress.XtraBars.BarButtonItem m_btnCheckAddition;
        private DevExpress.XtraBars.BarButtonItem m_btnCheckMissing;
        private DevExpress.XtraBars.BarButtonItem m_btnCheckAll;
        private DevExpress.XtraBars.BarButtonItem m_btnUncheckIdentical;
        private DevExpress.XtraBars.BarButtonItem m_btnUncheckDifferent;
        private DevExpress.XtraBars.BarButtonItem m_btnUncheckAddition;
        private DevExpress.XtraBars.BarButtonItem m_btnUncheckMissing;
        private DevExpress.XtraBars.BarButtonItem m_btnUncheckAll;
        private DevExpress.XtraBars.BarButtonItem m_btnCheckItem;
        private DevExpress.XtraBars.BarButtonItem m_btnUncheckItem;
        private DevExpress.XtraBars.BarButtonItem m_btnRefresh;
        private System.ComponentModel.IContainer components;
      
        /// <summary>
        /// Source of the tree's contents; null empties the tree.
        /// </summary>
        private IBrowsableObjectCollection m_groups;
        /// <summary>
        /// Bit mask of compare results to show; only All skips filtering entirely.
        /// </summary>
        private CompareResult m_filter = CompareResult.All;
        /// <summary>
        /// True while refreshTree rebuilds the tree, so focus moves made by the rebuild do not
        /// raise ActiveObjectChanged.
        /// </summary>
        private bool m_loadMode;

        /// <summary>
        /// When false, icons ignore compare results, every check image shows as uncheckable and
        /// check clicks are ignored.
        /// </summary>
        private bool m_compareNeed = true;

        public BrowseGroupsControl()
        {
            InitializeComponent();

            TreeHelper.ApplyStyle(m_tree, false);
            m_tree.OptionsView.ShowColumns = false;
            m_tree.OptionsView.ShowHorzLines = false;
            m_tree.OptionsView.ShowVertLines = false;
            m_tree.StateImageList = Settings.Images.Objects;
            m_tree.SelectImageList = Settings.Images.Checks;
            // InitializeComponent appends five placeholder nodes; clearing them leaves the tree
            // empty until Groups is assigned.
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
        #region Component Designer generated code
        /// <summary>
        /// Builds a popup menu with Check and Uncheck submenus, each holding All plus one item per
        /// compare result, and a Refresh item. The single-object Check and Uncheck items are
        /// registered with the bar manager but are linked into the menu only by invalidatePopup.
        /// The Equals items are hidden, and every item click is routed through
        /// m_toolsManager.ItemClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BrowseGroupsControl));
            this.m_tree = new DevExpress.XtraTreeList.TreeList();
            this.m_columnObjectName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_popupMenu = new DevExpress.XtraBars.PopupMenu();
            this.m_btnCheck = new DevExpress.XtraBars.BarSubItem();
            this.m_btnCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnCheckIdentical = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnCheckDifferent = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnCheckAddition = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnCheckMissing = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnUncheck = new DevExpress.XtraBars.BarSubItem();
            this.m_btnUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnUncheckIdentical = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnUncheckDifferent = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnUncheckAddition = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnUncheckMissing = new DevExpress.XtraBars.BarButtonItem();
            this.m_toolsManager = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_imageListPopUp = new System.Windows.Forms.ImageList(this.components);
            this.m_btnCheckItem = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnUncheckItem = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_toolsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tree
            // 
            this.m_tree.BackColor = System.Drawing.SystemColors.Control;
            this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnObjectName});
            this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_tree.ImageIndexFieldName = "";
            this.m_tree.KeyFieldName = "";
            this.m_tree.Location = new System.Drawing.Point(0, 23);
            this.m_tree.Name = "m_tree";
            this.m_tree.BeginUnboundLoad();
            this.m_tree.AppendNode(new object[] {
            null}, -1);
            this.m_tree.AppendNode(new object[] {
            null}, 0);
            this.m_tree.AppendNode(new object[] {
            null}, 1);
            this.m_tree.AppendNode(new object[] {
            null}, -1, 1, 1, -1);
            this.m_tree.AppendNode(new object[] {
            null}, -1);
            this.m_tree.EndUnboundLoad();
            this.m_tree.ParentFieldName = "";
            this.m_toolsManager.SetPopupContextMenu(this.m_tree, this.m_popupMenu);
            this.m_tree.Size = new System.Drawing.Size(296, 242);
            this.m_tree.TabIndex = 3;
            this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
            this.m_tree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_tree_MouseDown);
            this.m_tree.CustomDrawNodeButton += new DevExpress.XtraTreeList.CustomDrawNodeButtonEventHandler(this.m_tree_CustomDrawNodeButton);
            this.m_tree.SelectImageClick += new DevExpress.XtraTreeList.NodeClickEventHandler(this.m_tree_SelectImageClick);
            this.m_tree.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.m_tree_GetSelectImage);
            this.m_tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_tree_KeyDown);
            // 
            // m_columnObjectName
            // 
            this.m_columnObjectName.Caption = "Object";
            this.m_columnObjectName.FieldName = "Object";
            this.m_columnObjectName.Name = "m_columnObjectName";
            this.m_columnObjectName.VisibleIndex = 0;
            // 
            // m_popupMenu
            // 
            this.m_popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCheck),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnUncheck),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnRefresh, true)});
            this.m_popupMenu.Manager = this.m_toolsManager;
            this.m_popupMenu.Name = "m_popupMenu";
            // 
            // m_btnCheck
            // 
            this.m_btnCheck.Caption = "&Check";
            this.m_btnCheck.Id = 2;
            this.m_btnCheck.ImageIndex = 0;
            this.m_btnCheck.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCheckIdentical, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCheckDifferent),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCheckAddition),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCheckMissing)});
            this.m_btnCheck.Name = "m_btnCheck";
            // 
            // m_btnCheckAll
            // 
            this.m_btnCheckAll.Caption = "Check All";
            this.m_btnCheckAll.Id = 8;
            this.m_btnCheckAll.Name = "m_btnCheckAll";
            // 
            // m_btnCheckIdentical
            // 
            this.m_btnCheckIdentical.Caption = "Check &Equals";
            this.m_btnCheckIdentical.Id = 4;
            this.m_btnCheckIdentical.ImageIndex = 2;
            this.m_btnCheckIdentical.Name = "m_btnCheckIdentical";
            this.m_btnCheckIdentical.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // m_btnCheckDifferent
            // 
            this.m_btnCheckDifferent.Caption = "Check &Different";
            this.m_btnCheckDifferent.Id = 5;
            this.m_btnCheckDifferent.ImageIndex = 3;
            this.m_btnCheckDifferent.Name = "m_btnCheckDifferent";
            // 
            // m_btnCheckAddition
            // 
            this.m_btnCheckAddition.Caption = "Check &Addition";
            this.m_btnCheckAddition.Id = 6;
            this.m_btnCheckAddition.ImageIndex = 4;
            this.m_btnCheckAddition.Name = "m_btnCheckAddition";
            // 
            // m_btnCheckMissing
            // 
            this.m_btnCheckMissing.Caption = "Check &Missing";
            this.m_btnCheckMissing.Id = 7;
            this.m_btnCheckMissing.ImageIndex = 5;
            this.m_btnCheckMissing.Name = "m_btnCheckMissing";
            // 
            // m_btnUncheck
            // 
            this.m_btnUncheck.Caption = "&Uncheck";
            this.m_btnUncheck.Id = 3;
            this.m_btnUncheck.ImageIndex = 1;
            this.m_btnUncheck.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnUncheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnUncheckIdentical, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnUncheckDifferent),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnUncheckAddition),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnUncheckMissing)});
            this.m_btnUncheck.Name = "m_btnUncheck";
            // 
            // m_btnUncheckAll
            // 
            this.m_btnUncheckAll.Caption = "Uncheck All";
            this.m_btnUncheckAll.Id = 13;
            this.m_btnUncheckAll.Name = "m_btnUncheckAll";
            // 
            // m_btnUncheckIdentical
            // 
            this.m_btnUncheckIdentical.Caption = "Uncheck &Equals";
            this.m_btnUncheckIdentical.Id = 9;
            this.m_btnUncheckIdentical.ImageIndex = 2;
            this.m_btnUncheckIdentical.Name = "m_btnUncheckIdentical";
            this.m_btnUncheckIdentical.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // m_btnUncheckDifferent
            // 
            this.m_btnUncheckDifferent.Caption = "Uncheck &Different";
            this.m_btnUncheckDifferent.Id = 10;
            this.m_btnUncheckDifferent.ImageIndex = 3;
            this.m_btnUncheckDifferent.Name = "m_btnUncheckDifferent";
            // 
            // m_btnUncheckAddition
            // 
            this.m_btnUncheckAddition.Caption = "Uncheck &Addition";
            this.m_btnUncheckAddition.Id = 11;
            this.m_btnUncheckAddition.ImageIndex = 4;
            this.m_btnUncheckAddition.Name = "m_btnUncheckAddition";
            // 
            // m_btnUncheckMissing
            // 
            this.m_btnUncheckMissing.Caption = "Uncheck &Missing";
            this.m_btnUncheckMissing.Id = 12;
            this.m_btnUncheckMissing.ImageIndex = 5;
            this.m_btnUncheckMissing.Name = "m_btnUncheckMissing";
            // 
            // m_toolsManager
            // 
            this.m_toolsManager.DockControls.Add(this.barDockControlTop);
            this.m_toolsManager.DockControls.Add(this.barDockControlBottom);
            this.m_toolsManager.DockControls.Add(this.barDockControlLeft);
            this.m_toolsManager.DockControls.Add(this.barDockControlRight);
            this.m_toolsManager.Form = this;
            this.m_toolsManager.Images = this.m_imageListPopUp;
            this.m_toolsManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_btnCheck,
            this.m_btnUncheck,
            this.m_btnCheckIdentical,
            this.m_btnCheckDifferent,
            this.m_btnCheckAddition,
            this.m_btnCheckMissing,
            this.m_btnCheckAll,
            this.m_btnUncheckIdentical,
            this.m_btnUncheckDifferent,
            this.m_btnUncheckAddition,
            this.m_btnUncheckMissing,
            this.m_btnUncheckAll,
            this.m_btnCheckItem,
            this.m_btnUncheckItem,
            this.m_btnRefresh});
            this.m_toolsManager.MaxItemId = 17;
            this.m_toolsManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_toolsManager_ItemClick);
            // 
            // m_imageListPopUp
            // 
            this.m_imageListPopUp.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imageListPopUp.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imageListPopUp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListPopUp.ImageStream")));
            this.m_imageListPopUp.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_btnCheckItem
            // 
            this.m_btnCheckItem.Caption = "&Check";
            this.m_btnCheckItem.Id = 14;
            this.m_btnCheckItem.ImageIndex = 0;
            this.m_btnCheckItem.Name = "m_btnCheckItem";
            // 
            // m_btnUncheckItem
            // 
            this.m_btnUncheckItem.Caption = "&Uncheck";
            this.m_btnUncheckItem.Id = 15;
            this.m_btnUncheckItem.ImageIndex = 1;
            this.m_btnUncheckItem.Name = "m_btnUncheckItem";
            // 
            // m_btnRefresh
            // 
            this.m_btnRefresh.Caption = "&Refresh";
            this.m_btnRefresh.Id = 16;
            this.m_btnRefresh.ImageIndex = 6;
            this.m_btnRefresh.Name = "m_btnRefresh";
            // 
            // BrowseGroupsControl
            // 
            this.Controls.Add(this.m_tree);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BrowseGroupsControl";
            this.Size = new System.Drawing.Size(296, 288);
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_toolsManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        public IBrowsableObjectCollection Groups
        {
            get
            {
                return m_groups;
            }
            // Rebuilds on every assignment, even of the same reference, then raises
            // ActiveObjectChanged because the focused object may now be a different instance.
            set
            {
                m_groups = value;

                refreshTree();

                OnActiveObjectChanged(EventArgs.Empty);
            }
        }
        public CompareResult Filter
        {
            get
            {
                return m_filter;
            }
            set
            {
                // An unchanged value skips the rebuild and raises no event.
                if (m_filter != value)
                {
                    m_filter = value;

                    refreshTree();

                    OnActiveObjectChanged(EventArgs.Empty);
                }
            }
        }
        public ConsolidateObject ActiveObject
        {
            get
            {
                if (m_tree.FocusedNode == null)
                    return null;
                // Yields null when no node is focused or the focused node's Tag is not a
                // ConsolidateObject.
                return m_tree.FocusedNode.Tag as ConsolidateObject;
            }
            set
            {
                // Searches the whole tree by reference; if the object has no node, for example
                // because it was filtered out, focus stays where it is.
                TreeListNode node = findObjectNode(value);
                if (node != null)
                    m_tree.FocusedNode = node;
            }
        }
		/// <summary>
		/// Gets or sets Compare Need flag. 
		/// </summary>
		public bool CompareNeed
		{
			get
			{
				return m_compareNeed;
			}
			set
			{
				// Only stores the flag; node icons pick it up at the next refreshTree, and check
				// images at the next repaint.
				m_compareNeed = value;
			}
		}
		
        #endregion
        
        #region Events
        public event EventHandler ActiveObjectChanged;
        public event EventHandler ChecksChanged;
        public event ObjectActionEventHandler ObjectActionClick;

        protected virtual void OnActiveObjectChanged(EventArgs e)
        {
            if (ActiveObjectChanged != null)
                ActiveObjectChanged(this, e);
        }
        protected virtual void OnChecksChanged(EventArgs e)
        {
            if (ChecksChanged != null)
                ChecksChanged(this, e);
        }
        protected virtual void OnObjectActionClick(ObjectActionEventArgs e)
        {
            if (ObjectActionClick != null)
                ObjectActionClick(this, e);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reloads nodes from m_groups, applies the filter and expands the first root, all inside
        /// BeginUpdate and EndUpdate so the tree repaints once.
        /// </summary>
        private void refreshTree()
        {
            m_loadMode = true;

            TreeListNode oldFocusedNode = m_tree.FocusedNode;

            m_tree.BeginUpdate();
            try
            {
                // Moves focus to the first root before reloading, so focus does not sit on a node
                // that reloading or filtering may remove or move.
                if (m_tree.FocusedNode != null && m_tree.Nodes.Count > 0)
                    m_tree.FocusedNode = m_tree.Nodes[0];
                if (m_groups == null)
                    m_tree.Nodes.Clear();
                else
                    loadTreeNodes(m_tree.Nodes, m_groups);
                if (m_filter != CompareResult.All)
                    applyFilter();
                if (m_tree.Nodes.Count > 0)
                    m_tree.Nodes[0].Expanded = true;
            }
            finally
            {
                m_tree.EndUpdate();
                // Focus is restored to the node object held before the reload; focus changes made
                // during the reload were not reported because m_loadMode is still true.
                if (oldFocusedNode != null)
                    m_tree.SetFocusedNode(oldFocusedNode);
                m_tree.Refresh();

                m_loadMode = false;
            }
        }
        /// <summary>
        /// Merges objects into the existing nodes of one level instead of recreating them, so
        /// nodes, their expansion and check flags carried over from the old objects survive a
        /// reload.
        /// </summary>
        private void loadTreeNodes(TreeListNodes nodes, IBrowsableObjectCollection objects)
        {

            if (objects == null)
            {
                
                nodes.Clear();
                return;
            }

            // load all objects
            for (int i = 0; i < objects.Count; i++)
            {
                ConsolidateObject obj = objects[i] as ConsolidateObject;

                // find current node
                TreeListNode node = null;
                String curObjName, objName;
                foreach (TreeListNode trNode in nodes)
                {
                    // Names are compared lower-cased unless the collection is case sensitive, so
                    // with a case-insensitive collection a node for "Orders" is reused for
                    // "orders".
                    curObjName = objects.CaseSensitive ? (trNode.Tag as IBrowsableObject).Name : (trNode.Tag as IBrowsableObject).Name.ToLower();
                    objName = objects.CaseSensitive ? obj.Name : obj.Name.ToLower();
                    if (curObjName == objName)
                    {
                        node = trNode;
                        break;
                    }
                }
                // An object with no matching node gets a new node under the same parent as this
                // level.
                if (node == null)
                    node = m_tree.AppendNode(null, nodes.ParentNode);
                
                // set node index
                if (m_tree.GetNodeIndex(node) != i)
                    m_tree.SetNodeIndex(node, i);

                // set node data
                {
                    ConsolidateObject oldObj = null;
                    if (node.Tag != null)
                        oldObj = node.Tag as ConsolidateObject;

                    node.Tag = obj;

                    // An encrypted object without an error gets the encrypted icon; otherwise the
                    // icon reflects the compare result only when CompareNeed is set.
                    if (!obj.HasError && obj.IsEncrypt) 
                    {
                        node.StateImageIndex = Settings.Images.GetObjectImageIndex(obj.IconType, true);
                    }
                    else if (CompareNeed)
                    {
                        node.StateImageIndex = Settings.Images.GetObjectImageIndex(obj.IconType, obj.CompareResult);
                    }
                    else
                    {
                        node.StateImageIndex = Settings.Images.GetObjectImageIndex(obj.IconType);
                    }

					node.SetValue(m_columnObjectName, obj.Caption);

                    // Only containers, whose ServerObject is null, load child nodes; other objects
                    // keep any child nodes they already have.
                    if (obj.HasChildObjects && obj.ServerObject == null)
                        loadTreeNodes(node.Nodes, obj.ChildObjects);

                    // set old data props
                    if (oldObj != null)
                    {
                        // Carries a check across a reload: if the node's previous object was a
                        // checked server object, the new object placed in that node is checked
                        // too.
                        if (oldObj.IsServerObject && oldObj.Checked)
                            setChecked(node, true);
                    }
                }
            }
            // remove excess nodes
            while (nodes.Count > objects.Count)
                nodes.RemoveAt(nodes.Count - 1);
        }

        private void applyFilter()
        {
            applyFilter(m_tree.Nodes);
        }
        /// <summary>
        /// Walks each level from the end so RemoveAt does not shift nodes still to be visited.
        /// Children are filtered first, so a container whose children were all removed becomes a
        /// leaf and is then tested itself; nodes that still have children are always kept.
        /// </summary>
        private void applyFilter(TreeListNodes nodes)
        {
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                applyFilter(nodes[i].Nodes);
                if (nodes[i].Nodes.Count == 0)
                {
                    IBrowsableObject obj = nodes[i].Tag as IBrowsableObject;
                    if (obj is ConsolidateObject && !isInFilter(obj as ConsolidateObject))
                    {
                        // A removed object is unchecked so that no hidden object stays checked.
                        obj.Checked = false;
                        nodes.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// Root objects always pass. Others pass when their result shares a bit with the filter;
        /// with the filter set to Different and Missing, an Addition object yields 0 and is
        /// removed.
        /// </summary>
        private bool isInFilter(ConsolidateObject obj)
        {
            if (obj.Parent == null)
                return true;
            return ((m_filter & obj.CompareResult) > 0);
        }

        /// <summary>
        /// True when the object or any ancestor reports an error; the walk ends at a root.
        /// </summary>
        private bool hasError(ConsolidateObject obj)
        {
            if (obj.HasError)
                return true;
            return obj.Parent == null ? false : hasError(obj.Parent as ConsolidateObject);
        }

        private TreeListNode findObjectNode(ConsolidateObject obj)
        {
            return findObjectNode(obj, m_tree.Nodes);
        }
        /// <summary>
        /// Depth-first search in node order, matching the Tag by reference; returns null when no
        /// node holds the object.
        /// </summary>
        private TreeListNode findObjectNode(ConsolidateObject obj, TreeListNodes nodes)
        {
            TreeListNode found;
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag == obj)
                    return node;
                found = findObjectNode(obj, node.Nodes);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// A server object reports its own flag and an object bound to another server object
        /// reports that object's state. A container combines its children, ignoring uncheckable
        /// ones and stopping at the first indeterminate child. Examples: Checked and Unchecked give
        /// Indeterminate; Checked and Uncheckable give Checked; no checkable children give
        /// Uncheckable.
        /// </summary>
        private CheckState4 getCheckState(TreeListNode node)
        {
            ConsolidateObject obj = node.Tag as ConsolidateObject;
            if (obj == null)
                return CheckState4.Uncheckable;
            if (!obj.CanCheck)
                return CheckState4.Uncheckable;

            if (obj.ServerObject == obj)
            {
                if (!obj.Checked)
                    return CheckState4.Unchecked;
                return CheckState4.Checked;
            }
            else if (obj.ServerObject != null)
            {
                return obj.ServerObject.CheckState;
            }
            else
            {
                bool allIsChk = true;
                bool allIsUnchk = true;
                int count = 0;
                CheckState4 state;
                foreach (TreeListNode n in node.Nodes)
                {
                    state = getCheckState(n);
                    if (state != CheckState4.Uncheckable)
                    {
                        count++;
                        if (state == CheckState4.Checked)
                            allIsUnchk = false;
                        else if (state == CheckState4.Unchecked)
                            allIsChk = false;
                        else
                        {
                            allIsChk = allIsUnchk = false;
                            break;
                        }
                    }
                }
                if (count == 0)
                    return CheckState4.Uncheckable;
                if (allIsChk)
                    return CheckState4.Checked;
                if (allIsUnchk)
                    return CheckState4.Unchecked;
                return CheckState4.Indeterminate;
            }
        }
        /// <summary>
        /// Sets the flag on a server object or recurses through a container's children; a node
        /// bound to another server object, or one that cannot be checked, is left as it is.
        /// </summary>
        private void setChecked(TreeListNode node, bool value)
        {
            if (node == null)
                return;
            ConsolidateObject obj = node.Tag as ConsolidateObject;
            if (obj == null)
                return;
            if (!obj.CanCheck)
                return;

            if (obj.ServerObject == obj)
            {
                obj.Checked = value;
            }
            else if (obj.ServerObject == null)
            {
                foreach (TreeListNode n in node.Nodes)
                    setChecked(n, value);
            }
        }
        /// <summary>
        /// Acts on the children of the given node, not on the node itself: containers are searched
        /// recursively and server objects whose result shares a bit with the filter are set, while
        /// nodes bound to another server object are skipped.
        /// </summary>
        private void checkByFilter(TreeListNode node, CompareResult filter, bool doCheck)
        {
            if (node == null)
                return;

            ConsolidateObject obj;
            foreach (TreeListNode n in node.Nodes)
            {
                obj = n.Tag as ConsolidateObject;
                if (obj != null)
                {
                    if (obj.ServerObject == null)
                    {
                        checkByFilter(n, filter, doCheck);
                    }
                    else if (obj.ServerObject == obj &&
                        (filter & obj.CompareResult) > 0)
                    {
                        setChecked(n, doCheck);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the context menu for the object under the pointer; with null the menu is left
        /// empty.
        /// </summary>
        private void invalidatePopup(IBrowsableObject obj)
        {
            m_popupMenu.ItemLinks.Clear();

            if (obj == null)
                return;
            if (obj.ServerObject == obj)
            {
                // A server object gets the single-object Check and Uncheck items, since it has no
                // subtree to filter.
                m_popupMenu.AddItem(m_btnCheckItem);
                m_popupMenu.AddItem(m_btnUncheckItem);
                m_btnCheckItem.Enabled = obj.CanCheck;
                m_btnUncheckItem.Enabled = obj.CanCheck;
            }
            else
            {
                m_popupMenu.AddItem(m_btnCheck);
                m_popupMenu.AddItem(m_btnUncheck);
                m_btnCheck.Enabled = obj.CanCheck;
                m_btnUncheck.Enabled = obj.CanCheck;

                // Per-result items are enabled only for results the current filter shows, because
                // other results are not in the tree.
                m_btnCheckIdentical.Enabled = ((m_filter & CompareResult.Identical) > 0);
                m_btnCheckDifferent.Enabled = ((m_filter & CompareResult.Different) > 0);
                m_btnCheckMissing.Enabled = ((m_filter & CompareResult.Missing) > 0);
                m_btnCheckAddition.Enabled = ((m_filter & CompareResult.Addition) > 0);

                m_btnUncheckIdentical.Enabled = ((m_filter & CompareResult.Identical) > 0);
                m_btnUncheckDifferent.Enabled = ((m_filter & CompareResult.Different) > 0);
                m_btnUncheckMissing.Enabled = ((m_filter & CompareResult.Missing) > 0);
                m_btnUncheckAddition.Enabled = ((m_filter & CompareResult.Addition) > 0);
            }

            if ((obj.Actions & ObjectAction.Refresh) != 0)
            {
                // Refresh appears, after a separator, only when the object lists it among its
                // actions; validation then decides whether it is enabled.
                m_popupMenu.AddItem(m_btnRefresh).BeginGroup = true;
                m_btnRefresh.Enabled = obj.ValidateAction(ObjectAction.Refresh);
            }
            else
            {
                m_btnRefresh.Enabled = false;
            }
        }
        /// <summary>
        /// Identifies the clicked item by comparing the posted value with each item's hash code.
        /// Refresh raises ObjectActionClick for the focused object; every other value, matched or
        /// not, ends with a repaint and a ChecksChanged event.
        /// </summary>
        private void executeMenuItem(int item)
        {
            if (item == m_btnRefresh.GetHashCode())
            {
                OnObjectActionClick(new ObjectActionEventArgs(ActiveObject, ObjectAction.Refresh));
            }
            else
            {
                if (item == m_btnCheckItem.GetHashCode())
                {
                    setChecked(m_tree.FocusedNode, true);
                }
                else if (item == m_btnCheckAll.GetHashCode())
                {
                    // The Check and Uncheck submenus are shown only for objects that are not their
                    // own server object, so the focused node is a container here and its subtree
                    // is affected.
                    checkByFilter(m_tree.FocusedNode, CompareResult.All, true);
                }
                else if (item == m_btnCheckIdentical.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Identical, true);
                }
                else if (item == m_btnCheckDifferent.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Different, true);
                }
                else if (item == m_btnCheckAddition.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Addition, true);
                }
                else if (item == m_btnCheckMissing.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Missing, true);
                }
                else if (item == m_btnUncheckItem.GetHashCode())
                {
                    setChecked(m_tree.FocusedNode, false);
                }
                else if (item == m_btnUncheckAll.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.All, false);
                }
                else if (item == m_btnUncheckIdentical.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Identical, false);
                }
                else if (item == m_btnUncheckDifferent.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Different, false);
                }
                else if (item == m_btnUncheckAddition.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Addition, false);
                }
                else if (item == m_btnUncheckMissing.GetHashCode())
                {
                    checkByFilter(m_tree.FocusedNode, CompareResult.Missing, false);
                }
                m_tree.Refresh();
                OnChecksChanged(EventArgs.Empty);
            }
        }


        #endregion

        #region Event handling
        /// <summary>
        /// Sets the row height to the height of one line of text in the tree's font plus 4 pixels.
        /// </summary>
        private void m_tree_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
        {
            System.Drawing.Graphics g = m_tree.CreateGraphics();
            System.Drawing.SizeF s = g.MeasureString("A", m_tree.Font);
            e.NodeHeight = (int)s.Height + 4;
        }

        private void m_tree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Suppressed during a rebuild; the Groups and Filter setters raise the event once the
            // rebuild has finished.
            if (!m_loadMode)
                OnActiveObjectChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Toggles the node: a fully checked node is unchecked, and an unchecked or indeterminate
        /// one is checked throughout its subtree. The Space key reaches this same path.
        /// </summary>
        private void m_tree_SelectImageClick(object sender, NodeClickEventArgs e)
        {
            ConsolidateObject obj = e.Node.Tag as ConsolidateObject;
            if (!CompareNeed) return;
            if (obj == null)
                return;

            CheckState4 state = getCheckState(e.Node);
            if (state == CheckState4.Uncheckable)
                return;

            setChecked(e.Node, state == CheckState4.Checked ? false : true);

            m_tree.Refresh();

            OnChecksChanged(EventArgs.Empty);
        }
        private void m_tree_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
			CheckState4 state;
            ConsolidateObject obj = e.Node.Tag as ConsolidateObject;
            // Nodes show an uncheckable image when comparison is off or the Tag is not a
            // ConsolidateObject, which matches the cases in which clicks are ignored.
            if(obj == null || !CompareNeed)
               state = CheckState4.Uncheckable;
			else
			   state = getCheckState(e.Node);			
            e.NodeImageIndex = Settings.Images.GetCheckImageIndex(state);
        }
        /// <summary>
        /// Draws the expand image at its own size, centred in the button bounds. Example: bounds 20
        /// pixels high and an image 9 high give Y moved down by 5 and height 9.
        /// </summary>
        private void m_tree_CustomDrawNodeButton(object sender, CustomDrawNodeButtonEventArgs e)
        {
            Image img = Settings.Images.GetExpandImage(e.Expanded);
            Rectangle r = e.Bounds;
            if (r.Height > img.Height)
            {
                r.Y += (r.Height - img.Height) / 2;
                r.Height = img.Height;
            }
            if (r.Width > img.Width)
            {
                r.X += (r.Width - img.Width) / 2;
                r.Width = img.Width;
            }

            e.Graphics.DrawImage(img, r);
            e.Handled = true;
        }

        /// <summary>
        /// Runs on every mouse button, so the context menu always matches the node under the
        /// pointer. A hit on a column cell fills the menu for that node; a hit on the indent, a
        /// button or empty space leaves it empty.
        /// </summary>
        private void m_tree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_tree.Focus();

            TreeListHitInfo info = m_tree.GetHitInfo(new Point(e.X, e.Y));
            if (info.Node == null)
            {
                invalidatePopup(null);
                return;
            }

            m_tree.FocusedNode = info.Node;

            if (info.Column != null)
            {
                invalidatePopup(ActiveObject);
            }
            else
            {
                invalidatePopup(null);
            }
        }
        private void m_tree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (m_tree.FocusedNode == null)
                return;

            // Left collapses an expanded node, otherwise moves to the parent; Right expands a
            // collapsed node, otherwise moves to the first child.
            if (e.KeyCode == Keys.Left)
            {
                if (m_tree.FocusedNode.Expanded)
                    m_tree.FocusedNode.Expanded = false;
                else if (m_tree.FocusedNode.ParentNode != null)
                    m_tree.FocusedNode = m_tree.FocusedNode.ParentNode;
            }
            else if (e.KeyCode == Keys.Right)
            {
                if (!m_tree.FocusedNode.Expanded)
                    m_tree.FocusedNode.Expanded = true;
                else if (m_tree.FocusedNode.Nodes.Count > 0)
                    m_tree.FocusedNode = m_tree.FocusedNode.Nodes[0];
            }
            else if (e.KeyCode == Keys.Space)
            {
                m_tree_SelectImageClick(m_tree, new NodeClickEventArgs(m_tree.FocusedNode, Point.Empty));
            }
        }

        private void m_toolsManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The click is not handled here; its item hash code is posted as wParam, so the action
            // runs when the control later processes WM_POPUPMSG, after this handler has returned.
            BaseForm.PostMessage(this.Handle, WM_POPUPMSG, (UInt32)e.Item.GetHashCode(), 0);
        }


        protected override void  WndProc(ref System.Windows.Forms.Message m)
        {
            // The private message is consumed here and never reaches the base procedure; every
            // other message is handled as usual.
            if (m.Msg == (int)WM_POPUPMSG)
            {
                executeMenuItem(m.WParam.ToInt32());
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        #endregion
    }
}
