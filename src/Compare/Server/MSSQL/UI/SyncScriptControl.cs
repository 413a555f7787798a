using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.DBAdmin.Common.UI;

namespace Quest.Compare.Server.MSSQL.UI
{
	/// <summary>
	/// Read-only control displaying a synchronization script.
	/// </summary>
	public class SyncScriptControl : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.Container components = null;

        private Quest.DBAdmin.Common.UI.SyntaxEditorAdv		m_editor = null;
        private System.Windows.Forms.RichTextBox m_alter = null;
		
		public SyncScriptControl()
		{
            InitializeComponent();
            // If the editor or its language setup throws, the control falls back to a plain
            // read-only RichTextBox, so the script can still be shown.
            try
            {
                m_editor = new SyntaxEditorAdv();
                this.Controls.Add(m_editor);
                m_editor.Dock = System.Windows.Forms.DockStyle.Fill;
                m_editor.SetSettings
                (
                        SyntaxEditorAdv.Settings.ReadOnly
                    |   SyntaxEditorAdv.Settings.AutoOutlining
                    |   SyntaxEditorAdv.Settings.IndicatorMarginOff
                );

                m_editor.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.None;
                // Use the Toad language when it is available
                if (LanguageKeeper.Lang != null)
                    m_editor.SetSyntaxLanguage(SyntaxLanguages.Language.TOAD_LANG, true, LanguageKeeper.Lang);
                else
                    m_editor.SetSyntaxLanguage(SyntaxLanguages.Language.SQL, true);
            }
            catch
            {
                // m_editor is cleared so that Text sends everything to the fallback box. A partly
                // set up editor can stay in Controls.
                m_editor = null;
                // Add a rich text box instead - at least something can be displayed
                m_alter = new System.Windows.Forms.RichTextBox();
                this.Controls.Add(m_alter);
                m_alter.Dock = System.Windows.Forms.DockStyle.Fill;
                m_alter.ReadOnly = true;
                // Wrapping is turned off to match the editor, so script lines stay whole.
                m_alter.WordWrap = false;
            }	

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.Name = "SyncScriptControl";
			this.Size = new System.Drawing.Size(368, 160);
		}
		#endregion

		#region Public interface
		/// <summary>
		/// This hides UserControl.Text and forwards to whichever display exists. It returns empty
		/// when neither exists.
		/// </summary>
		public string Text
		{
			get
			{
				if (m_editor != null)
					return m_editor.Text;
				else if (m_alter != null)
					return m_alter.Text;
				return string.Empty;
			}
			set
			{
				// When neither control exists, the value is dropped.
				if (m_editor != null)
					m_editor.Text = value;
				else if (m_alter != null)
					m_alter.Text = value;
			}
		}
		#endregion
    }
}
