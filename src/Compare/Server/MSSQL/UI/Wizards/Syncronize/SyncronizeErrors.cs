/*
 * Shows the state messages recorded for the currently active sync object as a wizard step, with
 * one tree row per message and an error, warning or success icon. On selection it refills the tree
 * from Params.ActiveObject, labels the object and its type, and locks the selected control. The
 * back link unlocks it and returns to the Objects step, so the lock and unlock calls stay paired.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	/// <summary>
	/// Summary description for SyncronizeErrors.
	/// </summary>
	public class SyncronizeErrors : WizardControl
	{
		private DevExpress.XtraTreeList.TreeList m_tree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnDescr;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnIcon;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_editImage;
		private System.Windows.Forms.Panel m_pnlObject;
		private System.Windows.Forms.Label m_lblObject;
		private System.Windows.Forms.Panel m_pnlBottom;
		private System.Windows.Forms.LinkLabel m_lnkBack;
	
		public SyncronizeErrors()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            TreeHelper.ApplyStyle(m_tree, true);
			base.StepName = "Errors";
			base.Caption = "Errors";
            base.BannerCaption = Settings.GetResString("SyncErrorsCaption");
            base.BannerText = Settings.GetResString("SychErrorText");
			base.HelpPageName = "";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_tree = new DevExpress.XtraTreeList.TreeList();
            this.m_columnIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_editImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.m_columnDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_pnlObject = new System.Windows.Forms.Panel();
            this.m_lblObject = new System.Windows.Forms.Label();
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_lnkBack = new System.Windows.Forms.LinkLabel();

            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editImage)).BeginInit();
            this.m_pnlObject.SuspendLayout();
            this.m_pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tree
            // 
            this.m_tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.m_tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_columnIcon,
            this.m_columnDescr});
            this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tree.Location = new System.Drawing.Point(11, 20);
            this.m_tree.Name = "m_tree";
            this.m_tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editImage});
            this.m_tree.Size = new System.Drawing.Size(506, 208);
            this.m_tree.TabIndex = 0;
            this.m_tree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None; 
            this.m_tree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.m_tree_CalcNodeHeight);
            // 
            // m_columnIcon
            // 
            this.m_columnIcon.ColumnEdit = this.m_editImage;
            this.m_columnIcon.FieldName = "treeListColumn1";
            this.m_columnIcon.MinWidth = 22;
            this.m_columnIcon.Name = "m_columnIcon";
            this.m_columnIcon.OptionsColumn.AllowSize = false;
            this.m_columnIcon.OptionsColumn.FixedWidth = true;
            this.m_columnIcon.Visible = true;
            this.m_columnIcon.VisibleIndex = 0;
            this.m_columnIcon.Width = 22;
            // 
            // m_editImage
            // 
            this.m_editImage.Name = "m_editImage";
            this.m_editImage.ReadOnly = true;
            // 
            // m_columnDescr
            // 
            this.m_columnDescr.Caption = "Description";
            this.m_columnDescr.FieldName = "treeListColumn1";
            this.m_columnDescr.Name = "m_columnDescr";
            this.m_columnDescr.Visible = true;
            this.m_columnDescr.VisibleIndex = 1;
            this.m_columnDescr.Width = 107;
            // 
            // m_pnlObject
            // 
            this.m_pnlObject.Controls.Add(this.m_lblObject);
            this.m_pnlObject.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlObject.Location = new System.Drawing.Point(11, 0);
            this.m_pnlObject.Name = "m_pnlObject";
            this.m_pnlObject.Size = new System.Drawing.Size(506, 20);
            this.m_pnlObject.TabIndex = 1;
            // 
            // m_lblObject
            // 
            this.m_lblObject.AutoSize = true;
            this.m_lblObject.Location = new System.Drawing.Point(0, 0);
            this.m_lblObject.Name = "m_lblObject";
            this.m_lblObject.Size = new System.Drawing.Size(41, 13);
            this.m_lblObject.TabIndex = 2;
            this.m_lblObject.Text = "Object:";
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Controls.Add(this.m_lnkBack);
            this.m_pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlBottom.Location = new System.Drawing.Point(11, 228);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(506, 28);
            this.m_pnlBottom.TabIndex = 2;
            // 
            // m_lnkBack
            // 
            this.m_lnkBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lnkBack.Location = new System.Drawing.Point(408, 8);
            this.m_lnkBack.Name = "m_lnkBack";
            this.m_lnkBack.Size = new System.Drawing.Size(100, 23);
            this.m_lnkBack.TabIndex = 0;
            this.m_lnkBack.TabStop = true;
            this.m_lnkBack.Text = "<< Back to list";
            this.m_lnkBack.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lnkBack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkBack_LinkClicked);
            // 
            // SyncronizeErrors
            // 
            this.Controls.Add(this.m_tree);
            this.Controls.Add(this.m_pnlBottom);
            this.Controls.Add(this.m_pnlObject);
            this.Name = "SyncronizeErrors";
            this.Padding = new System.Windows.Forms.Padding(11, 0, 11, 0);
            this.Size = new System.Drawing.Size(528, 256);

            ((System.ComponentModel.ISupportInitialize)(this.m_tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editImage)).EndInit();
            this.m_pnlObject.ResumeLayout(false);
            this.m_pnlObject.PerformLayout();
            this.m_pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
		#region WizardControl abstract members
		public override void OnFirstSelect()
		{
			base.TopBanner = wizard.TopBannerList.Images[6];
		}

		public override void OnSelected(WizardControlEventArgs e)
		{
			// Clears old rows and repaints before loading. The label reads "Object: <caption>
			// Type: <master caption>", or is blanked when there is no active object.
			m_tree.ClearNodes();
			wizard.Refresh();
			LoadMessages();
			if (wizard.Params.ActiveObject != null)
				m_lblObject.Text = "Object: <" + wizard.Params.ActiveObject.SyncObject.Caption + ">   Type: <" + wizard.Params.ActiveObject.SyncObject.MasterObject.Caption + ">";
			else
				m_lblObject.Text = string.Empty;
			// Stays locked until m_lnkBack_LinkClicked unlocks it.
			wizard.LockSelectedControl();
			wizard.Refresh();
		}

		public override void OnDeselected(WizardControlEventArgs e)
		{
		}
		#endregion
		#region Custom's Properties, Methods, Events
		private SyncronizeWizard wizard
		{
			get {return WizardForm as SyncronizeWizard;}
		}
		/// <summary>
		/// Adds one root node per StateInfo. Error and Warning get their own icons, and every other
		/// state gets the success icon. Row text is state.ToString(), and the StateInfo is kept in
		/// Tag. BeginUpdate/EndUpdate batch the redraw. Any exception is swallowed, leaving
		/// whatever rows were already added.
		/// </summary>
		private void LoadMessages()
		{
			try
			{
				m_tree.BeginUpdate();
				try
				{
					m_tree.Nodes.Clear();

                    if (wizard.Params.ActiveObject != null)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode node;
                        foreach (StateInfo state in wizard.Params.ActiveObject.State.States)
                        {
                            node = m_tree.AppendNode(null, null);
                            switch (state.State)
                            {

                                case Quest.Compare.Server.MSSQL.PL.Enumerators.ObjectState.Error:
                                    node.SetValue(m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Error));
                                    break;
                                case Quest.Compare.Server.MSSQL.PL.Enumerators.ObjectState.Warning:
                                    node.SetValue(m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Warning));
                                    break;
                                default:
                                    node.SetValue(m_columnIcon, Settings.Images.GetStateImage(ImageListContainer.StateImages.Success));
                                    break;
                            }
                            node.SetValue(m_columnDescr, state.ToString());
                            node.Tag = state;
                        }
                    }
				}
                finally
                {
                    m_tree.EndUpdate();
                }
			}
			catch {}
		}
		#endregion

		#region UI handlers
		private void m_tree_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
		{
			// Detaching on the first call means the height is computed only once: the font height
			// of "A", truncated, plus 7. For example, 13.8 gives 13 + 7 = 20, which is then set as
			// RowHeight for all rows.
			m_tree.CalcNodeHeight -= new CalcNodeHeightEventHandler(m_tree_CalcNodeHeight);
			Graphics gi = m_tree.CreateGraphics();
			SizeF size = gi.MeasureString("A", m_tree.Font);
			int height = (int)size.Height + 7;
			m_tree.RowHeight = height;
			e.NodeHeight = height;
		}

		private void m_lnkBack_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Releases the lock taken in OnSelected before returning to the Objects step.
			wizard.UnlockSelectedControl();
            wizard.SelectStep("Objects");
		}

		#endregion

	}
}
