/*
 * Shows a synchronization log in two tabs: a tree of per-record results with a message box below
 * it, and the raw text of the log file. LoadLog(path) first reads the whole file into the text
 * tab. It then parses the file with SyncLog.OpenLog and adds one top-level node per record, with
 * an icon, caption, group and sync type, storing the record itself in node.Tag. loadMessage fills
 * the message box from the focused node's record, or otherwise from the log's start and stop
 * messages. m_syncLog is shared between these two methods, and null there means no parsed log is
 * available.
 */
namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	using System;
	using System.Windows.Forms;

	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraTreeList.Nodes;

	using Quest.Compare.Server.MSSQL.PL.SyncManager;

	/// <summary>
	/// Summary description for SyncLogControl3D.
	/// </summary>
    public class SyncLogControl3D : System.Windows.Forms.UserControl
    {
        /// <summary>Панель дерева записей синхронизации</summary>
        private Panel m_pnlRecords;
        /// <summary>Панель с текстом ошибки записи</summary>
        private Panel m_pnlMessage;
        /// <summary>Элемент <see cref="RichTextBox"> текста ошибки записи</see></summary>
        private System.Windows.Forms.RichTextBox m_boxMessage;
        /// <summary>tree control</summary>
        private DevExpress.XtraTreeList.TreeList m_tree;
        /// <summary>colimn object</summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnObject;
        /// <summary>colimn action</summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnAction;
        /// <summary>colimn description</summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnDescr;
        /// <summary>Tab control</summary>
        private System.Windows.Forms.TabControl m_tabPages;
        /// <summary>Страница лога синхронизации</summary>
        private System.Windows.Forms.TabPage m_tabList;
        /// <summary>Панель-разделитель</summary>
        private Splitter m_splitter;
        /// <summary>Страница грубого лога синхронизации</summary>
        private System.Windows.Forms.TabPage m_tabText;
        /// <summary>Элемент <see cref="RichTextBox"> текста грубого лога синхронизации</see></summary>
        private System.Windows.Forms.RichTextBox m_boxText;
        /// <summary>Панель заголовка страницы лога синхронизации</summary>
        private Panel m_pnlListHeader;
        /// <summary>Виртуальный разделитель страниц лога синхронизации</summary>
        private Panel m_pnlSplitter;
        /// <summary>Картинка в заголовке страницы лога синхронизации</summary>
        private System.Windows.Forms.PictureBox m_pictureListHeader;
        /// <summary>Текст в заголовке страницы лога синхронизации</summary>
        private System.Windows.Forms.Label m_lblListHeader;
        /// <summary>Верхний отступ заголовка страницы лога синхронизации</summary>
        private Panel m_pnlTopMargin;
        /// <summary>Панель заголовка страницы грубого лога синхронизации</summary>
        private Panel m_pnlTextHeader;
        /// <summary>Картинка в заголовке страницы грубого лога синхронизации</summary>
        private System.Windows.Forms.PictureBox m_pictureText;
        /// <summary>Разделительная панель в заголовке страницы грубого лога синхронизации</summary>
        private Panel m_pnlTextDelimitter;
        /// <summary>Текст в заголовке страницы грубого лога синхронизации</summary>
        private System.Windows.Forms.Label m_lblTextHeader;
        /// <summary>Виртуальный разделитель страниц грубого лога синхронизации</summary>
        private Panel m_pnlSplitterText;
        /// <summary>column tree control</summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnIcon;
        /// <summary>image repository</summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_PictureEdit;
        /// <summary>Список картинок</summary>
        private System.Windows.Forms.ImageList m_tabImages;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>Syncronization log</summary>
        private Quest.Compare.Server.MSSQL.PL.SyncManager.SyncLog m_syncLog = null;

		/// <summary>
		/// Конструктор
		/// </summary>
		public SyncLogControl3D()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Styling is applied after InitializeComponent so that it acts on the fully built
            // tree.
            TreeHelper.ApplyStyle( m_tree, true);

			// Очистка дерева записей синхронизации
			m_tree.Nodes.Clear();

			// Header texts come from the application's string resources and override the
			// designer's resource values.
			m_lblListHeader.Text = Settings.GetResString("LogListHeaderText");
			m_lblTextHeader.Text = Settings.GetResString("LogTextHeaderText");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncLogControl3D));
            this.m_pnlRecords = new System.Windows.Forms.Panel();
            this.m_tree = new DevExpress.XtraTreeList.TreeList();
            this.m_columnIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_PictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.m_columnObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_columnDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_columnAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_pnlMessage = new System.Windows.Forms.Panel();
            this.m_boxMessage = new System.Windows.Forms.RichTextBox();
            this.m_tabPages = new System.Windows.Forms.TabControl();
            this.m_tabList = new System.Windows.Forms.TabPage();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_pnlSplitter = new System.Windows.Forms.Panel();
            this.m_pnlListHeader = new System.Windows.Forms.Panel();
            this.m_lblListHeader = new System.Windows.Forms.Label();
            this.m_pnlTopMargin = new System.Windows.Forms.Panel();
            this.m_pictureListHeader = new System.Windows.Forms.PictureBox();
            this.m_tabText = new System.Windows.Forms.TabPage();
            this.m_boxText = new System.Windows.Forms.RichTextBox();
            this.m_pnlSplitterText = new System.Windows.Forms.Panel();
            this.m_pnlTextHeader = new System.Windows.Forms.Panel();
            this.m_lblTextHeader = new System.Windows.Forms.Label();
            this.m_pnlTextDelimitter = new System.Windows.Forms.Panel();
            this.m_pictureText = new System.Windows.Forms.PictureBox();
            this.m_tabImages = new System.Windows.Forms.ImageList(this.components);
            this.m_pnlRecords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureEdit)).BeginInit();
            this.m_pnlMessage.SuspendLayout();
            this.m_tabPages.SuspendLayout();
            this.m_tabList.SuspendLayout();
            this.m_pnlListHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureListHeader)).BeginInit();
            this.m_tabText.SuspendLayout();
            this.m_pnlTextHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureText)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pnlRecords
            // 
            this.m_pnlRecords.Controls.Add(this.m_tree);
            resources.ApplyResources(this.m_pnlRecords, "m_pnlRecords");
            this.m_pnlRecords.Name = "m_pnlRecords";
            // 
            // m_tree
            // 
            this.m_tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnIcon,
            this.m_columnObject,
            this.m_columnDescr,
            this.m_columnAction});
            resources.ApplyResources(this.m_tree, "m_tree");
            this.m_tree.Name = "m_tree";
            this.m_tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_PictureEdit});
            this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.m_tree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
            this.m_tree.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.m_tree_CustomDrawNodeCell);
            this.m_tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tree_FocusedNodeChanged);
            this.m_tree.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.m_tree_BeforeCollapse);
            // 
            // m_columnIcon
            // 
            this.m_columnIcon.ColumnEdit = this.m_PictureEdit;
            this.m_columnIcon.FieldName = "treeListColumn1";
            resources.ApplyResources(this.m_columnIcon, "m_columnIcon");
            this.m_columnIcon.Name = "m_columnIcon";
            this.m_columnIcon.OptionsColumn.AllowSize = false;
            this.m_columnIcon.OptionsColumn.FixedWidth = true;
            // 
            // m_PictureEdit
            // 
            this.m_PictureEdit.Name = "m_PictureEdit";
            this.m_PictureEdit.ReadOnly = true;
            // 
            // m_columnObject
            // 
            resources.ApplyResources(this.m_columnObject, "m_columnObject");
            this.m_columnObject.FieldName = "treeListColumn1";
            this.m_columnObject.Name = "m_columnObject";
            // 
            // m_columnDescr
            // 
            resources.ApplyResources(this.m_columnDescr, "m_columnDescr");
            this.m_columnDescr.FieldName = "treeListColumn1";
            this.m_columnDescr.Name = "m_columnDescr";
            // 
            // m_columnAction
            // 
            resources.ApplyResources(this.m_columnAction, "m_columnAction");
            this.m_columnAction.FieldName = "treeListColumn1";
            this.m_columnAction.Name = "m_columnAction";
            // 
            // m_pnlMessage
            // 
            this.m_pnlMessage.Controls.Add(this.m_boxMessage);
            resources.ApplyResources(this.m_pnlMessage, "m_pnlMessage");
            this.m_pnlMessage.Name = "m_pnlMessage";
            // 
            // m_boxMessage
            // 
            resources.ApplyResources(this.m_boxMessage, "m_boxMessage");
            this.m_boxMessage.Name = "m_boxMessage";
            this.m_boxMessage.ReadOnly = true;
            // 
            // m_tabPages
            // 
            this.m_tabPages.Controls.Add(this.m_tabList);
            this.m_tabPages.Controls.Add(this.m_tabText);
            resources.ApplyResources(this.m_tabPages, "m_tabPages");
            this.m_tabPages.ImageList = this.m_tabImages;
            this.m_tabPages.Name = "m_tabPages";
            this.m_tabPages.SelectedIndex = 0;
            // 
            // m_tabList
            // 
            this.m_tabList.Controls.Add(this.m_pnlMessage);
            this.m_tabList.Controls.Add(this.m_splitter);
            this.m_tabList.Controls.Add(this.m_pnlRecords);
            this.m_tabList.Controls.Add(this.m_pnlSplitter);
            this.m_tabList.Controls.Add(this.m_pnlListHeader);
            resources.ApplyResources(this.m_tabList, "m_tabList");
            this.m_tabList.Name = "m_tabList";
            this.m_tabList.Resize += new System.EventHandler(this.m_tabList_Resize);
            // 
            // m_splitter
            // 
            this.m_splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_splitter, "m_splitter");
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.TabStop = false;
            // 
            // m_pnlSplitter
            // 
            resources.ApplyResources(this.m_pnlSplitter, "m_pnlSplitter");
            this.m_pnlSplitter.Name = "m_pnlSplitter";
            // 
            // m_pnlListHeader
            // 
            this.m_pnlListHeader.Controls.Add(this.m_lblListHeader);
            this.m_pnlListHeader.Controls.Add(this.m_pnlTopMargin);
            this.m_pnlListHeader.Controls.Add(this.m_pictureListHeader);
            resources.ApplyResources(this.m_pnlListHeader, "m_pnlListHeader");
            this.m_pnlListHeader.Name = "m_pnlListHeader";
            // 
            // m_lblListHeader
            // 
            resources.ApplyResources(this.m_lblListHeader, "m_lblListHeader");
            this.m_lblListHeader.Name = "m_lblListHeader";
            // 
            // m_pnlTopMargin
            // 
            this.m_pnlTopMargin.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_pnlTopMargin, "m_pnlTopMargin");
            this.m_pnlTopMargin.Name = "m_pnlTopMargin";
            // 
            // m_pictureListHeader
            // 
            resources.ApplyResources(this.m_pictureListHeader, "m_pictureListHeader");
            this.m_pictureListHeader.Name = "m_pictureListHeader";
            this.m_pictureListHeader.TabStop = false;
            // 
            // m_tabText
            // 
            this.m_tabText.Controls.Add(this.m_boxText);
            this.m_tabText.Controls.Add(this.m_pnlSplitterText);
            this.m_tabText.Controls.Add(this.m_pnlTextHeader);
            resources.ApplyResources(this.m_tabText, "m_tabText");
            this.m_tabText.Name = "m_tabText";
            // 
            // m_boxText
            // 
            resources.ApplyResources(this.m_boxText, "m_boxText");
            this.m_boxText.Name = "m_boxText";
            this.m_boxText.ReadOnly = true;
            // 
            // m_pnlSplitterText
            // 
            resources.ApplyResources(this.m_pnlSplitterText, "m_pnlSplitterText");
            this.m_pnlSplitterText.Name = "m_pnlSplitterText";
            // 
            // m_pnlTextHeader
            // 
            this.m_pnlTextHeader.Controls.Add(this.m_lblTextHeader);
            this.m_pnlTextHeader.Controls.Add(this.m_pnlTextDelimitter);
            this.m_pnlTextHeader.Controls.Add(this.m_pictureText);
            resources.ApplyResources(this.m_pnlTextHeader, "m_pnlTextHeader");
            this.m_pnlTextHeader.Name = "m_pnlTextHeader";
            // 
            // m_lblTextHeader
            // 
            resources.ApplyResources(this.m_lblTextHeader, "m_lblTextHeader");
            this.m_lblTextHeader.Name = "m_lblTextHeader";
            // 
            // m_pnlTextDelimitter
            // 
            resources.ApplyResources(this.m_pnlTextDelimitter, "m_pnlTextDelimitter");
            this.m_pnlTextDelimitter.Name = "m_pnlTextDelimitter";
            // 
            // m_pictureText
            // 
            resources.ApplyResources(this.m_pictureText, "m_pictureText");
            this.m_pictureText.Name = "m_pictureText";
            this.m_pictureText.TabStop = false;
            // 
            // m_tabImages
            // 
            this.m_tabImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_tabImages.ImageStream")));
            this.m_tabImages.TransparentColor = System.Drawing.Color.Teal;
            this.m_tabImages.Images.SetKeyName(0, "");
            this.m_tabImages.Images.SetKeyName(1, "");
            // 
            // SyncLogControl3D
            // 
            this.Controls.Add(this.m_tabPages);
            resources.ApplyResources(this, "$this");
            this.Name = "SyncLogControl3D";
            this.m_pnlRecords.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureEdit)).EndInit();
            this.m_pnlMessage.ResumeLayout(false);
            this.m_tabPages.ResumeLayout(false);
            this.m_tabList.ResumeLayout(false);
            this.m_pnlListHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureListHeader)).EndInit();
            this.m_tabText.ResumeLayout(false);
            this.m_pnlTextHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureText)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
        /// Выполняет загрузку лога за запись и готовит к отображению
		/// </summary>
		/// <param name="path">Файловый путь</param>
        public void LoadLog(string path)
		{
			// Файл
			try
			{
				// Загружаем грубый лог
                using (System.IO.StreamReader sr = System.IO.File.OpenText(path))
				{
                    this.m_boxText.Text = sr.ReadToEnd();
                    sr.Close();
                }

				// Inner try: the raw text is already shown at this point, so a parse failure only
				// empties the tree, switches to the text tab and drops the log, leaving the file
				// contents readable.
				try
				{
                    // Открываем лог синхронизации
                    this.m_syncLog = SyncLog.OpenLog( path);

					// Выполняем загрузку
					this.m_tree.BeginUpdate();
					// EndUpdate in finally keeps the tree from staying in update mode if a record
					// throws part way through.
					try
					{
                        // Clearing first means a second LoadLog call replaces the earlier records
                        // instead of adding to them.
                        this.m_tree.Nodes.Clear();

                        // Перебираем записи
                        foreach (SyncLog.SyncLogRecord rec in this.m_syncLog.Records)
						{
							// A null parent makes every record a root node, so the tree is a flat
							// list.
							TreeListNode node = this.m_tree.AppendNode(null, null) ;

                            // Only Error and Warning get their own icons; any other SyncResult
                            // value shows the Success icon.
                            switch (rec.SyncResult)
							{
                                case SyncResult.Error:
                                    node.SetValue( this.m_columnIcon, Settings.Images.GetStateImage( ImageListContainer.StateImages.Error));
									break;
                                case SyncResult.Warning:
                                    node.SetValue( this.m_columnIcon, Settings.Images.GetStateImage( ImageListContainer.StateImages.Warning));
									break;
                                default:
                                    node.SetValue( this.m_columnIcon, Settings.Images.GetStateImage( ImageListContainer.StateImages.Success));
									break;
							}
                            node.SetValue( this.m_columnObject, rec.Caption);
                            node.SetValue( this.m_columnDescr, rec.Group);
                            node.SetValue( this.m_columnAction, rec.SyncType.ToString());

                            // loadMessage reads the record back from Tag to show its message.
                            node.Tag = rec;
						}
					}
					finally
					{
                        this.m_tree.EndUpdate();
					}
				}
				catch
				{
                    this.m_tree.ClearNodes();
                    this.m_tabPages.SelectedTab = this.m_tabText;
                    this.m_syncLog = null;
				}
			}	
			catch (Exception ex)
			{
                // Outer catch: the file could not be read, so the exception message replaces the
                // raw text in the text box.
                this.m_tree.ClearNodes();
                this.m_tabPages.SelectedTab = this.m_tabText;
                this.m_boxText.Text = ex.Message;
			}
			// Runs after success and after either failure, so the message box matches whatever the
			// tree now holds.
			loadMessage();
		}

		/// <summary>
		/// With a focused record node, shows that record's Message. Otherwise it shows nothing when
		/// no log is loaded, or concatenates the non-empty start and stop messages with no
		/// separator. For example, start "A" and stop "B" give "Start: AStop: B".
		/// </summary>
		private void loadMessage()
		{
			// Добавляем текст ошибки
            if (this.m_tree.FocusedNode != null && this.m_tree.FocusedNode.Tag != null)
			{
                this.m_boxMessage.Text = (this.m_tree.FocusedNode.Tag as SyncLog.SyncLogRecord).Message;
			}
			else
			{
				// Set default text
				if(this.m_syncLog == null)
				{
                    this.m_boxMessage.Text = string.Empty;
					return;
				}
				string text = string.Empty;
				if(this.m_syncLog.StartMessage != string.Empty)
				{
					text += "Start: "+ this.m_syncLog.StartMessage;
				}
				if(this.m_syncLog.StopMessage != string.Empty)
				{
					text += "Stop: "+ this.m_syncLog.StopMessage;
				}
                this.m_boxMessage.Text = text;
			}
		}

		#region Tree Work
		private void m_tree_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
		{
			// Every collapse request is refused, so nodes always stay expanded.
			e.CanCollapse = false;			
		}

		/// <summary>
		/// Refreshes the message box on each focus change so that it tracks the selected record.
		/// </summary>
		private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			// Выводим состояние
			loadMessage();

			return;
		}

		private void m_tree_GetCustomNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			if( e.Node.Tag == null)
			{
				e.Appearance.Font = new System.Drawing.Font( this.m_tree.Font, System.Drawing.FontStyle.Bold);
				e.Appearance.BackColor = System.Drawing.SystemColors.InactiveCaption;
				e.Appearance.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
				e.Appearance.TextOptions.HAlignment = HorzAlignment.Default;
				e.Appearance.TextOptions.VAlignment = VertAlignment.Center;
				return;
			}
		}
		private void m_tree_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			if( e.Node.Tag != null)
			{
				if( e.Column == this.m_columnObject)
				{
				}
			}
		}
		#endregion

		private void m_tabList_Resize(object sender, System.EventArgs e)
		{
			// Integer division applies, so a tab height of 301 gives 301 / 3 = 100, then 100 * 2 =
			// 200 pixels for the record panel.
			this.m_pnlRecords.Height = (this.m_tabList.Height / 3) * 2;
		}

		#region Tree events
		/// <summary>
		/// The handler unsubscribes itself on its first call, so the measurement runs only once. It
		/// sets RowHeight to the font's line height plus 7, which then applies to all rows; a
		/// height of 13 gives 20 pixels.
		/// </summary>
		private void m_tree_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
		{
			#region Копирование из DBA
			
			// Отменяем свой обработчик
			this.m_tree.CalcNodeHeight -= new DevExpress.XtraTreeList.CalcNodeHeightEventHandler( this.m_tree_CalcNodeHeight);
			System.Drawing.Graphics gr = m_tree.CreateGraphics();
			System.Drawing.SizeF size = gr.MeasureString("A", m_tree.Font);
			m_tree.RowHeight = (int)size.Height + 7;
			e.NodeHeight = (int)size.Height + 7;
			#endregion
		}
		#endregion
	}
}
