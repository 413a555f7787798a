/*
 * After the designer setup, fills the about dialog with the build number from the executing
 * assembly's version and with localized texts from Settings, then gives focus to OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL.UI
{
    public partial class AboutDialog : Form
    {
        public AboutDialog()
        {
            InitializeComponent();
            m_lblBuild.Text = "Build: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            m_txtDetails.Text = Settings.GetResString("TextAbout");
            m_btnOk.Text = Settings.GetResString("btnOK");
            m_btnOk.Focus();
            m_btnOk.Select();
        }

        private void hyperLinkEdit2_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Handles the email link's OpenLink event. It adds "mailto:" when the value lacks it
            // in any letter case, so "abc" opens as "mailto:abc".
            if (!e.EditValue.ToString().ToLower().StartsWith("mailto:"))
                e.EditValue = "mailto:" + e.EditValue.ToString();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
        }
    }
}
