/*
 * Base options page with a bottom-docked panel holding a thin 3D rule and a Restore Defaults
 * button, whose click is raised again as this control's RestoreDefaults event. Subclasses override
 * Save to write their values and may override InToad. The control subscribes to the shared theme
 * helper's ThemeChanged when built and unsubscribes in Dispose.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
    public class OptionControl : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// Backing delegate for RestoreDefaults, null until a handler is added.
		/// </summary>
		private EventHandler e_restoreDefaults = null;
		private Panel panel1;
		private Label label1;
		private SimpleButton m_btnDefaults;
		private bool m_inToad=false;
		public OptionControl()
		{
			InitializeComponent();
			Quest.DBAdmin.Common.Sys.ThemeHelper.Instance.ThemeChanged += new Quest.DBAdmin.Common.Sys.ThemeHandler(Instance_ThemeChanged);

		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A new delegate over the same method compares equal, so this removes the
				// constructor's handler and the theme helper drops its reference to this control.
				Quest.DBAdmin.Common.Sys.ThemeHelper.Instance.ThemeChanged -= new Quest.DBAdmin.Common.Sys.ThemeHandler(Instance_ThemeChanged);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_btnDefaults = new DevExpress.XtraEditors.SimpleButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_btnDefaults);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 272);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
			this.panel1.Size = new System.Drawing.Size(375, 48);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(12, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(351, 2);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// m_btnDefaults
			// 
			this.m_btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnDefaults.Location = new System.Drawing.Point(260, 12);
			this.m_btnDefaults.Name = "m_btnDefaults";
			this.m_btnDefaults.Size = new System.Drawing.Size(103, 23);
			this.m_btnDefaults.TabIndex = 2;
			this.m_btnDefaults.Text = "Restore Defaults";
			this.m_btnDefaults.Click += new System.EventHandler(this.m_btnDefaults_Click);
			// 
			// OptionControl
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "OptionControl";
			this.Size = new System.Drawing.Size(375, 320);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		public event EventHandler RestoreDefaults
		{
			add{e_restoreDefaults += value;}
			remove{e_restoreDefaults -= value;}
		}
		/// <summary>
		/// Does nothing when no handler is attached, otherwise passes this control as sender.
		/// </summary>
		protected virtual void OnRestoreDefaults(EventArgs e)
		{
			if (e_restoreDefaults != null) 
			{
				e_restoreDefaults(this, e);
			}
		}
		/// <summary>
		/// Empty here; pages override it to copy their UI values into settings.
		/// </summary>
		public virtual void Save()
		{
		}

		/// <summary>
		/// Apply to all check boxes
		/// </summary>
		private void ApplyVisualStyle(FlatStyle style)
		{
			foreach (Control c in Controls)
			{
				if (c is ButtonBase && c is CheckBox)
				{
					(c as ButtonBase).FlatStyle = style;
				}
			}
		}
		public virtual bool InToad
		{
			get { return m_inToad; }
			set
			{
				m_inToad=value;
				// Setting true also runs the theme handler once with null arguments.
				if (value)
				{
					Instance_ThemeChanged(null,null);
				}
			}
		}

		void Instance_ThemeChanged(object sender, Quest.DBAdmin.Common.Sys.ThemeEventArgs e)
		{
			if (!Quest.DBAdmin.Common.Sys.ThemeHelper.IsThemeActive)
			{
				bool inToad = InToad;
			}
		}

		private void m_btnDefaults_Click(object sender, EventArgs e)
		{
			OnRestoreDefaults(e);
		}

	}
}
