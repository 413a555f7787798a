/*
 * Shows two versions of a database object side by side in a tree, with a property column, the
 * first value, a compare-result icon and the second value. Assigning RootObject or Filter rebuilds
 * the tree through refreshTree, which loads ConsolidateObject nodes recursively and then prunes
 * leaves that fall outside the filter. Custom drawing marks error, inherited-error and warning
 * cells. A click on a value cell sets the focused column, and PropertyObject reads that column to
 * pick the first or second side. The context menu is rebuilt on each mouse down, and its clicks
 * reach ObjectActionClick through a posted window message handled in WndProc.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using Quest.DBAdmin.Common.Repository;

namespace Quest.Compare.Server.MSSQL.UI
{
    public partial class BrowsePropertiesControl : UserControl
	{
		public BrowsePropertiesControl()
		{
			InitializeComponent();
            // Styling is applied before the editing flags below, so the flags set after it are the
            // ones that stay in effect.
            TreeHelper.ApplyStyle(m_tree, false);

            // Editing is switched on for the whole tree, but m_tree_ShowingEditor cancels every
            // editor except those for cells with a non-default viewer type.
            m_tree.OptionsBehavior.Editable = true;

            // Very nice - they have bug - use field's option instead
            m_columnValueFirst.OptionsColumn.AllowEdit = true;
            m_columnValueSecond.OptionsColumn.AllowEdit = true;
			// At run time the empty placeholder nodes that InitializeComponent appends are
			// cleared, and the object icon list is attached.
			if (!this.DesignMode)
			{
				MyInitialize();
			}
		}

        /// <summary>
        /// Top object of the displayed tree; it is the only object whose value cells inherit errors
        /// from its parents, and the only one whose children are always loaded.
        /// </summary>
        ConsolidateObject m_root;
        /// <summary>
        /// Bit mask of compare results to keep; All skips the filtering pass in refreshTree
        /// entirely.
        /// </summary>
        CompareResult m_filter = CompareResult.All;

        // Events
        EventHandler e_activeObjectChanged;
        EventHandler e_activeObjectDoubleClick;
        ObjectActionEventHandler e_objectActionClick;
        /// <summary>
        /// When false, every node shows the NonComparable icon; the flag is read only while nodes
        /// are built, so a change shows after the next rebuild.
        /// </summary>
        bool m_compareNeed = true;


		/// <summary>
		/// Runs only outside design mode; the node clear drops the designer's placeholder rows.
		/// </summary>
		private void MyInitialize()
		{
            m_tree.StateImageList = Settings.Images.Objects;
            m_tree.Nodes.Clear();
		}

        public ConsolidateObject RootObject
        {
            get { return m_root;}
            // Each assignment, including one that repeats the current value, rebuilds the tree and
            // raises ActiveObjectChanged.
            set
            {
                m_root = value;
                refreshTree();
                OnActiveObjectChanged(EventArgs.Empty);
            }
        }

        public CompareResult Filter
        {
            get { return m_filter; }
            // Unlike RootObject, assigning the same filter again does nothing.
            set
            {
                if (m_filter != value)
                {
                    m_filter = value;
                    refreshTree();
                    OnActiveObjectChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Reads the focused node's Tag, so it is null when no node is focused or the node holds
        /// something other than a ConsolidateObject.
        /// </summary>
        public ConsolidateObject ActiveObject
        {
            get 
            {
                return m_tree.FocusedNode != null ? m_tree.FocusedNode.Tag as ConsolidateObject : null; 
            }
            set
            {
                // Matches by reference in a depth-first search; if the object is not in the tree,
                // the focus stays where it is. Moving the focus raises FocusedNodeChanged and so
                // ActiveObjectChanged.
                TreeListNode node = findObjectNode(value);
                if (node != null)
                {
                    m_tree.FocusedNode = node;
                }
            }
        }

        /// <summary>
        /// Returns the side of the active object that belongs to the focused value column. It is
        /// null when the focus is on the property or compare column, so the context-menu actions
        /// depend on m_tree_MouseDown having set FocusedColumn first.
        /// </summary>
        public IBrowsableObject PropertyObject
        {
            get 
            {
                if (ActiveObject == null)
                {
                    return null;
                }

                if (m_tree.FocusedColumn == m_columnValueFirst)
                {
                    return ActiveObject.FirstObject;
                }
                else if (m_tree.FocusedColumn == m_columnValueSecond)
                {
                    return ActiveObject.SecondObject;
                }

                return null;
            }
        }

        /// <summary>
        /// Only affects the compare icons, through getCompareIcon during loadTreeNodes.
        /// </summary>
        public bool CompareNeed
        {
            get { return m_compareNeed; }
            set { m_compareNeed = value; }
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

        public event ObjectActionEventHandler ObjectActionClick
        {
            add { e_objectActionClick += value; }
            remove { e_objectActionClick -= value; }
        }

        /// <summary>
        /// These captions are also passed to ViewerForm as its titles when a custom viewer opens.
        /// </summary>
        public void SetTitles(string title1, string title2)
        {
            m_columnValueFirst.Caption = title1;
            m_columnValueSecond.Caption = title2;
        }

        protected virtual void OnActiveObjectChanged(EventArgs e)
        {
            if (e_activeObjectChanged != null)
            {
                e_activeObjectChanged(this, e);
            }
        }

        protected virtual void OnActiveObjectDoubleClick(EventArgs e)
        { 
            if (e_activeObjectDoubleClick != null)
            {
                e_activeObjectDoubleClick(this, e);
            }
        }

        protected virtual void OnObjectActionClick(ObjectActionEventArgs e)
        {
            if (e_objectActionClick != null)
            {
                e_objectActionClick(this, e);
            }
        }

        /// <summary>
        /// Rebuilds every node from m_root inside BeginUpdate/EndUpdate, so the tree repaints once;
        /// the finally block ends the update even if loading throws.
        /// </summary>
        private void refreshTree()
        {
            m_tree.BeginUpdate();
            try
            {
                if (m_root == null)
                {
                    m_tree.Nodes.Clear();
                }
                else
                {
                    // The root is wrapped in a one-item collection, so it becomes the single
                    // top-level node and its children load beneath it.
                    BrowsableObjectCollection col = new BrowsableObjectCollection();
                    col.Add(m_root);
                    loadTreeNodes(m_tree.Nodes, col);
                }

                // Filtering runs after the full load because applyFilter judges each parent only
                // once its children have been pruned.
                if (m_filter != CompareResult.All)
                {
                    applyFilter();
                }

                // Only the first top-level node, normally the root, is expanded; deeper levels
                // stay collapsed.
                if (m_tree.Nodes.Count > 0)
                {
                    m_tree.Nodes[0].Expanded = true;
                }
            }
            finally
            {
                m_tree.EndUpdate();
                m_tree.Invalidate();
            }
        }

        private void applyFilter()
        {
            applyFilter(m_tree.Nodes);
        }

        /// <summary>
        /// Removes leaf nodes whose ConsolidateObject result does not match the filter, bottom-up.
        /// A parent with at least one surviving child stays whatever its own result, while a parent
        /// whose children were all removed becomes a leaf and is tested itself. Leaves that hold
        /// other object types are kept.
        /// </summary>
        private void applyFilter(TreeListNodes nodes)
        {
            // Walking backwards keeps the indexes of unvisited nodes valid after RemoveAt.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                applyFilter(nodes[i].Nodes);
                if (nodes[i].Nodes.Count == 0)
                {
                    IBrowsableObject obj = nodes[i].Tag as IBrowsableObject;
                    if (obj is ConsolidateObject && !isInFilter(obj as ConsolidateObject))
                    {
                        nodes.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Bitwise test of the filter against the object's result; with a filter of 1|4, a result
        /// of 4 gives 4 and passes, while a result of 2 gives 0 and is dropped.
        /// </summary>
        private bool isInFilter(ConsolidateObject obj)
        {
            return (((int)m_filter) & (int)obj.CompareResult) > 0;
        }

        /// <summary>
        /// Replaces the contents of nodes with one node per object and descends into children where
        /// allowed; a null collection just leaves the level empty.
        /// </summary>
        private void loadTreeNodes(TreeListNodes nodes, IBrowsableObjectCollection objects)
        {
            if( objects == null )
            {
                nodes.Clear();
                return;
            }

            nodes.Clear();
            for( int i=0; i < objects.Count; i++)
            {
                IBrowsableObject obj = objects[i];
                TreeListNode newNode = null;
                
                // A null parent (the top-level collection) appends at the root level; otherwise
                // the node goes under the owner of this collection.
                newNode = m_tree.AppendNode(null, nodes.ParentNode);
                newNode.StateImageIndex = Settings.Images.GetObjectImageIndex( obj.IconType );

                newNode.Tag = obj;
                newNode.SetValue(m_columnObjectName, obj.Caption);

                if (obj is ConsolidateObject)
                {
                    IBrowsableObject firstObject = (obj as ConsolidateObject).FirstObject;
                    IBrowsableObject secondObject = (obj as ConsolidateObject).SecondObject;

                    // Each value cell uses the first case that applies: error text, empty text for
                    // a missing side, joined warnings, empty text for missing data,
                    // PropertyValue.Text, or ItemData.ToString(). Only the root looks at its
                    // ancestors' errors here; other nodes use their own.
                    if (obj == m_root && hasErrorFirst(obj as ConsolidateObject, true))
                    {

                        newNode.SetValue(this.m_columnValueFirst, getErrorFirst(obj as ConsolidateObject));
                    }
                    else if (obj != m_root && hasErrorFirst(obj as ConsolidateObject, false))
                    {

                        newNode.SetValue(this.m_columnValueFirst, getErrorFirst(obj as ConsolidateObject));
                    }
                    else if (firstObject == null)
                    {
                        newNode.SetValue(this.m_columnValueFirst, string.Empty);
                    }
                    else if (firstObject.HasWarnings)
                    {
                        newNode.SetValue(this.m_columnValueFirst, getWarnings(firstObject));
                    }
                    else if (firstObject.ItemData == null)
                    {
                        newNode.SetValue(this.m_columnValueFirst, string.Empty);
                    }
                    else if (firstObject.ItemData is PropertyValue)
                    {
                        newNode.SetValue(this.m_columnValueFirst, (firstObject.ItemData as PropertyValue).Text);
                    }
                    else
                    {
                        newNode.SetValue(this.m_columnValueFirst, firstObject.ItemData.ToString());
                    }


                    if (obj == m_root && hasErrorSecond(obj as ConsolidateObject, true))
                    {

                        newNode.SetValue(this.m_columnValueSecond, getErrorSecond(obj as ConsolidateObject));
                    }
                    else if (obj != m_root && hasErrorSecond(obj as ConsolidateObject, false))
                    {
                        newNode.SetValue(this.m_columnValueSecond, getErrorSecond(obj as ConsolidateObject));
                    }
                    else if (secondObject == null)
                    {
                        newNode.SetValue(this.m_columnValueSecond, string.Empty);
                    }
                    else if (secondObject.HasError)
                    {
                        newNode.SetValue(this.m_columnValueSecond, secondObject.ErrorText);
                    }
                    else if (secondObject.HasWarnings)
                    {
                        newNode.SetValue(this.m_columnValueSecond, getWarnings(secondObject));
                    }
                    else if (secondObject.ItemData == null)
                    {
                        newNode.SetValue(this.m_columnValueSecond, string.Empty);
                    }
                    else if (secondObject.ItemData is PropertyValue)
                    {
                        newNode.SetValue(this.m_columnValueSecond, (secondObject.ItemData as PropertyValue).Text);
                    }
                    else
                    {
                        newNode.SetValue(this.m_columnValueSecond, secondObject.ItemData.ToString());
                    }

                    // The compare column holds an Image, which the picture editor assigned to that
                    // column in the designer displays.
                    newNode.SetValue(m_columnCompareResult, getCompareIcon(obj as ConsolidateObject));
                }

                if (obj.HasChildObjects)
                {
                    // Children are loaded under the root, or under an object whose ServerObject is
                    // set and is a different instance; other objects show as leaves even when they
                    // have children.
                    if (obj == m_root || (obj.ServerObject != null && obj.ServerObject != obj))
                    {
                        loadTreeNodes(newNode.Nodes, obj.ChildObjects);
                    }
                }
            }

        }

        private TreeListNode findObjectNode(ConsolidateObject obj)
        {
            return findObjectNode(obj, m_tree.Nodes);
        }

        /// <summary>
        /// Depth-first search that checks each node before its subtree and returns the first node
        /// whose Tag is the same instance.
        /// </summary>
        private TreeListNode findObjectNode(ConsolidateObject obj, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag == obj)
                {
                    return node;
                }

                TreeListNode found = findObjectNode(obj, node.Nodes);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// An existing FirstObject decides alone through its HasError. Without one, the not-exists
        /// error counts, and only with traceParent does the check climb to the parent. For example,
        /// a node with no first side and no error of its own whose parent's first side has an error
        /// returns true when tracing and false when not.
        /// </summary>
        private bool hasErrorFirst(ConsolidateObject obj, bool traceParent)
        {
            if (obj.FirstObject != null)
            {
                return obj.FirstObject.HasError;
            }

            if (obj.HasErrorNotExists)
            {
                return true;
            }

            // Parent is cast with as, so the recursion expects every ancestor to be a
            // ConsolidateObject.
            if (obj.Parent != null && traceParent)
            {
                return hasErrorFirst(obj.Parent as ConsolidateObject, true);
            }

            return false;
        }

        /// <summary>
        /// Mirrors hasErrorFirst for the second side.
        /// </summary>
        private bool hasErrorSecond(ConsolidateObject obj, bool traceParent)
        {
            if (obj.SecondObject != null)
            {
                return obj.SecondObject.HasError;
            }

            if (obj.HasErrorNotExists)
            {
                return true;
            }

            if (obj.Parent != null && traceParent)
            {
                return hasErrorSecond(obj.Parent as ConsolidateObject, true);
            }
            return false;
        }

        /// <summary>
        /// Follows the same order as hasErrorFirst but always climbs to the parent, so the text of
        /// an inherited error is found for the root. It is only called after hasErrorFirst has
        /// returned true.
        /// </summary>
        private string getErrorFirst(ConsolidateObject obj)
        {
            if (obj.FirstObject != null)
            {
                return obj.FirstObject.ErrorText;
            }

            if (obj.HasErrorNotExists)
            {
                return obj.ErrorIfNotExistsText;
            }

            if (obj.Parent != null)
            {
                return getErrorFirst(obj.Parent as ConsolidateObject);
            }
            return string.Empty;
        }

        /// <summary>
        /// Second-side counterpart of getErrorFirst.
        /// </summary>
        private string getErrorSecond(ConsolidateObject obj)
        {
            if (obj.SecondObject != null)
            {
                return obj.SecondObject.ErrorText;
            }

            if (obj.HasErrorNotExists)
            {
                return obj.ErrorIfNotExistsText;
            }

            if (obj.Parent != null)
            {
                return getErrorSecond(obj.Parent as ConsolidateObject);
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the warnings with newlines; the custom cell drawing shows only the text before the
        /// first newline.
        /// </summary>
        private string getWarnings(IBrowsableObject obj)
        {
            string rslt = string.Empty;
            if (obj.HasWarnings)
            {
                // An encrypted object that offers OpenWithPassword gets a hint as the first line,
                // ahead of its own warnings.
                if (obj.IsEncrypt && (obj.Actions & ObjectAction.OpenWithPassword) != 0)
                {
                    rslt = "Please, select 'Open With Password' option from context menu to open this package";
                }

                foreach (string s in obj.Warnings)
                {
                    if (rslt != string.Empty)
                    {
                        rslt += "\n"; 
                    }
                    rslt += s;
                }

            }
            return rslt;
        }

        /// <summary>
        /// An object can be compared only if its result is not NonComparable and neither side has
        /// an error, including errors inherited from ancestors.
        /// </summary>
        private bool canCompare(ConsolidateObject obj)
        {
            return obj.CompareResult != PL.Enumerators.CompareResult.NonComparable && !hasErrorFirst(obj, true) && !hasErrorSecond(obj, true);  
        }

        /// <summary>
        /// Falls back to the NonComparable image when comparing is turned off or canCompare fails;
        /// otherwise the image matches the object's own result.
        /// </summary>
        private Image getCompareIcon(ConsolidateObject obj)
        {
            if (!m_compareNeed || !canCompare(obj))
            {
                return Settings.Images.GetCompareImage(CompareResult.NonComparable);
            }
            else
            {
                return Settings.Images.GetCompareImage(obj.CompareResult);
            }
        }

        /// <summary>
        /// Rebuilds the context menu for one side of the clicked object. Null leaves it empty, and
        /// each action flag present in Actions adds its button, enabled according to
        /// ValidateAction.
        /// </summary>
        private void invalidatePopup(IBrowsableObject obj)
        {
            m_popupMenu.ItemLinks.Clear();
            if (obj == null)
            {
                return;
            }
            if (((uint)obj.Actions & (uint)ObjectAction.OpenWithPassword) > 0)
            {
                m_popupMenu.AddItem(m_btnOpenWithPassword);
                m_btnOpenWithPassword.Enabled = obj.ValidateAction(ObjectAction.OpenWithPassword);
            }
            if (((uint)obj.Actions & (uint)ObjectAction.Refresh) > 0)
            {
                m_popupMenu.AddItem(m_btnRefresh);
                m_btnRefresh.Enabled = obj.ValidateAction(ObjectAction.Refresh);
            }
        }

        /// <summary>
        /// The int is the hash code posted by m_toolsManager_ItemClick, matched against each
        /// button's hash. The action goes to the side chosen by PropertyObject, which is the
        /// focused value column at the time of the call.
        /// </summary>
        private void executeMenuItem(int item)
        {
            if (item == this.m_btnOpenWithPassword.GetHashCode())
            {
                OnObjectActionClick(new ObjectActionEventArgs(PropertyObject,ObjectAction.OpenWithPassword));
            }
            else if (item == this.m_btnRefresh.GetHashCode())
            {
                OnObjectActionClick(new ObjectActionEventArgs(PropertyObject,ObjectAction.Refresh));
            }
        }

		/// <summary>
		/// Draws the expand image centred in the button bounds at its natural size; for example,
		/// bounds 18 high and an image 9 high give Y += 4 (integer division) and a height of 9.
		/// </summary>
		private void m_tree_CustomDrawNodeButton(object sender, CustomDrawNodeButtonEventArgs e)
		{
            Image img = Settings.Images.GetExpandImage(e.Expanded);
            Rectangle rc = e.Bounds;
            if (rc.Height > img.Height)
            {
                rc.Y += (rc.Height - img.Height) / 2;
                rc.Height = img.Height;
            }
            if (rc.Width > img.Width)
            {
                rc.X += (rc.Width - img.Width) / 2;
                rc.Width = img.Width;
            }
            e.Graphics.DrawImage(img, rc);
            // Handled stops the tree from also drawing its own button.
            e.Handled = true;
		}

		/// <summary>
		/// Every node gets the height of the letter A in the tree font plus 7 pixels, so a 13-pixel
		/// text height gives 20-pixel rows.
		/// </summary>
		private void m_tree_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
		{
			Graphics g = m_tree.CreateGraphics();

			SizeF size = g.MeasureString("A", m_tree.Font);
			e.NodeHeight = (int)(size.Height) + 7;
		}

		/// <summary>
		/// Decides a state for each value cell of a ConsolidateObject node. Only Error and Warning
		/// are fully drawn here, with an icon and text; Disabled just changes the back colour and
		/// leaves drawing to the tree.
		/// </summary>
		private void m_tree_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			e.Handled = false;

			if (e.Node.Tag != null && e.Node.Tag is ConsolidateObject)
			{
                ConsolidateObject obj = (ConsolidateObject)e.Node.Tag;
				if (e.Column == m_columnValueFirst || e.Column == m_columnValueSecond)
				{
					string state = string.Empty;
					
					if (e.Column == m_columnValueFirst)
					{
                        if (obj == m_root && hasErrorFirst(obj, true))
                        {

                            state = "Error";
                        }
                        else if (obj != m_root && hasErrorFirst(obj, false))
                        {

                            state = "Error";
                        }
                        else if (obj != m_root && hasErrorFirst(obj, true))
                        {
                            // A non-root node with no error of its own but an error further up is
                            // shown as Disabled rather than Error.
                            state = "Disabled";
                        }
                        else if (obj.FirstObject != null && obj.FirstObject.HasWarnings)
                        {
                            state = "Warning";
                        }
					}
					else if (e.Column == m_columnValueSecond)
					{
                        if (obj == m_root && hasErrorSecond(obj, true))
                        {

                            state = "Error";
                        }
                        else if (obj != m_root && hasErrorSecond(obj, false))
                        {
                            state = "Error";
                        }
                        else if (obj != m_root && hasErrorSecond(obj, true))
                        {
                            state = "Disabled";
                        }
                        else if (obj.SecondObject != null && obj.SecondObject.HasWarnings)
						{
							state = "Warning";
						}
					}

					// The Disabled colour is skipped on the focused row, so the focus highlight
					// stays visible.
					if (e.Node != m_tree.FocusedNode)
					{
						switch (state)
						{
						case "Error":
							break;
						case "Disabled":
                            e.Appearance.BackColor = Color.Gainsboro;
							break;
						case "Warning":
                            break;
						}
					}

                    // Encrypted sides with warnings get the Encrypt icon instead of the Warning
                    // icon.
                    Bitmap img = null;
					if (state == "Error")
					{
						img = Settings.Images.GetStateImage(ImageListContainer.StateImages.Error);
					}
					else if (state == "Warning")
					{
                        if (e.Column == m_columnValueSecond && obj.SecondObject != null && obj.SecondObject.IsEncrypt)
                        {
                            img = Settings.Images.GetStateImage(ImageListContainer.StateImages.Encrypt);
                        }
                        else if (e.Column == m_columnValueFirst && obj.FirstObject != null && obj.FirstObject.IsEncrypt)
                        {
                            img = Settings.Images.GetStateImage(ImageListContainer.StateImages.Encrypt);
                        }
						else
						{
							img = Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning);
						}
					}

					// The cell is split into a square icon area as wide as the cell is high,
					// followed by the text area in the remaining width.
					if (img != null)
					{
						Rectangle imgRect = e.Bounds;
						imgRect.Width = imgRect.Height;

						Rectangle txtRect = e.Bounds;
						txtRect.Width = e.Bounds.Width - imgRect.Width;
						txtRect.X += imgRect.Width;

						// The whole cell is filled first because Handled = true below suppresses
						// the tree's own background drawing.
						e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), e.Bounds);

						// The icon is capped at 16x16 and centred in the square; a 20-pixel cell
						// gives a 16-pixel icon moved 2 pixels right and down.
						if (imgRect.Height > 16)
						{
							imgRect.Y += (imgRect.Height - 16) / 2;
							imgRect.Height = 16;
						}
						if (imgRect.Width > 16)
						{
							imgRect.X += (imgRect.Width - 16) / 2;
							imgRect.Width = 16;
						}
						e.Graphics.DrawImage(img, imgRect);

						// Draw text
						// ==============================================
						string txt = e.CellText;
                        // Only the text before the first newline is drawn, which for joined
                        // warnings is the first warning.
                        if( e.CellText.IndexOf('\n') < 0 )
                        {
                            txt = e.CellText;
                        }
                        else
                        {
                            txt = e.CellText.Substring(0,e.CellText.IndexOf('\n'));
                        }
                        SizeF txtSize = e.Graphics.MeasureString(txt, e.Appearance.GetFont());
                        if( txtSize.Width > txtRect.Width )
                        {
                            // Characters are removed one at a time and measured with the ellipsis
                            // added until the text fits. If every character has to go, nothing is
                            // drawn rather than a bare ellipsis.
                            while (txt.Length > 0 && txtSize.Width > txtRect.Width)
                            {
                                txt = txt.Substring(0, txt.Length - 1);
                                txtSize = e.Graphics.MeasureString(txt + '…', e.Appearance.GetFont());
                            }
                            if (txt.Length > 0)
                            {
                                txt = txt + '…';
                            }
                        }

                        // The text rectangle is shrunk to the measured height and centred
                        // vertically in the cell.
                        if (txtSize.Height < txtRect.Height)
                        {
                            txtRect.Y += (int)((txtRect.Height - txtSize.Height) / 2);
                            txtRect.Height = (int)(txtSize.Height);
                        }
						e.Graphics.DrawString(txt, e.Appearance.GetFont(), e.Appearance.GetForeBrush(e.Cache), txtRect);

						// A focused cell gets a 50% hatched frame in the fore and back colours,
						// one pixel inside the bounds.
						if (e.Focused)
						{
							Rectangle r = e.Bounds;
							r.Width -= 1;
							r.Height -= 1;
							e.Graphics.DrawRectangle(new Pen(new HatchBrush(HatchStyle.Percent50, e.Appearance.ForeColor, e.Appearance.BackColor), 1), r);
						}

						e.Handled = true;
					}
				}
			}
		}

        /// <summary>
        /// Every focus move is reported as an active-object change, including those caused by
        /// setting ActiveObject or rebuilding the tree.
        /// </summary>
        private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            OnActiveObjectChanged(EventArgs.Empty);
        }

        private void m_tree_DoubleClick(object sender, EventArgs e)
        {
            // Hit testing uses the current cursor position, so double clicks on empty space or
            // headers raise nothing.
            TreeListHitInfo info = m_tree.CalcHitInfo(m_tree.PointToClient(Cursor.Position));
            if (info.Node != null )
            {
                OnActiveObjectDoubleClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Value cells of objects whose ViewerType is not Default get the button editor; its text
        /// box is hidden, leaving only the button.
        /// </summary>
        private void m_tree_GetCustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            ConsolidateObject obj = e.Node.Tag as ConsolidateObject;
            if (obj != null)
            {
                if (e.Column == m_columnValueFirst || e.Column == m_columnValueSecond)
                {
                    if (obj.ViewerType != PL.Enumerators.ViewerType.Default)
                    {
                        e.RepositoryItem = m_editCustom;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the viewer dialog for the active object, modal to the owning form, with both
        /// sides' ItemData as text (empty where a side or its data is missing).
        /// </summary>
        private void m_editCustom_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ConsolidateObject obj = ActiveObject;
            
            if (obj != null && obj.ViewerType != PL.Enumerators.ViewerType.Default)
            {
                try
                {
                    ViewerForm form = new ViewerForm();
                    form.ViewerType = obj.ViewerType;
                    form.SetText(obj.FirstObject == null || obj.FirstObject.ItemData == null ? string.Empty : obj.FirstObject.ItemData.ToString(), obj.SecondObject == null || obj.SecondObject.ItemData == null ? string.Empty : obj.SecondObject.ItemData.ToString());
                    form.SetTitles(m_columnValueFirst.Caption, m_columnValueSecond.Caption);
                    form.Text = obj.Caption;
                    form.ShowDialog(this.FindForm());
                }
                catch (Exception ex)
                {
                    // Failures while opening the viewer are shown to the user and logged instead
                    // of propagating.
                    MessageBox.Show(this, ex.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Settings.LoggerWrite(ex.Message,SeverityLevels.Error);
                }
            }
        }

        /// <summary>
        /// Every editor is cancelled unless the active object has a side whose ViewerType is not
        /// Default, so ordinary values can never be edited.
        /// </summary>
        private void m_tree_ShowingEditor(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ConsolidateObject obj = ActiveObject;
            if (obj != null)
            {
                if (obj.FirstObject != null && obj.FirstObject.ViewerType != PL.Enumerators.ViewerType.Default ||
                    obj.SecondObject != null && obj.SecondObject.ViewerType != PL.Enumerators.ViewerType.Default)
                {
                    e.Cancel = false;
                }
            }
        }

        private void m_tree_MouseDown(object sender, MouseEventArgs e)
        {
            // The tree takes keyboard focus on any button press before the hit test.
            m_tree.Focus();

            TreeListHitInfo info = m_tree.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            // A press outside any node clears the menu, so the context menu has no items there.
            if (info.Node == null)
            {
                invalidatePopup(null);
                return;
            }

            // Focusing the node and column here, before the context menu appears, is what lets
            // PropertyObject and executeMenuItem later pick the same side whose actions the menu
            // lists.
            m_tree.FocusedNode = info.Node;
            if ((info.Column == m_columnValueFirst))
            {
                m_tree.FocusedColumn = info.Column;
                invalidatePopup(ActiveObject != null ? ActiveObject.FirstObject : null);
            }
            else if (info.Column == m_columnValueSecond)
            {
                m_tree.FocusedColumn = info.Column;
                invalidatePopup(ActiveObject != null ? ActiveObject.SecondObject : null);
            }
            else
            {
                invalidatePopup(null);
            }
        }

        /// <summary>
        /// Does not run the action directly: it posts the clicked item's hash code to this
        /// control's handle, and WndProc hands it to executeMenuItem.
        /// </summary>
        private void m_toolsManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            BaseForm.PostMessage(this.Handle, 0x8001, (uint)e.Item.GetHashCode(), 0);
        }

        /// <summary>
        /// Intercepts the same message id that m_toolsManager_ItemClick posts; all other messages
        /// go to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x8001)
            {
                executeMenuItem(m.WParam.ToInt32());
            }
            else
            {
                base.WndProc(ref m);
            }
        }

	}
}
