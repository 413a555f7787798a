namespace Quest.Compare.Server.MSSQL.UI
{
    partial class DetailAreaControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailAreaControl));
            this.m_imagesTools = new System.Windows.Forms.ImageList(this.components);
            this.m_properties = new BrowsePropertiesControl();
            this.m_messages = new BrowseMessagesControl();
            this.m_pnlDock = new System.Windows.Forms.Panel();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_dockManager = new DevExpress.XtraBars.Docking.DockManager();
            this.m_pnlWindows = new DevExpress.XtraBars.Docking.DockPanel();
            this.m_wndSync2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.m_pnlSync2 = new System.Windows.Forms.Panel();
            this.m_wndMessages = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.m_wndSync1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.m_pnlSync1 = new System.Windows.Forms.Panel();
            m_pnlDock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dockManager)).BeginInit();
            this.m_pnlWindows.SuspendLayout();
            this.m_wndSync2.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            this.m_wndMessages.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.m_wndSync1.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_imagesTools
            // 
            this.m_imagesTools.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesTools.ImageStream")));
            this.m_imagesTools.TransparentColor = System.Drawing.Color.Teal;
            this.m_imagesTools.Images.SetKeyName(0, "Messages");
            this.m_imagesTools.Images.SetKeyName(1, "ScriptTo1");
            this.m_imagesTools.Images.SetKeyName(2, "ScriptTo2");
            // 
            // m_properties
            // 
            this.m_properties.ActiveObject = null;
            this.m_properties.CompareNeed = true;
            this.m_properties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_properties.Filter = Quest.Compare.Server.MSSQL.PL.Enumerators.CompareResult.All;
            this.m_properties.Location = new System.Drawing.Point(3, 22);
            this.m_properties.Name = "m_properties";
            this.m_properties.RootObject = null;
            this.m_properties.Size = new System.Drawing.Size(618, 48);
            this.m_properties.TabIndex = 4;
            // 
            // m_messages
            // 
            this.m_messages.ActiveObject = null;
            this.m_messages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_messages.Location = new System.Drawing.Point(0, 0);
            this.m_messages.Name = "m_messages";
            this.m_messages.RootObject = null;
            this.m_messages.Size = new System.Drawing.Size(618, 149);
            this.m_messages.TabIndex = 0;
            // 
            // m_pnlDock
            // 
            this.m_pnlDock.Controls.Add(this.m_properties);
            this.m_pnlDock.Controls.Add(this.m_lblTitle);
            this.m_pnlDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_pnlDock.Location = new System.Drawing.Point(0, 0);
            this.m_pnlDock.Name = "m_pnlDock";
            this.m_pnlDock.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_pnlDock.Size = new System.Drawing.Size(624, 72);
            this.m_pnlDock.TabIndex = 5;
            this.m_pnlDock.Enter += new System.EventHandler(this.m_pnlDock_Enter);
            this.m_pnlDock.Leave += new System.EventHandler(this.m_pnlDock_Leave);
            this.m_pnlDock.Resize += new System.EventHandler(this.m_pnlDock_Resize);
            this.m_pnlDock.Paint += new System.Windows.Forms.PaintEventHandler(this.m_pnlDock_Paint);
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.m_lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblTitle.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_lblTitle.Location = new System.Drawing.Point(3, 2);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(618, 20);
            this.m_lblTitle.TabIndex = 2;
            this.m_lblTitle.Text = "Properties";
            this.m_lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblTitle.Click += new System.EventHandler(this.m_lblTitle_Click);
            this.m_lblTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.m_lblTitle_Paint);
            // 
            // m_dockManager
            // 
            this.m_dockManager.DockingOptions.CloseActiveTabOnly = false;
            this.m_dockManager.DockingOptions.FloatOnDblClick = false;
            this.m_dockManager.DockingOptions.ShowCloseButton = false;
            this.m_dockManager.DockingOptions.ShowMaximizeButton = false;
            this.m_dockManager.DockMode = DevExpress.XtraBars.Docking.Helpers.DockMode.Standard;
            this.m_dockManager.Form = this;
            this.m_dockManager.Images = this.m_imagesTools;
            this.m_dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.m_pnlWindows});
            this.m_dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // m_pnlWindows
            // 
            this.m_pnlWindows.ActiveChild = this.m_wndMessages;
            this.m_pnlWindows.Controls.Add(this.m_wndMessages);
            this.m_pnlWindows.Controls.Add(this.m_wndSync1);
            this.m_pnlWindows.Controls.Add(this.m_wndSync2);
            this.m_pnlWindows.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.m_pnlWindows.FloatVertical = true;
            this.m_pnlWindows.ID = new System.Guid("1846e6a8-6559-45a7-9a5b-4cd5df6e7e4c");
            this.m_pnlWindows.Location = new System.Drawing.Point(0, 72);
            this.m_pnlWindows.Name = "m_pnlWindows";
            this.m_pnlWindows.Options.AllowDockFill = false;
            this.m_pnlWindows.Options.AllowDockLeft = false;
            this.m_pnlWindows.Options.AllowDockRight = false;
            this.m_pnlWindows.Options.AllowDockTop = false;
            this.m_pnlWindows.Options.AllowFloating = false;
            this.m_pnlWindows.Options.FloatOnDblClick = false;
            this.m_pnlWindows.Options.ShowCloseButton = false;
            this.m_pnlWindows.Options.ShowMaximizeButton = false;
            this.m_pnlWindows.Size = new System.Drawing.Size(624, 200);
            this.m_pnlWindows.Tabbed = true;
            this.m_pnlWindows.Text = "panelContainer1";
            // 
            // m_wndSync2
            // 
            this.m_wndSync2.Controls.Add(this.controlContainer2);
            this.m_wndSync2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.m_wndSync2.ID = new System.Guid("66a2d5c0-0b67-4930-8f51-25abe8ddcb0a");
            this.m_wndSync2.ImageIndex = 2;
            this.m_wndSync2.Location = new System.Drawing.Point(3, 25);
            this.m_wndSync2.Name = "m_wndSync2";
            this.m_wndSync2.Options.AllowDockLeft = false;
            this.m_wndSync2.Options.AllowDockRight = false;
            this.m_wndSync2.Options.AllowDockTop = false;
            this.m_wndSync2.Options.AllowFloating = false;
            this.m_wndSync2.Options.FloatOnDblClick = false;
            this.m_wndSync2.Options.ShowCloseButton = false;
            this.m_wndSync2.Options.ShowMaximizeButton = false;
            this.m_wndSync2.Size = new System.Drawing.Size(618, 149);
            this.m_wndSync2.Text = "Sync 2";
            this.m_wndSync2.Click += new System.EventHandler(this.m_wndSync2_Click);
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.m_pnlSync2);
            this.controlContainer2.Location = new System.Drawing.Point(0, 0);
            this.controlContainer2.Name = "controlContainer2";
            this.controlContainer2.Size = new System.Drawing.Size(618, 149);
            this.controlContainer2.TabIndex = 0;
            // 
            // m_pnlSync2
            // 
            this.m_pnlSync2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlSync2.Location = new System.Drawing.Point(0, 0);
            this.m_pnlSync2.Name = "m_pnlSync2";
            this.m_pnlSync2.Size = new System.Drawing.Size(618, 149);
            this.m_pnlSync2.TabIndex = 0;
            // 
            // m_wndMessages
            // 
            this.m_wndMessages.Controls.Add(this.dockPanel1_Container);
            this.m_wndMessages.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.m_wndMessages.FloatVertical = true;
            this.m_wndMessages.ID = new System.Guid("d13014f9-1591-48b9-9032-1ee34f173a60");
            this.m_wndMessages.ImageIndex = 0;
            this.m_wndMessages.Location = new System.Drawing.Point(3, 25);
            this.m_wndMessages.Name = "m_wndMessages";
            this.m_wndMessages.Options.AllowDockLeft = false;
            this.m_wndMessages.Options.AllowDockRight = false;
            this.m_wndMessages.Options.AllowDockTop = false;
            this.m_wndMessages.Options.AllowFloating = false;
            this.m_wndMessages.Options.FloatOnDblClick = false;
            this.m_wndMessages.Options.ShowCloseButton = false;
            this.m_wndMessages.Options.ShowMaximizeButton = false;
            this.m_wndMessages.Size = new System.Drawing.Size(618, 149);
            this.m_wndMessages.Text = "Messages";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.m_messages);
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(618, 149);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // m_wndSync1
            // 
            this.m_wndSync1.Controls.Add(this.controlContainer1);
            this.m_wndSync1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.m_wndSync1.ID = new System.Guid("7e9519e8-e9d8-4ee9-b549-a8d3b6357c3e");
            this.m_wndSync1.ImageIndex = 1;
            this.m_wndSync1.Location = new System.Drawing.Point(3, 25);
            this.m_wndSync1.Name = "m_wndSync1";
            this.m_wndSync1.Options.AllowDockLeft = false;
            this.m_wndSync1.Options.AllowDockRight = false;
            this.m_wndSync1.Options.AllowDockTop = false;
            this.m_wndSync1.Options.AllowFloating = false;
            this.m_wndSync1.Options.FloatOnDblClick = false;
            this.m_wndSync1.Options.ShowCloseButton = false;
            this.m_wndSync1.Options.ShowMaximizeButton = false;
            this.m_wndSync1.Size = new System.Drawing.Size(618, 149);
            this.m_wndSync1.Text = "Sync 1";
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.m_pnlSync1);
            this.controlContainer1.Location = new System.Drawing.Point(0, 0);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(618, 149);
            this.controlContainer1.TabIndex = 0;
            // 
            // m_pnlSync1
            // 
            this.m_pnlSync1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlSync1.Location = new System.Drawing.Point(0, 0);
            this.m_pnlSync1.Name = "m_pnlSync1";
            this.m_pnlSync1.Size = new System.Drawing.Size(618, 149);
            this.m_pnlSync1.TabIndex = 0;
            // 
            // DetailAreaControl
            // 
            this.Controls.Add(this.m_pnlDock);
            this.Controls.Add(this.m_pnlWindows);
            this.Name = "DetailAreaControl";
            this.Size = new System.Drawing.Size(624, 272);
            this.Resize += new System.EventHandler(this.DetailAreaControl_Resize);
            m_pnlDock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dockManager)).EndInit();
            this.m_pnlWindows.ResumeLayout(false);
            this.m_wndSync2.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            this.m_wndMessages.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.m_wndSync1.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList m_imagesTools;
        private BrowsePropertiesControl m_properties;
        private System.Windows.Forms.Panel m_pnlDock;
        private System.Windows.Forms.Label m_lblTitle;
        private BrowseMessagesControl m_messages;
        private DevExpress.XtraBars.Docking.DockManager m_dockManager;
        private DevExpress.XtraBars.Docking.DockPanel m_wndMessages;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel m_wndSync1;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraBars.Docking.DockPanel m_pnlWindows;
        private DevExpress.XtraBars.Docking.DockPanel m_wndSync2;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private System.Windows.Forms.Panel m_pnlSync1;
        private System.Windows.Forms.Panel m_pnlSync2;




    }
}
