/*
 * Lists the recorded synchronization runs in a tree, one row per entry showing its date and both
 * server names, and opens the files kept for the selected run. The constructor builds the
 * controls, styles the tree and loads the history. loadHist fills the rows and focuses the newest
 * entry. invalidateActions runs after each load and on every focus change; it enables each file
 * button only when its file exists and stores the path in that button's Tag, which the click
 * handlers then read. Escape closes the form, and F1 raises HelpActivated.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Quest.DBAdmin.CnS.Common;
using Quest.Compare.Server.MSSQL.PL.SyncManager;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	/// <summary>
	/// Summary description for HistoryDialog.
	/// </summary>
	public partial class HistoryDialog : System.Windows.Forms.Form
	{      
		public HistoryDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			TreeHelper.ApplyStyle( m_tree, true );
			// The history is loaded in the constructor, so the tree is filled before the form is
			// first shown.
			loadHist();

			this.KeyDown += new KeyEventHandler (HistoryDialog_KeyDown);

			m_btnClose.Text = Settings.GetResString ("btnClose");
		}

		private void loadHist()
		{
			// Tracks the entry with the latest SyncDate. Because the comparison is strict, the
			// first of several equal dates wins, and an entry dated DateTime.MinValue is never
			// chosen.
			DevExpress.XtraTreeList.Nodes.TreeListNode recentNode = null;
			DateTime recentDate = DateTime.MinValue;

			try
			{
				SyncHistory[] history = SyncHistory.ReadHistory();
				// BeginUpdate stops the tree from redrawing after each appended node; the finally
				// ensures EndUpdate runs even if appending fails.
				m_tree.BeginUpdate();
				try
				{
					m_tree.Nodes.Clear();
					foreach( SyncHistory h in history )
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode node = m_tree.AppendNode (null, null);
						node.SetValue (m_columnDate, h.SyncDate);
						node.SetValue (m_columnFromServer, h.FromServer );
						node.SetValue (m_columnToServer, h.ToServer );
						// The SyncHistory object is kept in Tag so that invalidateActions can read
						// its file names back.
						node.Tag = h;

						if( h.SyncDate > recentDate )
						{
							recentDate = h.SyncDate;
							recentNode = node;
						}
					}
				}
				finally
				{
					m_tree.EndUpdate();
				}
			}
			catch( Exception e )
			{
				// A read failure is shown to the user but not rethrown, so the dialog still opens
				// and the button states are still refreshed below.
				MessageBox.Show( this, e.Message, Settings.AppName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error ); 
			}

			m_columnDate.SortOrder = SortOrder.Ascending;
			try
			{
				// If focusing the newest node throws, the first row is focused instead, provided
				// the tree has any rows.
				if( recentNode != null )
					m_tree.FocusedNode = recentNode;
			}
			catch
			{
				if( m_tree.Nodes.Count > 0 )
					m_tree.FocusedNode = m_tree.Nodes.FirstNode;
			}
			invalidateActions();
		}

		private void invalidateActions()
		{
			if( m_tree.FocusedNode != null &&
				m_tree.FocusedNode.Tag != null )
			{
				SyncHistory item = (SyncHistory)m_tree.FocusedNode.Tag;
				// Each of the three file buttons is handled the same way: when its file exists, it
				// is enabled and gets the path in Tag and tooltip; otherwise it is disabled with a
				// null Tag and an empty tooltip.
				if( File.Exists( item.SyncFileName ) )
				{
					m_btnSyncScript.Enabled = true;
					m_btnSyncScript.Tag = item.SyncFileName;
					m_toolTip.SetToolTip( m_btnSyncScript, item.SyncFileName );
				}
				else
				{
					m_btnSyncScript.Enabled = false;
					m_btnSyncScript.Tag = null;
					m_toolTip.SetToolTip( m_btnSyncScript, String.Empty );
				}

				if( File.Exists( item.BackFileName ) )
				{
					m_btnBackScript.Enabled = true;
					m_btnBackScript.Tag = item.BackFileName;
					m_toolTip.SetToolTip( m_btnBackScript, item.BackFileName );
				}
				else
				{
					m_btnBackScript.Enabled = false;
					m_btnBackScript.Tag = null;
					m_toolTip.SetToolTip( m_btnBackScript, String.Empty );
				}

				if( File.Exists( item.LogFileName ) )
				{
					m_btnSyncLog.Enabled = true;
					m_btnSyncLog.Tag = item.LogFileName;
					m_toolTip.SetToolTip( m_btnSyncLog, item.LogFileName );
				}
				else
				{
					m_btnSyncLog.Enabled = false;
					m_btnSyncLog.Tag = null;
					m_toolTip.SetToolTip( m_btnSyncLog, String.Empty );
				}
			}
			else
			{
				m_btnSyncScript.Enabled = false;
				m_btnSyncScript.Tag = null;
				m_toolTip.SetToolTip( m_btnSyncScript, String.Empty );

				m_btnBackScript.Enabled = false;
				m_btnBackScript.Tag = null;
				m_toolTip.SetToolTip( m_btnBackScript, String.Empty );

				m_btnSyncLog.Enabled = false;
				m_btnSyncLog.Tag = null;
				m_toolTip.SetToolTip( m_btnSyncLog, String.Empty );
			}

			// Clear depends only on whether any rows exist, not on which row has focus.
			m_btnClear.Enabled = m_tree.Nodes.Count > 0;
		}

		private void clearHist()
		{
			SyncHistory.ClearHistory();
			// Reloading makes the tree and buttons reflect whatever ReadHistory returns after
			// clearing.
			loadHist();
		}

		private void m_tree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			invalidateActions();
		}

		private void m_btnView_Click(object sender, System.EventArgs e)
		{
			// Both script buttons share this handler, and the path comes from the sender's Tag.
			// The file is checked again because it may have been removed after the button was
			// enabled.
			if( sender is Control && (sender as Control ).Tag is string )
			{
				string fileName = (sender as Control ).Tag as string;
				if( fileName == string.Empty )
					return;

				if( File.Exists( fileName ) )
				{
					// The path is quoted so that a name containing spaces reaches Notepad as one
					// argument.
					Process.Start( "notepad.exe", "\"" + fileName + "\"" );
				}
				else
				{
					MessageBox.Show( this, "File does not exist", Settings.AppName );
				}
			}
		}

		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void m_btnClear_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, 
				"Clear synchronization history?", Settings.AppName,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question ) == DialogResult.Yes )
			{
				clearHist();
			}
		}

		/// <summary>
		/// Raised on F1 with a help topic path; nothing happens when no handler is attached.
		/// </summary>
		internal event HelpEventHandlerAdv HelpActivated;
 
		private void HistoryDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// The designer sets KeyPreview, so the form receives these keys before the focused
			// control does.
			if (e.KeyCode == Keys.Escape)
			{
				Close ();
			}		
			else if (e.KeyCode == Keys.F1)
			{
				if (HelpActivated != null)
					HelpActivated (this, new HelpEventArgsAdv (@"/Server_Compare/Synchronization_History.htm"));
			}
		}

		private void m_btnSyncLog_Click(object sender, System.EventArgs e)
		{
			if( sender is Control && (sender as Control ).Tag is string )
			{
				string fileName = (sender as Control ).Tag as string;
				if( fileName == string.Empty )
					return;

				if( File.Exists( fileName ) )
				{
					// Log files open in SyncLogDialog, shown modally over this form, instead of in
					// Notepad.
					SyncLogDialog dlg = new SyncLogDialog();
					dlg.LoadLog( fileName );
					dlg.ShowDialog( this );
				}
				else
				{
					MessageBox.Show( this, "File does not exist", Settings.AppName );
				}
			}
		}

		private void HistoryDialog_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
