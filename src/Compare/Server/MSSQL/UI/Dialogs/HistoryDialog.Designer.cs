namespace Quest.Compare.Server.MSSQL.UI.Dialogs {
    partial class HistoryDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryDialog));
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_pnlActions = new System.Windows.Forms.Panel();
            this.m_btnClear = new System.Windows.Forms.Button();
            this.m_btnSyncLog = new System.Windows.Forms.Button();
            this.m_btnBackScript = new System.Windows.Forms.Button();
            this.m_btnSyncScript = new System.Windows.Forms.Button();
            this.m_tree = new DevExpress.XtraTreeList.TreeList();
            this.m_columnDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_columnFromServer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_columnToServer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel1.SuspendLayout();
            this.m_pnlActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_btnClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_pnlActions
            // 
            this.m_pnlActions.Controls.Add(this.m_btnClear);
            this.m_pnlActions.Controls.Add(this.m_btnSyncLog);
            this.m_pnlActions.Controls.Add(this.m_btnBackScript);
            this.m_pnlActions.Controls.Add(this.m_btnSyncScript);
            resources.ApplyResources(this.m_pnlActions, "m_pnlActions");
            this.m_pnlActions.Name = "m_pnlActions";
            // 
            // m_btnClear
            // 
            resources.ApplyResources(this.m_btnClear, "m_btnClear");
            this.m_btnClear.Name = "m_btnClear";
            this.m_btnClear.Click += new System.EventHandler(this.m_btnClear_Click);
            // 
            // m_btnSyncLog
            // 
            resources.ApplyResources(this.m_btnSyncLog, "m_btnSyncLog");
            this.m_btnSyncLog.Name = "m_btnSyncLog";
            this.m_btnSyncLog.Click += new System.EventHandler(this.m_btnSyncLog_Click);
            // 
            // m_btnBackScript
            // 
            resources.ApplyResources(this.m_btnBackScript, "m_btnBackScript");
            this.m_btnBackScript.Name = "m_btnBackScript";
            this.m_btnBackScript.Click += new System.EventHandler(this.m_btnView_Click);
            // 
            // m_btnSyncScript
            // 
            resources.ApplyResources(this.m_btnSyncScript, "m_btnSyncScript");
            this.m_btnSyncScript.Name = "m_btnSyncScript";
            this.m_btnSyncScript.Click += new System.EventHandler(this.m_btnView_Click);
            // 
            // m_tree
            // 
            this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnDate,
            this.m_columnFromServer,
            this.m_columnToServer});
            resources.ApplyResources(this.m_tree, "m_tree");
            this.m_tree.Name = "m_tree";
            this.m_tree.OptionsMenu.EnableColumnMenu = false;
            this.m_tree.OptionsMenu.EnableFooterMenu = false;
            this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
            // 
            // m_columnDate
            // 
            resources.ApplyResources(this.m_columnDate, "m_columnDate");
            this.m_columnDate.FieldName = "treeListColumn1";
            this.m_columnDate.Name = "m_columnDate";
            this.m_columnDate.OptionsColumn.AllowEdit = false;
            this.m_columnDate.OptionsColumn.AllowFocus = false;
            this.m_columnDate.OptionsColumn.AllowMove = false;
            this.m_columnDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_columnDate.OptionsColumn.ReadOnly = true;
            this.m_columnDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_columnFromServer
            // 
            resources.ApplyResources(this.m_columnFromServer, "m_columnFromServer");
            this.m_columnFromServer.FieldName = "treeListColumn1";
            this.m_columnFromServer.Name = "m_columnFromServer";
            // 
            // m_columnToServer
            // 
            resources.ApplyResources(this.m_columnToServer, "m_columnToServer");
            this.m_columnToServer.FieldName = "treeListColumn1";
            this.m_columnToServer.Name = "m_columnToServer";
            // 
            // HistoryDialog
            // 
            this.AcceptButton = this.m_btnClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_tree);
            this.Controls.Add(this.m_pnlActions);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HistoryDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.HistoryDialog_Load);
            this.panel1.ResumeLayout(false);
            this.m_pnlActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel m_pnlActions;
        private System.Windows.Forms.Button m_btnClear;
        private System.Windows.Forms.Button m_btnSyncLog;
        private System.Windows.Forms.Button m_btnBackScript;
        private System.Windows.Forms.Button m_btnSyncScript;
        private DevExpress.XtraTreeList.TreeList m_tree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnFromServer;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnToServer;
    }
}
