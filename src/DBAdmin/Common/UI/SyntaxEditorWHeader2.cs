/*
 * A user control that wraps a SyntaxEditorAdv inside a DevExpress group panel. The panel caption
 * serves as the header text, and a progress image is toggled through InProgress. Clicking the
 * header panel moves focus into the editor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{
	public class SyntaxEditorWHeader2 : UserControlStyled
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.GroupControl gcPanel;
		private SyntaxEditorAdv m_SyntaxEditor;
		private System.Windows.Forms.PictureBox pbInProgress;

		public SyntaxEditorWHeader2()
		{
			InitializeComponent();
			// Subscribed after InitializeComponent because gcPanel is created there.
			gcPanel.Click +=new EventHandler(gcPanel_Click);
			// The progress image starts hidden until a caller sets InProgress.
			InProgress = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SEDocumentAdv document = new SEDocumentAdv();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyntaxEditorWHeader2));
			this.gcPanel = new DevExpress.XtraEditors.GroupControl();
			this.m_SyntaxEditor = new SyntaxEditorAdv();
			this.pbInProgress = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.gcPanel)).BeginInit();
			this.gcPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_SyntaxEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbInProgress)).BeginInit();
			this.SuspendLayout();
			// 
			// gcPanel
			// 
			this.gcPanel.Controls.Add(this.pbInProgress);
			this.gcPanel.Controls.Add(this.m_SyntaxEditor);
			this.gcPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcPanel.Location = new System.Drawing.Point(0, 0);
			this.gcPanel.Name = "gcPanel";
			this.gcPanel.Size = new System.Drawing.Size(216, 219);
			this.gcPanel.TabIndex = 0;
			this.gcPanel.Text = "groupControl1";
			// 
			// m_SyntaxEditor
			// 
			this.m_SyntaxEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			document.ComparedDocs = null;
			this.m_SyntaxEditor.Document = document;
			this.m_SyntaxEditor.HighlightBackColor = System.Drawing.SystemColors.WindowText;
			this.m_SyntaxEditor.HighlightForeColor = System.Drawing.SystemColors.Window;
			this.m_SyntaxEditor.HighlightModificationBackColor = System.Drawing.SystemColors.WindowText;
			this.m_SyntaxEditor.HighlightModificationForeColor = System.Drawing.SystemColors.Window;
			this.m_SyntaxEditor.Location = new System.Drawing.Point(2, 20);
			this.m_SyntaxEditor.Name = "m_SyntaxEditor";
			this.m_SyntaxEditor.Size = new System.Drawing.Size(212, 197);
			this.m_SyntaxEditor.TabIndex = 0;
			// 
			// pbInProgress
			// 
			this.pbInProgress.Image = ((System.Drawing.Image)(resources.GetObject("pbInProgress.Image")));
			this.pbInProgress.Location = new System.Drawing.Point(33, 33);
			this.pbInProgress.Name = "pbInProgress";
			this.pbInProgress.Size = new System.Drawing.Size(32, 32);
			this.pbInProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbInProgress.TabIndex = 11;
			this.pbInProgress.TabStop = false;
			// 
			// SyntaxEditorWHeader2
			// 
			this.Controls.Add(this.gcPanel);
			this.Name = "SyntaxEditorWHeader2";
			this.Size = new System.Drawing.Size(216, 219);
			((System.ComponentModel.ISupportInitialize)(this.gcPanel)).EndInit();
			this.gcPanel.ResumeLayout(false);
			this.gcPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_SyntaxEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbInProgress)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Is source syntax retrieving in progress or not
		/// </summary>
		public bool InProgress
		{
			// Reads PictureBox.Visible, which also reports false while any parent is hidden.
			get { return pbInProgress.Visible; }
			set { pbInProgress.Visible = value; }
		}

		/// <summary>
		/// Get syntax editor
		/// </summary>
		public SyntaxEditorAdv SyntaxEditor
		{
			// Returns the editor instance itself, so callers can change its document and text
			// directly.
			get { return m_SyntaxEditor; }
		}

		public String HeaderText
		{
			get { return gcPanel.Text; }
			set { gcPanel.Text = value; }
		}

		private void gcPanel_Click(object sender, EventArgs e)
		{
			m_SyntaxEditor.Focus();
		}
	}
}
