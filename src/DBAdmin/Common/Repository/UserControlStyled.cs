using System;
using System.Windows.Forms;

namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// A user control whose child controls take the application's control styles when it is
	/// loaded and again whenever LookAndFeelEx changes the style.
	/// </summary>
	public class UserControlStyled : UserControl
	{
		public UserControlStyled()
		{
			LookAndFeelEx.Instance.StyleChanged += new EventHandler(LookAndFeel_StyleChanged);
		}

		protected override void OnLoad(EventArgs e)
		{
			ControlStyles.Instance.PrepareControls(this);
			base.OnLoad(e);
		}

		private void LookAndFeel_StyleChanged(object sender, EventArgs e)
		{
			ControlStyles.Instance.PrepareControls(this);
		}

		/// <summary>
		/// The style event lives on a shared instance, so the handler is removed here or the
		/// instance would keep the control alive.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				LookAndFeelEx.Instance.StyleChanged -= new EventHandler(LookAndFeel_StyleChanged);
			}
			base.Dispose(disposing);
		}
	}
}
