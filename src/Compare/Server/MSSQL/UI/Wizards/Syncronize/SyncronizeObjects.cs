/*
 * Builds and shows the objects to be synchronized, one tree row each, with a state icon, object
 * caption, type, action and message. On entry with Next, it asks SyncManager for the objects given
 * the root, direction and options. Each object is wrapped in a SyncronizeObject with sync and
 * rollback types and a validation state, stored in wizard.Params.SyncObjects, and then drawn into
 * the tree from that list. While loading, the wizard is locked and IsValid reports false. Next
 * jumps to the "Script" step, asking first when the combined state is Error, and the detail link
 * jumps to "Errors" with the focused object set as Params.ActiveObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

using PL = Quest.Compare.Server.MSSQL.PL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.SyncManager;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
    public class SyncronizeObjects : WizardControl
	{
		private DevExpress.XtraTreeList.TreeList m_tree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnAction;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnDescr;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnType;
		private System.Windows.Forms.CheckBox m_cbShowError;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_editImage;
        private LinkLabel m_lnkDetail;

        /// <summary>
        /// Set while this step itself calls SelectStep("Script") in OnDeselecting and
        /// SelectStep("Errors") in the detail-link handler, so a nested OnDeselecting call skips
        /// its handling block.
        /// </summary>
        private bool m_deselecting;
        /// <summary>
        /// Set only during the jump to the Errors step, so neither the error prompt nor IsValid can
        /// block that jump.
        /// </summary>
        private bool m_validateIgnore;
        /// <summary>
        /// Backing field of inProgress; writes go through that property so the wizard lock and the
        /// cursor follow the value.
        /// </summary>
        private bool m_inProgress;

        public SyncronizeObjects()
		{
			InitializeComponent();

            TreeHelper.ApplyStyle(m_tree, true);

            StepName = "Objects";
            Caption = Settings.GetResString("SynchronizeObjectsCaption");
            BannerCaption = Settings.GetResString("SynchronizeObjectsBannerCaption");
            BannerText =  Settings.GetResString("SynchronizeObjectsBannerText");

            HelpPageName = "/Server_Compare/Object_Synchronization_Preview.htm";

            m_lnkDetail.Text = Settings.GetResString("SynchronizeObjectsDetail");
            m_cbShowError.Text = Settings.GetResString("m_cbShowError");
        }

        protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_tree = new DevExpress.XtraTreeList.TreeList();
			this.m_columnIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_editImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.m_columnObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_cbShowError = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_lnkDetail = new LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editImage)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tree
			// 
			this.m_tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnIcon,
            this.m_columnObject,
            this.m_columnType,
            this.m_columnAction,
            this.m_columnDescr});
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tree.Location = new System.Drawing.Point(11, 0);
			this.m_tree.Name = "m_tree";
			this.m_tree.OptionsView.ShowRoot = false;
			this.m_tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editImage});
			this.m_tree.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
			this.m_tree.Size = new System.Drawing.Size(506, 228);
			this.m_tree.TabIndex = 0;
			this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
			this.m_tree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
			this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
			// 
			// m_columnIcon
			// 
			this.m_columnIcon.ColumnEdit = this.m_editImage;
			this.m_columnIcon.FieldName = "treeListColumn1";
			this.m_columnIcon.MinWidth = 22;
			this.m_columnIcon.Name = "m_columnIcon";
			this.m_columnIcon.OptionsColumn.AllowSize = false;
			this.m_columnIcon.OptionsColumn.FixedWidth = true;
			this.m_columnIcon.Visible = true;
			this.m_columnIcon.VisibleIndex = 0;
			this.m_columnIcon.Width = 22;
			// 
			// m_editImage
			// 
			this.m_editImage.Name = "m_editImage";
			this.m_editImage.ReadOnly = true;
			// 
			// m_columnObject
			// 
			this.m_columnObject.Caption = "Object";
			this.m_columnObject.FieldName = "treeListColumn1";
			this.m_columnObject.Name = "m_columnObject";
			this.m_columnObject.Visible = true;
			this.m_columnObject.VisibleIndex = 1;
			this.m_columnObject.Width = 133;
			// 
			// m_columnType
			// 
			this.m_columnType.Caption = "Type";
			this.m_columnType.FieldName = "treeListColumn1";
			this.m_columnType.Name = "m_columnType";
			this.m_columnType.Visible = true;
			this.m_columnType.VisibleIndex = 2;
			// 
			// m_columnAction
			// 
			this.m_columnAction.Caption = "Action";
			this.m_columnAction.FieldName = "treeListColumn1";
			this.m_columnAction.Name = "m_columnAction";
			this.m_columnAction.Visible = true;
			this.m_columnAction.VisibleIndex = 3;
			this.m_columnAction.Width = 80;
			// 
			// m_columnDescr
			// 
			this.m_columnDescr.Caption = "Message";
			this.m_columnDescr.FieldName = "treeListColumn1";
			this.m_columnDescr.Name = "m_columnDescr";
			this.m_columnDescr.Visible = true;
			this.m_columnDescr.VisibleIndex = 4;
			this.m_columnDescr.Width = 107;
			// 
			// m_cbShowError
			// 
			this.m_cbShowError.Location = new System.Drawing.Point(0, 8);
			this.m_cbShowError.Name = "m_cbShowError";
			this.m_cbShowError.Size = new System.Drawing.Size(308, 20);
			this.m_cbShowError.TabIndex = 1;
			this.m_cbShowError.Text = "Show only errors and warnings";
			this.m_cbShowError.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.m_cbShowError.Click += new System.EventHandler(this.m_cbShowError_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_lnkDetail,
            this.m_cbShowError});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(11, 228);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(506, 28);
			this.panel1.TabIndex = 2;
			// 
			// m_lnkDetail
			// 
			this.m_lnkDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lnkDetail.Location = new System.Drawing.Point(336, 8);
			this.m_lnkDetail.Name = "m_lnkDetail";
			this.m_lnkDetail.Size = new System.Drawing.Size(168, 23);
			this.m_lnkDetail.TabIndex = 2;
			this.m_lnkDetail.TabStop = true;
			this.m_lnkDetail.Text = "Show details >>";
            this.m_lnkDetail.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lnkDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkDetail_LinkClicked);
			// 
			// SyncronizeObjects
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_tree,
            this.panel1});
			this.Name = "SyncronizeObjects";
			this.Padding = new System.Windows.Forms.Padding(11, 0, 11, 0);
			this.Size = new System.Drawing.Size(528, 256);
			((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editImage)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Events

        public override void OnFirstSelect()
        {
            // Index 2 of the banner list is used for this step.
            TopBanner = wizard.TopBannerList.Images[2];
        }

        public override void OnSelected(WizardControlEventArgs e)
        {
            // Only a forward entry rebuilds the list; coming Back from a later step keeps the
            // current objects and tree.
            if (e.Direction == WizardDirection.Next)
            {
                if (m_tree.Nodes.Count > 0)
                {
                    m_tree.BeginUpdate();
                    m_tree.ClearNodes();
                    m_tree.EndUpdate();
                }

                wizard.Refresh();
                this.loadSyncObjects();
            }

            // Finish is enabled from IsValid, which by this point returns false only if a load is
            // still marked in progress.
            wizard.SetButtonEnabled(WizardButtonType.Finish, this.IsValid(ValidationMode.Manual));
        }

        public override void OnDeselecting(WizardControlEventArgs e)
        {
            // Only a forward move that is not nested is handled here; Back moves pass through
            // untouched.
            if (!m_deselecting && e.Direction == WizardDirection.Next)
            {
                // The prompt appears when the combined state is Error, which includes an empty
                // object list; any answer but Yes cancels the move.
                if (!m_validateIgnore && this.commonState == PL.Enumerators.ObjectState.Error)
                {
                    // The resource string stores line breaks as a backslash followed by n, and
                    // these are turned into real newlines here.
                    string message = Settings.GetResString("SynchronizeObjectsQueryNext").Replace(@"\n", "\n");
                    if (MessageBox.Show(this, message, Settings.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                m_deselecting = true;
                try
                {
                    // The step change is made here by name, and the default move is cancelled in
                    // finally whether or not SelectStep throws.
                    wizard.SelectStep("Script");
                }
                finally
                {
                    e.Cancel = true;
                    m_deselecting = false;
                }
            }
        }

        public override bool IsValid(ValidationMode mode)
        {
            // Returns true when validation is ignored or Params is absent; otherwise it returns
            // false only while a load runs.
            if (m_validateIgnore)
                return true;

            if (this.wizard.Params == null)
                return true;

            if (this.inProgress)
                return false;

            return true;
        }

        #endregion

        #region Properties

        private PL.Enumerators.ObjectState commonState
        {
            get
            {
                // An empty list counts as Error. Otherwise the first Error returns at once, any
                // Warning gives Warning, and all others give Success: for example, Success,
                // Warning, Success yields Warning.
                if (this.wizard.Params.SyncObjects.Count == 0)
                    return PL.Enumerators.ObjectState.Error;

                bool warning = false;

                foreach (SyncronizeObject item in this.wizard.Params.SyncObjects)
                {
                    if (item.State.ResultState == PL.Enumerators.ObjectState.Error)
                        return PL.Enumerators.ObjectState.Error;

                    if (item.State.ResultState == PL.Enumerators.ObjectState.Warning)
                        warning = true;
                }

                return warning ? PL.Enumerators.ObjectState.Warning : PL.Enumerators.ObjectState.Success;
            }
        }

        private bool inProgress
        {
            get { return this.m_inProgress; }
            set
            {
                this.m_inProgress = value;

                // True locks the wizard and shows a wait cursor, and false undoes both; OnChanged
                // is raised on every set.
                if (this.m_inProgress)
                {
                    this.wizard.LockWizard();
                    this.wizard.Cursor = Cursors.WaitCursor;
                }
                else
                {
                    this.wizard.UnlockWizard();
                    this.wizard.Cursor = Cursors.Default;
                }

                this.OnChanged(new WizardControlEventArgs(this));
            }
        }

        private SyncronizeWizard wizard
        {
            get { return this.WizardForm as SyncronizeWizard; }
        }

        #endregion

        #region Functions

        private void loadTreeNodes()
        {
            try
            {
                m_tree.BeginUpdate();

                try
                {
                    m_tree.Nodes.Clear();

                    TreeListNode node;
                    string type;
                    foreach (SyncronizeObject item in this.wizard.Params.SyncObjects)
                    {
                        // With the checkbox set, Inform and Success rows are skipped, so only
                        // Error, Warning and any other states remain.
                        if (this.m_cbShowError.Checked && (item.State.ResultState == PL.Enumerators.ObjectState.Inform || item.State.ResultState == PL.Enumerators.ObjectState.Success))
                            continue;

                        node = m_tree.AppendNode(null, null);

                        // The type column shows the master object's caption when there is a master
                        // object, and otherwise the object's own type.
                        if (item.SyncObject.MasterObject != null)
                            type = item.SyncObject.MasterObject.Caption;
                        else
                            type = item.SyncObject.Type;

                        switch (item.State.ResultState)
                        {
                            case PL.Enumerators.ObjectState.Error:
                                node.SetValue(m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
                                break;
                            case PL.Enumerators.ObjectState.Warning:
                                node.SetValue(m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
                                break;
                            // Inform and any state other than Error or Warning get the Success
                            // icon.
                            default:
                                node.SetValue(m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Success));
                                break;
                        }

                        node.SetValue(m_columnObject, item.SyncObject.Caption);
                        node.SetValue(m_columnType, type);
                        node.SetValue(m_columnAction, item.SyncType.ToString());
                        
                        // Messages of 256 characters or more are cut. A 300-character message
                        // shows its first 256 characters plus "...", and a message of exactly 256
                        // characters also gains "...".
                        if (item.State.ToString().Length < 256)
                            node.SetValue(m_columnDescr, item.State.ToString());
                        else
                            node.SetValue(m_columnDescr, item.State.ToString().Substring(0,256) + "...");
                        
                        // Tag links the row to its SyncronizeObject, which invalidateButtons and
                        // the detail link read back.
                        node.Tag = item;
                    }
                }
                finally
                {
                    m_tree.EndUpdate();
                }
            }
            catch { }

            this.invalidateButtons();
        }

        private void loadSyncObjects()
        {
            // inProgress locks the wizard for the duration of the load, and the finally block
            // unlocks it even if SyncManager throws.
            this.inProgress = true;
            try
            {
                // The list is rebuilt from scratch on every load, so earlier results do not carry
                // over.
                this.wizard.Params.SyncObjects.Clear();

                ConsolidateObject[] objects = SyncManager.GetSynchronizeObjects(this.wizard.Params.Root, this.wizard.Params.Direction, this.wizard.Params.SyncOptions);
                SyncronizeObject syncObject;

                foreach (ConsolidateObject item in objects)
                {
                    syncObject = new SyncronizeObject();

                    syncObject.SyncObject = item;
                    syncObject.SyncType = SyncManager.GetSyncronizeType(item, this.wizard.Params.Direction);
                    syncObject.BackType = SyncManager.GetRollbackType(item, this.wizard.Params.Direction);
                    // Validation receives the whole objects array along with the item and writes
                    // its result into syncObject.State.
                    SyncManager.ValidateToSynchronize(objects, item, this.wizard.Params.Direction, this.wizard.Params.SyncOptions, syncObject.State);

                    wizard.Params.SyncObjects.Add(syncObject);
                }

                this.loadTreeNodes();
            }
            finally
            {
                this.inProgress = false;
            }
        }

        private void invalidateButtons()
        {
            // The detail link is disabled when no row is focused or the focused row has no Tag.
            if (m_tree.FocusedNode == null || m_tree.FocusedNode.Tag == null)
            {
                m_lnkDetail.Enabled = false;
                return;
            }

            SyncronizeObject syncObj = m_tree.FocusedNode.Tag as SyncronizeObject;

            // Details are offered only for rows whose state is not Success.
            m_lnkDetail.Enabled = (syncObj.State.ResultState != PL.Enumerators.ObjectState.Success);
        }

        #endregion

        #region Handlers

        private void m_cbShowError_Click(object sender, EventArgs e)
        {
            this.loadTreeNodes();
        }

        private void m_tree_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
        {
            // The handler unsubscribes itself, so measuring happens once, and the resulting
            // RowHeight then applies to all rows.
            m_tree.CalcNodeHeight -= new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
            Graphics g = m_tree.CreateGraphics();
            SizeF sz = g.MeasureString("A", m_tree.Font);

            // Row height is one text line plus 7 pixels: a measured height of 13.6 truncates to
            // 13, which gives 20.
            int heigth = (int)sz.Height + 7;

            m_tree.RowHeight = heigth;
            e.NodeHeight = heigth;
        }

        private void m_lnkDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both flags stay set only for the SelectStep call, so the jump to Errors skips the
            // error prompt and passes IsValid.
            m_deselecting     = true;
            m_validateIgnore  = true;

            try
            {
                // With no focused row, ActiveObject is cleared, so it holds null when the Errors
                // step is selected.
                if (m_tree.FocusedNode == null)
                    this.wizard.Params.ActiveObject = null;
                else
                    this.wizard.Params.ActiveObject = m_tree.FocusedNode.Tag as SyncronizeObject;

                this.wizard.SelectStep("Errors");
            }
            finally
            {
                m_deselecting    = false;
                m_validateIgnore = false;
            }
        }

        private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            this.invalidateButtons();
        }

        #endregion
    }
}
