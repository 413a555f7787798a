namespace Quest.Compare.Server.MSSQL.UI
{
    partial class BrowsePropertiesControl
    {
        private DevExpress.XtraTreeList.TreeList m_tree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObjectName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnValueFirst;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnValueSecond;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnCompareResult;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_editCompareResult;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_editCustom;
        private DevExpress.XtraBars.PopupMenu m_popupMenu;
        private DevExpress.XtraBars.BarManager m_toolsManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem m_btnOpenWithPassword;
        private DevExpress.XtraBars.BarButtonItem m_btnRefresh;
        private System.Windows.Forms.ImageList m_imageListPopUp;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowsePropertiesControl));
            this.m_tree = new DevExpress.XtraTreeList.TreeList();
            this.m_columnObjectName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_columnValueFirst = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_columnCompareResult = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_editCompareResult = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.m_columnValueSecond = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_toolsManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_imageListPopUp = new System.Windows.Forms.ImageList(this.components);
            this.m_btnOpenWithPassword = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.m_editCustom = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.m_popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCompareResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_toolsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tree
            // 
            this.m_tree.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_tree.Appearance.FocusedCell.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_tree.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_tree.Appearance.FocusedCell.Options.UseForeColor = true;
            this.m_tree.Appearance.FooterPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_tree.Appearance.FooterPanel.Options.UseFont = true;
            this.m_tree.Appearance.FooterPanel.Options.UseTextOptions = true;
            this.m_tree.Appearance.FooterPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.m_tree.Appearance.HeaderPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_tree.Appearance.HeaderPanel.Options.UseFont = true;
            this.m_tree.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.m_tree.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_tree.Appearance.Row.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_tree.Appearance.Row.Options.UseFont = true;
            this.m_tree.Appearance.SelectedRow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_tree.Appearance.SelectedRow.Options.UseFont = true;
            this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnObjectName,
            this.m_columnValueFirst,
            this.m_columnCompareResult,
            this.m_columnValueSecond});
            this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tree.Location = new System.Drawing.Point(0, 0);
            this.m_tree.MenuManager = this.m_toolsManager;
            this.m_toolsManager.SetPopupContextMenu(this.m_tree, this.m_popupMenu);
            this.m_tree.Name = "m_tree";
            this.m_tree.BeginUnboundLoad();
            this.m_tree.AppendNode(new object[] {
            null,
            null,
            null,
            null}, -1);
            this.m_tree.AppendNode(new object[] {
            null,
            null,
            null,
            null}, 0);
            this.m_tree.AppendNode(new object[] {
            null,
            null,
            null,
            null}, 1);
            this.m_tree.AppendNode(new object[] {
            null,
            null,
            null,
            null}, -1);
            this.m_tree.AppendNode(new object[] {
            null,
            null,
            null,
            null}, -1);
            this.m_tree.EndUnboundLoad();
            this.m_tree.OptionsBehavior.AutoNodeHeight = false;
            this.m_tree.OptionsBehavior.AutoSelectAllInEditor = false;
            this.m_tree.OptionsBehavior.ExpandNodeOnDrag = false;
            this.m_tree.OptionsBehavior.MoveOnEdit = false;
            this.m_tree.OptionsMenu.EnableColumnMenu = false;
            this.m_tree.OptionsMenu.EnableFooterMenu = false;
            this.m_tree.OptionsView.ShowIndicator = false;
            this.m_tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editCompareResult,
            this.m_editCustom});
            this.m_tree.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.m_tree.Size = new System.Drawing.Size(616, 256);
            this.m_tree.TabIndex = 1;
            this.m_tree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
            this.m_tree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_tree_MouseDown);
            this.m_tree.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.m_tree_CustomDrawNodeCell);
            this.m_tree.GetCustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.m_tree_GetCustomNodeCellEdit);
            this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
            this.m_tree.CustomDrawNodeButton += new DevExpress.XtraTreeList.CustomDrawNodeButtonEventHandler(this.m_tree_CustomDrawNodeButton);
            this.m_tree.DoubleClick += new System.EventHandler(this.m_tree_DoubleClick);
            this.m_tree.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_tree_ShowingEditor);
            // 
            // m_columnObjectName
            // 
            this.m_columnObjectName.Caption = "Property";
            this.m_columnObjectName.FieldName = "Object";
            this.m_columnObjectName.MinWidth = 64;
            this.m_columnObjectName.Name = "m_columnObjectName";
            this.m_columnObjectName.OptionsColumn.AllowFocus = false;
            this.m_columnObjectName.OptionsColumn.AllowMove = false;
            this.m_columnObjectName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_columnObjectName.OptionsColumn.AllowSort = false;
            this.m_columnObjectName.OptionsColumn.ReadOnly = true;
            this.m_columnObjectName.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnObjectName.Visible = true;
            this.m_columnObjectName.VisibleIndex = 0;
            // 
            // m_columnValueFirst
            // 
            this.m_columnValueFirst.Caption = "Value1";
            this.m_columnValueFirst.FieldName = "Value1";
            this.m_columnValueFirst.Name = "m_columnValueFirst";
            this.m_columnValueFirst.OptionsColumn.AllowMove = false;
            this.m_columnValueFirst.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_columnValueFirst.OptionsColumn.AllowSort = false;
            this.m_columnValueFirst.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnValueFirst.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.None;
            this.m_columnValueFirst.Visible = true;
            this.m_columnValueFirst.VisibleIndex = 1;
            // 
            // m_columnCompareResult
            // 
            this.m_columnCompareResult.ColumnEdit = this.m_editCompareResult;
            this.m_columnCompareResult.Name = "m_columnCompareResult";
            this.m_columnCompareResult.OptionsColumn.AllowFocus = false;
            this.m_columnCompareResult.OptionsColumn.AllowMove = false;
            this.m_columnCompareResult.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_columnCompareResult.OptionsColumn.AllowSize = false;
            this.m_columnCompareResult.OptionsColumn.AllowSort = false;
            this.m_columnCompareResult.OptionsColumn.FixedWidth = true;
            this.m_columnCompareResult.OptionsColumn.ReadOnly = true;
            this.m_columnCompareResult.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnCompareResult.Visible = true;
            this.m_columnCompareResult.VisibleIndex = 2;
            this.m_columnCompareResult.Width = 20;
            // 
            // m_editCompareResult
            // 
            this.m_editCompareResult.AllowFocused = false;
            this.m_editCompareResult.Name = "m_editCompareResult";
            this.m_editCompareResult.ReadOnly = true;
            this.m_editCompareResult.ShowMenu = false;
            // 
            // m_columnValueSecond
            // 
            this.m_columnValueSecond.Caption = "Value2";
            this.m_columnValueSecond.FieldName = "Value2";
            this.m_columnValueSecond.Name = "m_columnValueSecond";
            this.m_columnValueSecond.OptionsColumn.AllowMove = false;
            this.m_columnValueSecond.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_columnValueSecond.OptionsColumn.AllowSort = false;
            this.m_columnValueSecond.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnValueSecond.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.None;
            this.m_columnValueSecond.Visible = true;
            this.m_columnValueSecond.VisibleIndex = 3;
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
            this.m_btnOpenWithPassword,
            this.m_btnRefresh});
            this.m_toolsManager.MaxItemId = 2;
            this.m_toolsManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_toolsManager_ItemClick);
            // 
            // m_imageListPopUp
            // 
            this.m_imageListPopUp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListPopUp.ImageStream")));
            this.m_imageListPopUp.TransparentColor = System.Drawing.Color.Teal;
            this.m_imageListPopUp.Images.SetKeyName(0, "");
            this.m_imageListPopUp.Images.SetKeyName(1, "");
            // 
            // m_btnOpenWithPassword
            // 
            this.m_btnOpenWithPassword.Caption = "Open With &Password";
            this.m_btnOpenWithPassword.Id = 0;
            this.m_btnOpenWithPassword.ImageIndex = 1;
            this.m_btnOpenWithPassword.Name = "m_btnOpenWithPassword";
            this.m_btnOpenWithPassword.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;
            // 
            // m_btnRefresh
            // 
            this.m_btnRefresh.Caption = "&Refresh";
            this.m_btnRefresh.Id = 1;
            this.m_btnRefresh.ImageIndex = 0;
            this.m_btnRefresh.Name = "m_btnRefresh";
            // 
            // m_editCustom
            // 
            this.m_editCustom.AutoHeight = false;
            this.m_editCustom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editCustom.Name = "m_editCustom";
            this.m_editCustom.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_editCustom.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editCustom_ButtonClick);
            // 
            // m_popupMenu
            // 
            this.m_popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnOpenWithPassword)});
            this.m_popupMenu.Manager = this.m_toolsManager;
            this.m_popupMenu.Name = "m_popupMenu";
            // 
            // BrowsePropertiesControl
            // 
            this.Controls.Add(this.m_tree);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BrowsePropertiesControl";
            this.Size = new System.Drawing.Size(616, 256);
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCompareResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_toolsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupMenu)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
