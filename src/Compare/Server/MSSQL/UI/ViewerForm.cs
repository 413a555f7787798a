/*
 * Shows two texts side by side in a read-only, syntax-highlighting compare editor inside a dialog
 * that closes with its Cancel button or Escape. The constructor builds the designer controls and
 * then, outside design mode, adds the editor. Callers then set ViewerType to pick the highlighting
 * language, call SetTitles for the two headers and call SetText to load both texts and run the
 * comparison.
 */
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SysTextReader = System.IO.TextReader;
using Quest.DBAdmin.Common.UI;
using static Quest.DBAdmin.Common.UI.SyntaxLanguages;
using Quest.Compare.Server.MSSQL.PL;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.UI
{
	/// <summary>
	/// Summary description for ViewerForm.
	/// </summary>
	public class ViewerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel m_panelBottom;
		private System.Windows.Forms.Button m_btnCancel;
		private CompareSyntaxEditor2 m_viewer;
		private System.ComponentModel.Container components = null;
		private ViewerType		m_viewerType;

		public ViewerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if ( !DesignMode )
			{
				MyInitialize();
			}
		}

		private void MyInitialize()
		{
			m_viewer = new CompareSyntaxEditor2();
			this.Controls.Add(m_viewer);
			m_viewer.Dock = DockStyle.Fill;
			// BringToFront puts the fill-docked editor at the top of the z-order, so it is laid
			// out after the bottom panel and fills only the space above it.
			m_viewer.BringToFront();
			m_viewer.SetSettingsSE(SyntaxEditorAdv.Settings.ReadOnly | SyntaxEditorAdv.Settings.AutoOutlining);
			m_btnCancel.Text = Settings.GetResString("btnCancel");
		}

		public ViewerType ViewerType
		{
			get
			{
				return m_viewerType;
			}
			set
			{
				// Work happens only on a change, so assigning the current value, including the
				// initial default, leaves the editor language untouched.
				if(m_viewerType != value)
				{
					try
					{
						m_viewerType = value;
						switch(m_viewerType)
						{
							case ViewerType.CSharpViewer:
								m_viewer.SetSyntaxLanguage(SyntaxLanguages.Language.CSharp, true);
							break;
							case ViewerType.SqlViewer:
								m_viewer.SetSyntaxLanguage(SyntaxLanguages.Language.SQL, true);
							break;
							case ViewerType.JScriptViewer:
								m_viewer.SetSyntaxLanguage(SyntaxLanguages.Language.JScript, true);
							break;
							case ViewerType.VBScriptViewer:
								m_viewer.SetSyntaxLanguage(SyntaxLanguages.Language.VBScript, true);
							break;
							// Any type without its own case, TextViewer included, gets plain
							// highlighting.
							default:
								m_viewer.SetSyntaxLanguage(SyntaxLanguages.Language.Plain, true);
							break;	
						}	
					}
					catch
					{
						// If setting the language throws, the viewer falls back to plain text and
						// the stored type becomes TextViewer, so the getter reports what is
						// actually shown.
						m_viewer.SetSyntaxLanguage(SyntaxLanguages.Language.Plain);
						m_viewerType = ViewerType.TextViewer;
					}
				}
			}
		}

		public void SetText(string text1, string text2)
		{
			m_viewer.SyntaxEditor1.Text = text1;
			m_viewer.SyntaxEditor2.Text = text2;
			// Old highlights are cleared before Compare runs on the new pair of texts.
			m_viewer.ClearAllHighlights();
			m_viewer.Compare();
		}

		public void SetTitles(string title1, string title2)
		{
			m_viewer.LeftHeaderText = title1;
			m_viewer.RightHeaderText= title2;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewerForm));
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_btnCancel);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 359);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(542, 34);
			this.m_panelBottom.TabIndex = 0;
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnCancel.Location = new System.Drawing.Point(455, 7);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(78, 22);
			this.m_btnCancel.TabIndex = 0;
			this.m_btnCancel.Text = "&Cancel";
			// 
			// ViewerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(542, 393);
			this.Controls.Add(this.m_panelBottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "ViewerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Viewer";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ViewerForm_KeyDown);
			this.m_panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void ViewerForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview, set in InitializeComponent, lets the form see Escape even while the
			// editor has focus.
			if( e.KeyCode == Keys.Escape )
			{
				Close();
			}
		}
	}
}
