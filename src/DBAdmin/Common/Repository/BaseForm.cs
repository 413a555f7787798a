using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Summary description for BaseForm.
	/// </summary>
	public class BaseForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		#region WINDOWS APIs

		public const uint WM_USER = 0x0400;
		public const uint WM_APP = 0x8000;

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

		[DllImport("user32.dll")]
		public static extern uint SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

		#endregion

		public BaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Subscribes to the shared LookAndFeelEx instance. Dispose must unsubscribe, or the
			// instance keeps this form alive and keeps calling it.
			MyInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// A new delegate with the same target and method removes the earlier subscription.
				LookAndFeelEx.Instance.StyleChanged -= new EventHandler(Instance_StyleChanged);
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
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "BaseForm";
		}
		#endregion

		private void MyInitializeComponent()
		{
			LookAndFeelEx.Instance.StyleChanged += new EventHandler(Instance_StyleChanged);
		}

		private void Instance_StyleChanged(object sender, EventArgs e)
		{
			DoStyleChanged();
		}

		
		/// <summary>
		/// Derived forms override this to react to style changes; the base does nothing.
		/// </summary>
		protected virtual void DoStyleChanged()
		{
		}
	}
}
