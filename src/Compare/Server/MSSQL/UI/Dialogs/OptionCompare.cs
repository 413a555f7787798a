/*
 * Lets the user choose which kinds of object properties a comparison ignores, on an options page
 * derived from OptionControl. The constructor builds the controls and subscribes to
 * RestoreDefaults. It then loads each of five checkboxes from one bit of
 * Settings.Project.IgnorePropertyTypes. Save writes the checkboxes back bit by bit, and HideTitle
 * removes the heading area and slides the remaining controls upward.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.PL;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	public class OptionCompare : OptionControl
    {
        private Label lblCompareText;
        private Label lbl2;
        private PictureBox m_pictureBoxCompare;
        /// <summary>
        /// Each of these five checkboxes mirrors one PropertyType bit of
        /// Settings.Project.IgnorePropertyTypes; a ticked box means that bit is set.
        /// </summary>
        private CheckBox m_checkIgnoreVersion;
        private CheckBox m_checkIgnoreActivity;
        private CheckBox m_checkIgnoreCreator;
        private CheckBox m_checkIgnoreDate;
        private CheckBox m_checkIgnoreIdent;
        private System.ComponentModel.Container components = null;

        #region Construction

        public OptionCompare()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the handler it attaches can reach checkboxes that
            // already exist.
            MyInitializeComponent();

            // A box is ticked when the bitwise AND of the stored value with its flag is nonzero,
            // so other bits in the stored value have no effect on it.
            m_checkIgnoreDate.Checked = (((Int32)Settings.Project.IgnorePropertyTypes & (Int32)PropertyType.CreateModifyDate) > 0);
            m_checkIgnoreIdent.Checked = (((Int32)Settings.Project.IgnorePropertyTypes & (Int32)PropertyType.Identifier) > 0);
            m_checkIgnoreCreator.Checked = (((Int32)Settings.Project.IgnorePropertyTypes & (Int32)PropertyType.Creator) > 0);
            m_checkIgnoreActivity.Checked = (((Int32)Settings.Project.IgnorePropertyTypes & (Int32)PropertyType.Activity) > 0);
            m_checkIgnoreVersion.Checked = (((Int32)Settings.Project.IgnorePropertyTypes & (Int32)PropertyType.Version) > 0);
        }

        #endregion

        #region Public

        public override void Save()
        {
            // The base class saves first; the five bits below are then updated one after another,
            // each independently of the checkbox states of the others.
            base.Save();

            if (m_checkIgnoreDate.Checked)
            {
                Settings.Project.IgnorePropertyTypes |= PropertyType.CreateModifyDate;
            }
            else
            {
                // Clearing ANDs the stored value with the union of the other listed flags. This
                // drops CreateModifyDate and keeps only those listed flags that were already set.
                // The four later branches follow the same pattern for their own flag.
                Settings.Project.IgnorePropertyTypes &= PropertyType.NonProperty | PropertyType.Regular | PropertyType.Information
                                        | PropertyType.Identifier | PropertyType.Creator | PropertyType.Activity | PropertyType.Version;
            }

            if (m_checkIgnoreCreator.Checked)
            {
                Settings.Project.IgnorePropertyTypes |= PropertyType.Creator;
            }
            else
            {
                Settings.Project.IgnorePropertyTypes &= PropertyType.NonProperty | PropertyType.Regular | PropertyType.Information
                                        | PropertyType.Identifier | PropertyType.CreateModifyDate | PropertyType.Activity | PropertyType.Version;
            }
            
            if (m_checkIgnoreIdent.Checked)
            {
                Settings.Project.IgnorePropertyTypes |= PropertyType.Identifier;
            }
            else
            {
                Settings.Project.IgnorePropertyTypes &= PropertyType.NonProperty | PropertyType.Regular | PropertyType.Information
                                        | PropertyType.CreateModifyDate | PropertyType.Creator | PropertyType.Activity | PropertyType.Version;
            }
            
            if (m_checkIgnoreActivity.Checked)
            {
                Settings.Project.IgnorePropertyTypes |= PropertyType.Activity;
            }
            else
            {
                Settings.Project.IgnorePropertyTypes &= PropertyType.NonProperty | PropertyType.Regular | PropertyType.Information
                                        | PropertyType.Identifier | PropertyType.CreateModifyDate | PropertyType.Creator | PropertyType.Version;
            }
            
            if (m_checkIgnoreVersion.Checked)
            {
                Settings.Project.IgnorePropertyTypes |= PropertyType.Version;
            }
            else
            {
                Settings.Project.IgnorePropertyTypes &= PropertyType.NonProperty | PropertyType.Regular | PropertyType.Information
                                        | PropertyType.Identifier | PropertyType.CreateModifyDate | PropertyType.Creator | PropertyType.Activity;
            }
        }

		public void HideTitle()
		{
			m_pictureBoxCompare.Visible = false;
			lblCompareText.Visible = false;
			lbl2.Visible = false;

			// Every control moves up by lbl2's top edge, hidden ones included; for example, with
			// lbl2.Top at 40, a checkbox at 56 ends at 16.
			int nMove = lbl2.Top;
			foreach (Control c in this.Controls)
			{
				c.Top -= nMove;
			}
		}

		#region IDispose member

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Releases designer components only on an explicit dispose, not during
				// finalization.
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionCompare));
            this.lblCompareText = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.m_pictureBoxCompare = new System.Windows.Forms.PictureBox();
            this.m_checkIgnoreVersion = new System.Windows.Forms.CheckBox();
            this.m_checkIgnoreActivity = new System.Windows.Forms.CheckBox();
            this.m_checkIgnoreCreator = new System.Windows.Forms.CheckBox();
            this.m_checkIgnoreDate = new System.Windows.Forms.CheckBox();
            this.m_checkIgnoreIdent = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblCompareText
            // 
            this.lblCompareText.AccessibleDescription = resources.GetString("lblCompareText.AccessibleDescription");
            this.lblCompareText.AccessibleName = resources.GetString("lblCompareText.AccessibleName");
            this.lblCompareText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCompareText.Anchor")));
            this.lblCompareText.AutoSize = ((bool)(resources.GetObject("lblCompareText.AutoSize")));
            this.lblCompareText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCompareText.Dock")));
            this.lblCompareText.Enabled = ((bool)(resources.GetObject("lblCompareText.Enabled")));
            this.lblCompareText.Font = ((System.Drawing.Font)(resources.GetObject("lblCompareText.Font")));
            this.lblCompareText.Image = ((System.Drawing.Image)(resources.GetObject("lblCompareText.Image")));
            this.lblCompareText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompareText.ImageAlign")));
            this.lblCompareText.ImageIndex = ((int)(resources.GetObject("lblCompareText.ImageIndex")));
            this.lblCompareText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCompareText.ImeMode")));
            this.lblCompareText.Location = ((System.Drawing.Point)(resources.GetObject("lblCompareText.Location")));
            this.lblCompareText.Name = "lblCompareText";
            this.lblCompareText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCompareText.RightToLeft")));
            this.lblCompareText.Size = ((System.Drawing.Size)(resources.GetObject("lblCompareText.Size")));
            this.lblCompareText.TabIndex = ((int)(resources.GetObject("lblCompareText.TabIndex")));
            this.lblCompareText.Text = resources.GetString("lblCompareText.Text");
            this.lblCompareText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompareText.TextAlign")));
            this.lblCompareText.Visible = ((bool)(resources.GetObject("lblCompareText.Visible")));
            // 
            // lbl2
            // 
            this.lbl2.AccessibleDescription = resources.GetString("lbl2.AccessibleDescription");
            this.lbl2.AccessibleName = resources.GetString("lbl2.AccessibleName");
            this.lbl2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl2.Anchor")));
            this.lbl2.AutoSize = ((bool)(resources.GetObject("lbl2.AutoSize")));
            this.lbl2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl2.Dock")));
            this.lbl2.Enabled = ((bool)(resources.GetObject("lbl2.Enabled")));
            this.lbl2.Font = ((System.Drawing.Font)(resources.GetObject("lbl2.Font")));
            this.lbl2.Image = ((System.Drawing.Image)(resources.GetObject("lbl2.Image")));
            this.lbl2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl2.ImageAlign")));
            this.lbl2.ImageIndex = ((int)(resources.GetObject("lbl2.ImageIndex")));
            this.lbl2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl2.ImeMode")));
            this.lbl2.Location = ((System.Drawing.Point)(resources.GetObject("lbl2.Location")));
            this.lbl2.Name = "lbl2";
            this.lbl2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl2.RightToLeft")));
            this.lbl2.Size = ((System.Drawing.Size)(resources.GetObject("lbl2.Size")));
            this.lbl2.TabIndex = ((int)(resources.GetObject("lbl2.TabIndex")));
            this.lbl2.Text = resources.GetString("lbl2.Text");
            this.lbl2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl2.TextAlign")));
            this.lbl2.Visible = ((bool)(resources.GetObject("lbl2.Visible")));
            // 
            // m_pictureBoxCompare
            // 
            this.m_pictureBoxCompare.AccessibleDescription = resources.GetString("m_pictureBoxCompare.AccessibleDescription");
            this.m_pictureBoxCompare.AccessibleName = resources.GetString("m_pictureBoxCompare.AccessibleName");
            this.m_pictureBoxCompare.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBoxCompare.Anchor")));
            this.m_pictureBoxCompare.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxCompare.BackgroundImage")));
            this.m_pictureBoxCompare.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pictureBoxCompare.Dock")));
            this.m_pictureBoxCompare.Enabled = ((bool)(resources.GetObject("m_pictureBoxCompare.Enabled")));
            this.m_pictureBoxCompare.Font = ((System.Drawing.Font)(resources.GetObject("m_pictureBoxCompare.Font")));
            this.m_pictureBoxCompare.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxCompare.Image")));
            this.m_pictureBoxCompare.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pictureBoxCompare.ImeMode")));
            this.m_pictureBoxCompare.Location = ((System.Drawing.Point)(resources.GetObject("m_pictureBoxCompare.Location")));
            this.m_pictureBoxCompare.Name = "m_pictureBoxCompare";
            this.m_pictureBoxCompare.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pictureBoxCompare.RightToLeft")));
            this.m_pictureBoxCompare.Size = ((System.Drawing.Size)(resources.GetObject("m_pictureBoxCompare.Size")));
            this.m_pictureBoxCompare.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_pictureBoxCompare.SizeMode")));
            this.m_pictureBoxCompare.TabIndex = ((int)(resources.GetObject("m_pictureBoxCompare.TabIndex")));
            this.m_pictureBoxCompare.TabStop = false;
            this.m_pictureBoxCompare.Text = resources.GetString("m_pictureBoxCompare.Text");
            this.m_pictureBoxCompare.Visible = ((bool)(resources.GetObject("m_pictureBoxCompare.Visible")));
            // 
            // m_checkIgnoreVersion
            // 
            this.m_checkIgnoreVersion.AccessibleDescription = resources.GetString("m_checkIgnoreVersion.AccessibleDescription");
            this.m_checkIgnoreVersion.AccessibleName = resources.GetString("m_checkIgnoreVersion.AccessibleName");
            this.m_checkIgnoreVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreVersion.Anchor")));
            this.m_checkIgnoreVersion.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreVersion.Appearance")));
            this.m_checkIgnoreVersion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreVersion.BackgroundImage")));
            this.m_checkIgnoreVersion.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreVersion.CheckAlign")));
            this.m_checkIgnoreVersion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreVersion.Dock")));
            this.m_checkIgnoreVersion.Enabled = ((bool)(resources.GetObject("m_checkIgnoreVersion.Enabled")));
            this.m_checkIgnoreVersion.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreVersion.FlatStyle")));
            this.m_checkIgnoreVersion.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreVersion.Font")));
            this.m_checkIgnoreVersion.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreVersion.Image")));
            this.m_checkIgnoreVersion.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreVersion.ImageAlign")));
            this.m_checkIgnoreVersion.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreVersion.ImageIndex")));
            this.m_checkIgnoreVersion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreVersion.ImeMode")));
            this.m_checkIgnoreVersion.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreVersion.Location")));
            this.m_checkIgnoreVersion.Name = "m_checkIgnoreVersion";
            this.m_checkIgnoreVersion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreVersion.RightToLeft")));
            this.m_checkIgnoreVersion.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreVersion.Size")));
            this.m_checkIgnoreVersion.TabIndex = ((int)(resources.GetObject("m_checkIgnoreVersion.TabIndex")));
            this.m_checkIgnoreVersion.Text = resources.GetString("m_checkIgnoreVersion.Text");
            this.m_checkIgnoreVersion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreVersion.TextAlign")));
            this.m_checkIgnoreVersion.Visible = ((bool)(resources.GetObject("m_checkIgnoreVersion.Visible")));
            // 
            // m_checkIgnoreActivity
            // 
            this.m_checkIgnoreActivity.AccessibleDescription = resources.GetString("m_checkIgnoreActivity.AccessibleDescription");
            this.m_checkIgnoreActivity.AccessibleName = resources.GetString("m_checkIgnoreActivity.AccessibleName");
            this.m_checkIgnoreActivity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreActivity.Anchor")));
            this.m_checkIgnoreActivity.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreActivity.Appearance")));
            this.m_checkIgnoreActivity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreActivity.BackgroundImage")));
            this.m_checkIgnoreActivity.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreActivity.CheckAlign")));
            this.m_checkIgnoreActivity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreActivity.Dock")));
            this.m_checkIgnoreActivity.Enabled = ((bool)(resources.GetObject("m_checkIgnoreActivity.Enabled")));
            this.m_checkIgnoreActivity.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreActivity.FlatStyle")));
            this.m_checkIgnoreActivity.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreActivity.Font")));
            this.m_checkIgnoreActivity.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreActivity.Image")));
            this.m_checkIgnoreActivity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreActivity.ImageAlign")));
            this.m_checkIgnoreActivity.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreActivity.ImageIndex")));
            this.m_checkIgnoreActivity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreActivity.ImeMode")));
            this.m_checkIgnoreActivity.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreActivity.Location")));
            this.m_checkIgnoreActivity.Name = "m_checkIgnoreActivity";
            this.m_checkIgnoreActivity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreActivity.RightToLeft")));
            this.m_checkIgnoreActivity.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreActivity.Size")));
            this.m_checkIgnoreActivity.TabIndex = ((int)(resources.GetObject("m_checkIgnoreActivity.TabIndex")));
            this.m_checkIgnoreActivity.Text = resources.GetString("m_checkIgnoreActivity.Text");
            this.m_checkIgnoreActivity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreActivity.TextAlign")));
            this.m_checkIgnoreActivity.Visible = ((bool)(resources.GetObject("m_checkIgnoreActivity.Visible")));
            // 
            // m_checkIgnoreCreator
            // 
            this.m_checkIgnoreCreator.AccessibleDescription = resources.GetString("m_checkIgnoreCreator.AccessibleDescription");
            this.m_checkIgnoreCreator.AccessibleName = resources.GetString("m_checkIgnoreCreator.AccessibleName");
            this.m_checkIgnoreCreator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreCreator.Anchor")));
            this.m_checkIgnoreCreator.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreCreator.Appearance")));
            this.m_checkIgnoreCreator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreCreator.BackgroundImage")));
            this.m_checkIgnoreCreator.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreCreator.CheckAlign")));
            this.m_checkIgnoreCreator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreCreator.Dock")));
            this.m_checkIgnoreCreator.Enabled = ((bool)(resources.GetObject("m_checkIgnoreCreator.Enabled")));
            this.m_checkIgnoreCreator.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreCreator.FlatStyle")));
            this.m_checkIgnoreCreator.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreCreator.Font")));
            this.m_checkIgnoreCreator.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreCreator.Image")));
            this.m_checkIgnoreCreator.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreCreator.ImageAlign")));
            this.m_checkIgnoreCreator.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreCreator.ImageIndex")));
            this.m_checkIgnoreCreator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreCreator.ImeMode")));
            this.m_checkIgnoreCreator.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreCreator.Location")));
            this.m_checkIgnoreCreator.Name = "m_checkIgnoreCreator";
            this.m_checkIgnoreCreator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreCreator.RightToLeft")));
            this.m_checkIgnoreCreator.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreCreator.Size")));
            this.m_checkIgnoreCreator.TabIndex = ((int)(resources.GetObject("m_checkIgnoreCreator.TabIndex")));
            this.m_checkIgnoreCreator.Text = resources.GetString("m_checkIgnoreCreator.Text");
            this.m_checkIgnoreCreator.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreCreator.TextAlign")));
            this.m_checkIgnoreCreator.Visible = ((bool)(resources.GetObject("m_checkIgnoreCreator.Visible")));
            // 
            // m_checkIgnoreDate
            // 
            this.m_checkIgnoreDate.AccessibleDescription = resources.GetString("m_checkIgnoreDate.AccessibleDescription");
            this.m_checkIgnoreDate.AccessibleName = resources.GetString("m_checkIgnoreDate.AccessibleName");
            this.m_checkIgnoreDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreDate.Anchor")));
            this.m_checkIgnoreDate.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreDate.Appearance")));
            this.m_checkIgnoreDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreDate.BackgroundImage")));
            this.m_checkIgnoreDate.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreDate.CheckAlign")));
            this.m_checkIgnoreDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreDate.Dock")));
            this.m_checkIgnoreDate.Enabled = ((bool)(resources.GetObject("m_checkIgnoreDate.Enabled")));
            this.m_checkIgnoreDate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreDate.FlatStyle")));
            this.m_checkIgnoreDate.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreDate.Font")));
            this.m_checkIgnoreDate.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreDate.Image")));
            this.m_checkIgnoreDate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreDate.ImageAlign")));
            this.m_checkIgnoreDate.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreDate.ImageIndex")));
            this.m_checkIgnoreDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreDate.ImeMode")));
            this.m_checkIgnoreDate.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreDate.Location")));
            this.m_checkIgnoreDate.Name = "m_checkIgnoreDate";
            this.m_checkIgnoreDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreDate.RightToLeft")));
            this.m_checkIgnoreDate.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreDate.Size")));
            this.m_checkIgnoreDate.TabIndex = ((int)(resources.GetObject("m_checkIgnoreDate.TabIndex")));
            this.m_checkIgnoreDate.Text = resources.GetString("m_checkIgnoreDate.Text");
            this.m_checkIgnoreDate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreDate.TextAlign")));
            this.m_checkIgnoreDate.Visible = ((bool)(resources.GetObject("m_checkIgnoreDate.Visible")));
            // 
            // m_checkIgnoreIdent
            // 
            this.m_checkIgnoreIdent.AccessibleDescription = resources.GetString("m_checkIgnoreIdent.AccessibleDescription");
            this.m_checkIgnoreIdent.AccessibleName = resources.GetString("m_checkIgnoreIdent.AccessibleName");
            this.m_checkIgnoreIdent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreIdent.Anchor")));
            this.m_checkIgnoreIdent.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreIdent.Appearance")));
            this.m_checkIgnoreIdent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreIdent.BackgroundImage")));
            this.m_checkIgnoreIdent.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreIdent.CheckAlign")));
            this.m_checkIgnoreIdent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreIdent.Dock")));
            this.m_checkIgnoreIdent.Enabled = ((bool)(resources.GetObject("m_checkIgnoreIdent.Enabled")));
            this.m_checkIgnoreIdent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreIdent.FlatStyle")));
            this.m_checkIgnoreIdent.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreIdent.Font")));
            this.m_checkIgnoreIdent.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreIdent.Image")));
            this.m_checkIgnoreIdent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreIdent.ImageAlign")));
            this.m_checkIgnoreIdent.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreIdent.ImageIndex")));
            this.m_checkIgnoreIdent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreIdent.ImeMode")));
            this.m_checkIgnoreIdent.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreIdent.Location")));
            this.m_checkIgnoreIdent.Name = "m_checkIgnoreIdent";
            this.m_checkIgnoreIdent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreIdent.RightToLeft")));
            this.m_checkIgnoreIdent.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreIdent.Size")));
            this.m_checkIgnoreIdent.TabIndex = ((int)(resources.GetObject("m_checkIgnoreIdent.TabIndex")));
            this.m_checkIgnoreIdent.Text = resources.GetString("m_checkIgnoreIdent.Text");
            this.m_checkIgnoreIdent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreIdent.TextAlign")));
            this.m_checkIgnoreIdent.Visible = ((bool)(resources.GetObject("m_checkIgnoreIdent.Visible")));
            // 
            // OptionCompare
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.lblCompareText);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.m_pictureBoxCompare);
            this.Controls.Add(this.m_checkIgnoreVersion);
            this.Controls.Add(this.m_checkIgnoreActivity);
            this.Controls.Add(this.m_checkIgnoreCreator);
            this.Controls.Add(this.m_checkIgnoreDate);
            this.Controls.Add(this.m_checkIgnoreIdent);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "OptionCompare";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

		}

		private void MyInitializeComponent()
		{
            this.RestoreDefaults += new System.EventHandler(this.ButtonRestoreDefault_Click);
		}

        /// <summary>
        /// Only ticks the five boxes; Settings.Project stays unchanged until Save runs.
        /// </summary>
        private void ButtonRestoreDefault_Click(object sender, EventArgs e)
        {
            m_checkIgnoreActivity.Checked = true;
            m_checkIgnoreCreator.Checked = true;
            m_checkIgnoreDate.Checked = true;
            m_checkIgnoreIdent.Checked = true;
            m_checkIgnoreVersion.Checked = true;
        }
		#endregion
	}
}
