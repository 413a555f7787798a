/*
 * Designer-built form with no behavior of its own. It only places a checked list box, a syntax
 * editor, a tree list, a nav bar with one expanded group and a print control at fixed positions.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL
{
	/// <summary>
	/// Summary description for TestForm.
	/// </summary>
	public class TestForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControl1;
		private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor1;
		private DevExpress.XtraTreeList.TreeList treeList1;
		private DevExpress.XtraNavBar.NavBarControl navBarControl1;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
		private DevExpress.XtraPrinting.Control.PrintControl printControl1;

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

		/// <summary>
		/// BeginInit and EndInit bracket the setup of controls that support batched initialization,
		/// and layout stays suspended until every control has been added.
		/// </summary>
		private void InitializeComponent()
		{
			ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
			this.checkedListBoxControl1 = new DevExpress.XtraEditors.CheckedListBoxControl();
			this.syntaxEditor1 = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
			this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
			this.printControl1 = new DevExpress.XtraPrinting.Control.PrintControl();
			((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// checkedListBoxControl1
			// 
			this.checkedListBoxControl1.Location = new System.Drawing.Point(372, 100);
			this.checkedListBoxControl1.Name = "checkedListBoxControl1";
			this.checkedListBoxControl1.Size = new System.Drawing.Size(120, 95);
			this.checkedListBoxControl1.TabIndex = 0;
			// 
			// syntaxEditor1
			// 
			this.syntaxEditor1.Document = document1;
			this.syntaxEditor1.Location = new System.Drawing.Point(52, 12);
			this.syntaxEditor1.Name = "syntaxEditor1";
			this.syntaxEditor1.Size = new System.Drawing.Size(300, 148);
			this.syntaxEditor1.TabIndex = 1;
			// 
			// treeList1
			// 
			this.treeList1.Location = new System.Drawing.Point(364, 32);
			this.treeList1.Name = "treeList1";
			this.treeList1.Size = new System.Drawing.Size(288, 200);
			this.treeList1.TabIndex = 2;
			// 
			// navBarControl1
			// 
			this.navBarControl1.ActiveGroup = this.navBarGroup1;
			this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
																							this.navBarGroup1});
			this.navBarControl1.Location = new System.Drawing.Point(276, 220);
			this.navBarControl1.Name = "navBarControl1";
			this.navBarControl1.Size = new System.Drawing.Size(140, 300);
			this.navBarControl1.TabIndex = 3;
			this.navBarControl1.Text = "navBarControl1";
			// 
			// navBarGroup1
			// 
			this.navBarGroup1.Caption = "navBarGroup1";
			this.navBarGroup1.Expanded = true;
			this.navBarGroup1.Name = "navBarGroup1";
			// 
			// printControl1
			// 
			this.printControl1.IsMetric = true;
			this.printControl1.Location = new System.Drawing.Point(60, 36);
			this.printControl1.Name = "printControl1";
			this.printControl1.Size = new System.Drawing.Size(488, 240);
			this.printControl1.TabIndex = 4;
			// 
			// TestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(651, 273);
			this.Controls.Add(this.printControl1);
			this.Controls.Add(this.navBarControl1);
			this.Controls.Add(this.treeList1);
			this.Controls.Add(this.syntaxEditor1);
			this.Controls.Add(this.checkedListBoxControl1);
			this.Name = "TestForm";
			this.Text = "TestForm";
			((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
			this.ResumeLayout(false);
		}

		public TestForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
	}
}
