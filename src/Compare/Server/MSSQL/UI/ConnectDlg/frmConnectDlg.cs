/*
 * Hosts a ConnectControl between a white header panel and an OK/Cancel bar, so the user can edit
 * the parameters of one server connection. The dialog keeps no connection state of its own.
 * ConnectionOption passes straight through to the hosted control, so callers set it before showing
 * the dialog and read it back afterwards. Init(enableSnapshot) configures the control and puts
 * focus on OK. OK and Return close the dialog with DialogResult.OK only when ConnectControl.Save
 * returns true, while Cancel and Escape always close it with Cancel. ConnectionEventArgs is a
 * plain holder for connection options, a string array and a bool result.
 */
namespace Quest.Compare.Server.MSSQL.UI.ConnectDlg
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for frmConnectDlg.
	/// </summary>
	public class frmConnectDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.PictureBox pictureBoxHeader;
		private ConnectControl m_connectControl;
        private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblCaption;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmConnectDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = "Edit Connection Parameters";

			// Обработка ключей
			this.KeyDown += new KeyEventHandler( frmConnectDlg_KeyDown);
			// KeyPreview lets the form's KeyDown handler see keys before the focused child control
			// does, so Escape and Return work while focus is inside ConnectControl.
			this.KeyPreview = true;

			// Гасим кнопку на панели задач
			ShowInTaskbar = false;

			// Replaces the "Connection1" caption that the designer sets on the control.
			m_connectControl.Caption = "Server";

			Label labelDescr = new Label();
			// The bold designer caption is blanked, and a new plain label with the description is
			// added to the header panel in its place.
			lblCaption.Text = "";
			labelDescr.Text = "Please, specify a server or use a saved snapshot.";
            this.pnlTop.Controls.Add(labelDescr);
            labelDescr.Location = new Point(32, 24);
            labelDescr.Size = new Size(166, 26);
		}

        /// <summary>
        /// Выполняет инициализацию компонентов
        /// </summary>
        /// <param name="enableSnapshot">Возможность выбора снимка</param>
        public void Init(bool enableSnapshot)
        {
            // Выполняем инициализацию
            m_connectControl.Init(enableSnapshot);

            // Выделяем OK по умолчанию
            btnOk.Select();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmConnectDlg));
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.lblCaption = new System.Windows.Forms.Label();
			this.pictureBoxHeader = new System.Windows.Forms.PictureBox();
			this.m_connectControl = new Quest.Compare.Server.MSSQL.UI.ConnectDlg.ConnectControl();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pnlBottom.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnOk);
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.DockPadding.All = 11;
			this.pnlBottom.Location = new System.Drawing.Point(0, 308);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(250, 44);
			this.pnlBottom.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(76, 12);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(78, 22);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(164, 12);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(78, 22);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.Location = new System.Drawing.Point(0, 305);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(250, 3);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.SystemColors.Window;
			this.pnlTop.Controls.Add(this.lblCaption);
			this.pnlTop.Controls.Add(this.pictureBoxHeader);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(250, 59);
			this.pnlTop.TabIndex = 2;
			// 
			// lblCaption
			// 
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblCaption.Location = new System.Drawing.Point(16, 8);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(166, 16);
			this.lblCaption.TabIndex = 1;
			this.lblCaption.Text = "Specify a server.";
			// 
			// pictureBoxHeader
			// 
			this.pictureBoxHeader.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeader.Image")));
			this.pictureBoxHeader.Location = new System.Drawing.Point(190, 4);
			this.pictureBoxHeader.Name = "pictureBoxHeader";
			this.pictureBoxHeader.Size = new System.Drawing.Size(50, 50);
			this.pictureBoxHeader.TabIndex = 0;
			this.pictureBoxHeader.TabStop = false;
			// 
			// m_connectControl
			// 
			this.m_connectControl.BtnBrowseText = "B&rowse...";
			this.m_connectControl.Caption = "Connection1";
			this.m_connectControl.ConnectionOption = null;
			this.m_connectControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_connectControl.DockPadding.All = 11;
			this.m_connectControl.Location = new System.Drawing.Point(0, 59);
			this.m_connectControl.Name = "m_connectControl";
			this.m_connectControl.Size = new System.Drawing.Size(250, 246);
			this.m_connectControl.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 59);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(250, 3);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			// 
			// frmConnectDlg
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(250, 352);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.m_connectControl);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pnlBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConnectDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit Connection Parameters";
			this.pnlBottom.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Обработчик кнопки ОК
        /// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// When Save returns false, DialogResult stays unset and the dialog remains open so the
			// input can be corrected.
			if (m_connectControl.Save())
				this.DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Обработчик кнопки Cancel
        /// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Cвойства объекта <see>ConnectionOption</see>
		/// </summary>
		public Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions ConnectionOption
		{
			// Both accessors delegate to m_connectControl, so the value read after closing is
			// whatever Save left in the control.
			get { return m_connectControl.ConnectionOption; }
			set { m_connectControl.ConnectionOption = value; }
		}

		/// <summary>
		/// Обработка ключей
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmConnectDlg_KeyDown(object sender, KeyEventArgs e)
		{
			switch( e.KeyCode)
			{
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					break;
				// Return goes through the same Save check as the OK button, and Escape mirrors
				// Cancel.
				case Keys.Return:
					if (m_connectControl.Save())
						this.DialogResult = DialogResult.OK;
					break;
			}
		}
	}
	#region Класс ConnectionEventArgs

	/// <summary>
	/// Класс ConnectionEventArgs
	/// </summary>
	public class ConnectionEventArgs : System.EventArgs
	{
		/// <summary>
		/// The three fields are only stored and returned by the properties below, with no
		/// validation.
		/// </summary>
		private Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions m_ConnectionOptions;
		private string[] m_DBList;
		private bool m_ResultState;

		public ConnectionEventArgs() {}

		#region Свойства объекта ConnectionEventArgs

		/// <summary>
		/// Параметры соединения
		/// </summary>
		public Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions ConnectionOptions
		{
			get { return m_ConnectionOptions; }
			set	{ m_ConnectionOptions = value; }
		}

		/// <summary>
		/// Результат соединения bool
		/// </summary>
		public bool ReturnState
		{
			get { return m_ResultState; }
			set	{ m_ResultState = value; }
		}

		/// <summary>
		/// Массив строки 
		/// </summary>
		public string[] DBStringList
		{
			get { return m_DBList; }
			set	{ m_DBList = value; }
		}
		#endregion
	}
	#endregion
}
