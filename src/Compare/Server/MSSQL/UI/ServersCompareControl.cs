/*
 * Runs the whole compare window: a bar manager with menu, toolbar and status bar, a group tree on
 * the left and a detail area filling the rest, with every bar item wired to one click handler. A
 * project comes in through setProject, Connect or OpenProject set its two connection options,
 * LoadServers turns each into a ServerObject through loadServer, and Compare merges both into
 * m_root, which feeds the tree while the tree's selection feeds the detail area. Loading,
 * refreshing and snapshot writing run inside dmgProgressBar through static workers that receive
 * their arguments as an object array. Each state change ends in invalidateCommands, which enables
 * commands from m_root, its checks and the options.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraBars;
using Quest.DBAdmin.CnS.Common;
using Quest.DBAdmin.Common.UI;
using Quest.DBAdmin.Common.UI.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.UI.ConnectDlg;
using Quest.Compare.Server.MSSQL.UI.Dialogs;
using Quest.Compare.Server.MSSQL.UI.Licence;
using Quest.Compare.Server.MSSQL.UI.Reports;
using Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize;

namespace Quest.Compare.Server.MSSQL.UI
{
	/// <summary>
	/// The main control: owns the project, connects or opens both sides, compares them and hosts
	/// the result tree, the detail area and every command of the program.
	/// </summary>
	public class ServersCompareControl : UserControl
	{
		/// <summary>
		/// Each pair of entries is a description and a pattern, separated by '|'.
		/// </summary>
		private const string ProjectFilter = "Server Compare projects (*.scp)|*.scp|All files (*.*)|*.*";

		private IContainer components;
		private BarManager m_barManager;
		private Bar m_barMainMenu;
		private Bar m_barTools;
		private Bar m_barStatus;
		private BarSubItem m_menuFile;
		private BarSubItem m_menuRecent;
		private BarSubItem m_menuServers;
		private BarSubItem m_menuView;
		private BarSubItem m_menuTools;
		private BarSubItem m_menuHelp;
		private BarButtonItem m_itemNew;
		private BarButtonItem m_itemOpen;
		private BarButtonItem m_itemSave;
		private BarButtonItem m_itemSaveAs;
		private BarButtonItem m_itemExit;
		private BarButtonItem m_itemConnect;
		private BarButtonItem m_itemRefresh;
		private BarButtonItem m_itemSynchronize;
		private BarButtonItem m_itemSnapshot;
		private BarButtonItem m_itemHistory;
		private BarButtonItem m_itemOptions;
		private BarButtonItem m_itemPrint;
		private BarButtonItem m_itemShowIdentical;
		private BarButtonItem m_itemShowDifferent;
		private BarButtonItem m_itemShowAddition;
		private BarButtonItem m_itemShowMissing;
		private BarButtonItem m_itemHelp;
		private BarButtonItem m_itemRegister;
		private BarButtonItem m_itemTrial;
		private BarButtonItem m_itemAbout;
		private BarStaticItem m_itemStatus;
		private BrowseGroupsControl m_groups;
		private Splitter m_splitter;
		private DetailAreaControl m_details;

		/// <summary>
		/// Never null: an empty project until setProject replaces it.
		/// </summary>
		private ProjectData m_data = new ProjectData();
		/// <summary>
		/// Null while nothing is loaded; the command state and most commands test it first.
		/// </summary>
		private ConsolidateObject m_root;
		private bool m_showMainMenu = true;
		private bool m_showToolbars = true;
		private bool m_showStatusBar = true;

		public ServersCompareControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Layout
		/// <summary>
		/// Items must be made after m_barManager, because newItem registers each one there, and
		/// before the menus and bars that link them. The four filter toggles start pressed, and the
		/// closing invalidateCommands leaves Synchronize, Print and Refresh disabled, since there
		/// is no root and no options yet.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			m_barManager = new BarManager(components);
			m_groups = new BrowseGroupsControl();
			m_splitter = new Splitter();
			m_details = new DetailAreaControl();
			SuspendLayout();

			m_itemNew = newItem("&New", Keys.Control | Keys.N);
			m_itemOpen = newItem("&Open...", Keys.Control | Keys.O);
			m_itemSave = newItem("&Save", Keys.Control | Keys.S);
			m_itemSaveAs = newItem("Save &As...", Keys.None);
			m_itemExit = newItem("E&xit", Keys.None);
			m_itemConnect = newItem("&Connect...", Keys.Control | Keys.K);
			m_itemRefresh = newItem("&Refresh and Compare", Keys.F5);
			m_itemSynchronize = newItem("S&ynchronize...", Keys.Control | Keys.Y);
			m_itemSnapshot = newItem("Create S&napshot...", Keys.None);
			m_itemHistory = newItem("Synchronization &History...", Keys.None);
			m_itemOptions = newItem("&Options...", Keys.None);
			m_itemPrint = newItem("&Print Report...", Keys.Control | Keys.P);
			m_itemShowIdentical = newToggle("Show &Identical");
			m_itemShowDifferent = newToggle("Show &Different");
			m_itemShowAddition = newToggle("Show Only on &First");
			m_itemShowMissing = newToggle("Show Only on &Second");
			m_itemHelp = newItem("&Help Topics", Keys.F1);
			m_itemRegister = newItem("&Register...", Keys.None);
			m_itemTrial = newItem("&Trial Information...", Keys.None);
			m_itemAbout = newItem("&About...", Keys.None);
			m_itemStatus = new BarStaticItem();
			m_itemStatus.Caption = "Ready";
			m_barManager.Items.Add(m_itemStatus);

			m_menuRecent = newSubItem("Recent &Files");
			m_menuRecent.Popup += new EventHandler(m_menuRecent_Popup);
			m_menuFile = newSubItem("&File");
			m_menuFile.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_itemNew), new LinkPersistInfo(m_itemOpen), new LinkPersistInfo(m_itemSave),
				new LinkPersistInfo(m_itemSaveAs), new LinkPersistInfo(m_menuRecent, true), new LinkPersistInfo(m_itemExit, true)});
			m_menuServers = newSubItem("&Servers");
			m_menuServers.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_itemConnect), new LinkPersistInfo(m_itemRefresh), new LinkPersistInfo(m_itemSynchronize, true),
				new LinkPersistInfo(m_itemSnapshot), new LinkPersistInfo(m_itemHistory)});
			m_menuView = newSubItem("&View");
			m_menuView.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_itemShowIdentical), new LinkPersistInfo(m_itemShowDifferent),
				new LinkPersistInfo(m_itemShowAddition), new LinkPersistInfo(m_itemShowMissing)});
			m_menuTools = newSubItem("&Tools");
			m_menuTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_itemOptions), new LinkPersistInfo(m_itemPrint, true)});
			m_menuHelp = newSubItem("&Help");
			m_menuHelp.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_itemHelp), new LinkPersistInfo(m_itemRegister, true),
				new LinkPersistInfo(m_itemTrial), new LinkPersistInfo(m_itemAbout, true)});

			m_barMainMenu = new Bar(m_barManager, "Main Menu");
			m_barMainMenu.DockStyle = BarDockStyle.Top;
			m_barMainMenu.OptionsBar.UseWholeRow = true;
			m_barMainMenu.OptionsBar.MultiLine = true;
			m_barMainMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_menuFile), new LinkPersistInfo(m_menuServers), new LinkPersistInfo(m_menuView),
				new LinkPersistInfo(m_menuTools), new LinkPersistInfo(m_menuHelp)});
			m_barTools = new Bar(m_barManager, "Tools");
			m_barTools.DockStyle = BarDockStyle.Top;
			m_barTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_itemNew), new LinkPersistInfo(m_itemOpen), new LinkPersistInfo(m_itemSave),
				new LinkPersistInfo(m_itemConnect, true), new LinkPersistInfo(m_itemRefresh), new LinkPersistInfo(m_itemSynchronize),
				new LinkPersistInfo(m_itemShowIdentical, true), new LinkPersistInfo(m_itemShowDifferent),
				new LinkPersistInfo(m_itemShowAddition), new LinkPersistInfo(m_itemShowMissing),
				new LinkPersistInfo(m_itemPrint, true)});
			m_barStatus = new Bar(m_barManager, "Status Bar");
			m_barStatus.DockStyle = BarDockStyle.Bottom;
			m_barStatus.OptionsBar.UseWholeRow = true;
			m_barStatus.OptionsBar.DrawDragBorder = false;
			m_barStatus.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(m_itemStatus) });
			m_barManager.Bars.AddRange(new Bar[] { m_barMainMenu, m_barTools, m_barStatus });
			m_barManager.MainMenu = m_barMainMenu;
			m_barManager.StatusBar = m_barStatus;
			m_barManager.ItemClick += new ItemClickEventHandler(m_barManager_ItemClick);

			m_groups.Dock = DockStyle.Left;
			m_groups.Name = "m_groups";
			m_groups.Width = 320;
			m_groups.ActiveObjectChanged += new EventHandler(m_groups_ActiveObjectChanged);
			m_groups.ChecksChanged += new EventHandler(m_groups_ChecksChanged);
			m_groups.ObjectActionClick += new ObjectActionEventHandler(objectActionClick);
			m_splitter.Dock = DockStyle.Left;
			m_details.Dock = DockStyle.Fill;
			m_details.Name = "m_details";
			m_details.ActiveObjectDoubleClick += new EventHandler(m_details_ActiveObjectDoubleClick);
			m_details.MessageObjectDoubleClick += new EventHandler(m_details_MessageObjectDoubleClick);
			m_details.ObjectActionClick += new ObjectActionEventHandler(objectActionClick);

			Controls.Add(m_details);
			Controls.Add(m_splitter);
			Controls.Add(m_groups);
			m_barManager.Form = this;
			Name = "ServersCompareControl";
			Size = new Size(646, 429);
			ResumeLayout(false);

			m_itemShowIdentical.Down = m_itemShowDifferent.Down = m_itemShowAddition.Down = m_itemShowMissing.Down = true;
			invalidateCommands();
		}

		private BarButtonItem newItem(string caption, Keys shortcut)
		{
			BarButtonItem item = new BarButtonItem();
			item.Caption = caption;
			// The hint drops accelerators and ellipses, so "Save &As..." shows as "Save As".
			item.Hint = caption.Replace("&", "").Replace("...", "");
			if (shortcut != Keys.None)
				item.ItemShortcut = new BarShortcut(shortcut);
			m_barManager.Items.Add(item);
			return item;
		}

		private BarButtonItem newToggle(string caption)
		{
			BarButtonItem item = newItem(caption, Keys.None);
			// Check style makes a click flip Down, which applyFilter reads.
			item.ButtonStyle = BarButtonStyle.Check;
			return item;
		}

		private BarSubItem newSubItem(string caption)
		{
			BarSubItem item = new BarSubItem();
			item.Caption = caption;
			m_barManager.Items.Add(item);
			return item;
		}
		#endregion

		#region Properties
		public bool ShowMainMenu
		{
			get { return m_showMainMenu; }
			// The flag and the bar's visibility are set together; the other two properties do the
			// same.
			set { m_showMainMenu = value; m_barMainMenu.Visible = value; }
		}

		public bool ShowToolbars
		{
			get { return m_showToolbars; }
			set { m_showToolbars = value; m_barTools.Visible = value; }
		}

		public bool ShowStatusBar
		{
			get { return m_showStatusBar; }
			set { m_showStatusBar = value; m_barStatus.Visible = value; }
		}

		/// <summary>
		/// The current project.
		/// </summary>
		public ProjectData Data
		{
			get { return m_data; }
		}

		/// <summary>
		/// Root of the current comparison; null until something is loaded.
		/// </summary>
		public ConsolidateObject RootObject
		{
			get { return m_root; }
		}
		#endregion

		#region Project
		/// <summary>
		/// Starts an empty project and, when the user asks for it at start-up, the connect dialog.
		/// </summary>
		public void NewProject()
		{
			setProject(new ProjectData());
			// ConnectOnStartup is true when the registry holds no readable value.
			if (Settings.ConnectOnStartup)
				Connect();
		}

		/// <summary>
		/// Opens a project file, then reconnects or reopens both sides and compares them.
		/// </summary>
		public void OpenProject(string fileName)
		{
			ProjectData data;
			try
			{
				data = ProjectData.Load(fileName);
			}
			catch (Exception ex)
			{
				// A file that fails to load leaves the current project and its servers untouched.
				showError(ex.Message);
				return;
			}
			setProject(data);
			// Only a file that loaded is added to the recent list.
			Settings.AddRecentFile(fileName);
			// Without a saved password the connect dialog asks for it first.
			if (data.PasswordMissing)
				Connect();
			else
				LoadServers();
		}

		public void SaveProject(string fileName)
		{
			// Errors of the save reach the caller; the recent list and the status change only
			// after it succeeds.
			m_data.Save(fileName);
			Settings.AddRecentFile(fileName);
			setStatus("Project saved to " + fileName);
		}

		private void setProject(ProjectData data)
		{
			m_data = data;
			// Settings.Project is shared state, so the new project's settings take effect for
			// everything reading it, and the old comparison is dropped from both views.
			Settings.Project = data.Settings;
			m_root = null;
			m_groups.Groups = null;
			m_details.RootObject = null;
			invalidateCommands();
		}

		private void saveProject(bool askName)
		{
			string fileName = m_data.FileName;
			// Save As, or Save of a project that has no file yet, asks for a name; the dialog
			// starts at the current one.
			if (askName || fileName.Length == 0)
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = ProjectFilter;
				dlg.FileName = fileName;
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				fileName = dlg.FileName;
			}
			try
			{
				SaveProject(fileName);
			}
			catch (Exception ex)
			{
				showError(ex.Message);
			}
		}
		#endregion

		#region Connect, load and compare
		/// <summary>
		/// Asks for both sides; on OK loads them and compares.
		/// </summary>
		public void Connect()
		{
			frmBiConnectDlg dlg = new frmBiConnectDlg();
			dlg.HelpActivated += new HelpEventHandlerAdv(helpActivated);
			// The dialog writes into the options it is given, so it gets copies and Cancel
			// leaves the project as it was.
			dlg.ConnectionOptionFirst = copyOptions(m_data.FirstOptions);
			dlg.ConnectionOptionSecond = copyOptions(m_data.SecondOptions);
			dlg.Init(true);
			if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
				return;
			// After OK both options are set even where the project had none, since copyOptions
			// turns null into a fresh object.
			m_data.FirstOptions = dlg.ConnectionOptionFirst;
			m_data.SecondOptions = dlg.ConnectionOptionSecond;
			LoadServers();
		}

		/// <summary>
		/// Carries over only the connect parameters, the snapshot flag and the file name; null
		/// yields default options.
		/// </summary>
		private static ConnectionOptions copyOptions(ConnectionOptions options)
		{
			ConnectionOptions copy = new ConnectionOptions();
			if (options != null)
			{
				copy.ConnectParams = options.ConnectParams;
				copy.FromSnapshot = options.FromSnapshot;
				copy.FileName = options.FileName;
			}
			return copy;
		}

		/// <summary>
		/// Loads both sides of the project (a failed side stays empty) and compares them.
		/// </summary>
		public void LoadServers()
		{
			// Each side loads on its own, so a failed first side does not stop the second, and
			// Compare runs with whatever is there.
			m_data.FirstServer = loadServer(m_data.FirstOptions, "Server 1");
			m_data.SecondServer = loadServer(m_data.SecondOptions, "Server 2");
			Compare();
		}

		private ServerObject loadServer(ConnectionOptions options, string side)
		{
			// A side with no options is simply absent, without any message.
			if (options == null)
				return null;
			ServerObject server = new ServerObject();
			try
			{
				dmgProgressBar progress = new dmgProgressBar();
				if (options.FromSnapshot)
				{
					// Both kinds of load size the progress by the server's "open" step count.
					progress.Initialize(server.GetStepCount("open"), "Opening " + Path.GetFileName(options.FileName));
					progress.ExecuteProgress(new ExecuteWithProgressDelegate(openSnapshot), new object[] { server, options.FileName });
				}
				else
				{
					progress.Initialize(server.GetStepCount("open"), "Loading " + options.ServerName);
					progress.ExecuteProgress(new ExecuteWithProgressDelegate(openServer), new object[] { server, options.GetConnectionString() });
				}
				return server;
			}
			catch (Exception ex)
			{
				// The error is logged and shown with the side's label, for example "Server 2:
				// ...", and the side stays null.
				Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
				showError(side + ": " + ex.Message);
				return null;
			}
		}

		private static void openServer(IProgressAdapter adapter, object data)
		{
			// Arguments arrive as { server, connection string }, the shape loadServer and
			// refreshObject pass.
			object[] args = (object[])data;
			ServerObject server = (ServerObject)args[0];
			server.Connect((string)args[1]);
			// Connect resets the adapter, so it is handed over afterwards.
			server.ProgressAdapter = adapter;
			try
			{
				server.Open(true);
			}
			finally
			{
				// Disconnect runs even when Open throws, so the loaded tree is kept without a live
				// connection.
				server.Disconnect();
			}
		}

		private static void openSnapshot(IProgressAdapter adapter, object data)
		{
			object[] args = (object[])data;
			ServerObject server = (ServerObject)args[0];
			string fileName = (string)args[1];
			server.ProgressAdapter = adapter;
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			// Only the Server1 child of the root is read, the element writeSnapshot creates.
			XmlElement el = doc.DocumentElement.SelectSingleNode("Server1") as XmlElement;
			if (el == null)
				throw new Exception("'" + fileName + "' is not a snapshot file");
			server.ReadXML(el);
			// Set last, so only a completed read marks the server as a snapshot; serverTitle and
			// refreshObject test this value.
			server.OpenSnapshot = fileName;
		}

		/// <summary>
		/// Rebuilds the comparison of the loaded sides and shows it, keeping the tree's expansion
		/// and checks.
		/// </summary>
		public void Compare()
		{
			ServerObject first = m_data.FirstServer;
			ServerObject second = m_data.SecondServer;
			m_root = ConsolidateObject.ConsolidateObjects(null, first, second);
			// Comparison is switched on only when both sides are loaded.
			bool compareNeed = first != null && second != null;
			m_groups.CompareNeed = compareNeed;
			m_details.CompareNeed = compareNeed;
			m_details.SetTitles(serverTitle(first), serverTitle(second));
			BrowsableObjectCollection groups = null;
			// With no root the tree gets null rather than an empty collection.
			if (m_root != null)
			{
				groups = new BrowsableObjectCollection();
				groups.Add(m_root);
			}
			m_groups.Groups = groups;
			// For example a live server SQL1 and a snapshot of SQL2 read from b.snp give "SQL1  /
			// SQL2 (b.snp)".
			setStatus(m_root == null ? "Ready" : serverTitle(first) + "  /  " + serverTitle(second));
			invalidateCommands();
		}

		private static string serverTitle(ServerObject server)
		{
			if (server == null)
				return "(none)";
			// OpenSnapshot is empty for a live server and holds the file path for a snapshot; only
			// the file name is shown.
			if (server.OpenSnapshot.Length > 0)
				return server.ServerName + " (" + Path.GetFileName(server.OpenSnapshot) + ")";
			return server.ServerName;
		}

		/// <summary>
		/// Reloads the object (for a compared pair, each side that allows it) and rebuilds the
		/// comparison; the tree keeps its expansion and checks.
		/// </summary>
		private void refresh(IBrowsableObject target)
		{
			// A compared pair refreshes each side it holds, and any other object refreshes itself;
			// Compare runs afterwards even if a refresh failed or was skipped.
			ConsolidateObject pair = target as ConsolidateObject;
			if (pair != null)
			{
				refreshSide(pair.FirstObject);
				refreshSide(pair.SecondObject);
			}
			else
				refreshSide(target);
			Compare();
		}

		private void refreshSide(IBrowsableObject target)
		{
			// Objects that refuse the Refresh action are skipped silently.
			if (target == null || !target.ValidateAction(ObjectAction.Refresh))
				return;
			ServerObject server = target as ServerObject;
			try
			{
				dmgProgressBar progress = new dmgProgressBar();
				// A server sizes the progress by its "refresh" steps; any other object counts as
				// one step.
				progress.Initialize(server != null ? server.GetStepCount("refresh") : 1, "Refreshing " + target.Caption);
				progress.ExecuteProgress(new ExecuteWithProgressDelegate(refreshObject), target);
			}
			catch (Exception ex)
			{
				showError(ex.Message);
			}
		}

		private static void refreshObject(IProgressAdapter adapter, object data)
		{
			// Three cases: a non-server object refreshes itself, a live server is reconnected and
			// fully reloaded through openServer, and a snapshot server refreshes with the progress
			// adapter attached.
			ServerObject server = data as ServerObject;
			if (server == null)
				((IBrowsableObject)data).Refresh();
			else if (server.OpenSnapshot.Length == 0)
				openServer(adapter, new object[] { server, server.ConnectionString });
			else
			{
				server.ProgressAdapter = adapter;
				server.Refresh();
			}
		}

		private void openWithPassword(IBrowsableObject target)
		{
			PasswordDialog dlg = new PasswordDialog();
			// Cancel leaves the object and the comparison unchanged.
			if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
				return;
			target.OpenWithPassword(true, dlg.Password);
			Compare();
		}
		#endregion

		#region Commands
		/// <summary>
		/// Runs the synchronization wizard on the checked objects; a script that ran changes the
		/// target, so both sides are compared again.
		/// </summary>
		public void Synchronize()
		{
			if (m_root == null)
				return;
			if (SyncronizeWizard.ShowWizard(FindForm(), m_root))
				Compare();
		}

		public void CreateSnapshot()
		{
			SnapshotDialog dlg = new SnapshotDialog();
			dlg.HelpActivated += new HelpEventHandlerAdv(helpActivated);
			dlg.Data = m_data;
			if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
				return;
			// The dialog may hand back a server already loaded; otherwise its options are loaded
			// here under the label "Snapshot".
			ServerObject server = dlg.Server;
			if (server == null)
				server = loadServer(dlg.ConnectionOptions, "Snapshot");
			// loadServer has already shown its error, so a failed load just ends here.
			if (server == null)
				return;
			try
			{
				WriteSnapshot(server, dlg.FileName);
				setStatus("Snapshot saved to " + dlg.FileName);
			}
			catch (Exception ex)
			{
				showError(ex.Message);
			}
		}

		/// <summary>
		/// Writes the server under the Server1 element that opening a snapshot reads back.
		/// </summary>
		public void WriteSnapshot(ServerObject server, string fileName)
		{
			dmgProgressBar progress = new dmgProgressBar();
			// The write is sized like a load, by the "open" step count.
			progress.Initialize(server.GetStepCount("open"), "Saving " + Path.GetFileName(fileName));
			progress.ExecuteProgress(new ExecuteWithProgressDelegate(writeSnapshot), new object[] { server, fileName });
		}

		private static void writeSnapshot(IProgressAdapter adapter, object data)
		{
			object[] args = (object[])data;
			ServerObject server = (ServerObject)args[0];
			string fileName = (string)args[1];
			// The save steps of the server carry no text or picture of their own; they keep these.
			adapter.BeginStep("Save " + Path.GetFileName(fileName), Settings.Images.GetActionImage(ObjectAction.Save));
			XmlDocument doc = new XmlDocument();
			// Root Snapshot with one Server1 child, the layout openSnapshot expects.
			XmlElement root = doc.CreateElement("Snapshot");
			doc.AppendChild(root);
			XmlElement el = doc.CreateElement("Server1");
			root.AppendChild(el);
			server.ProgressAdapter = adapter;
			try
			{
				server.WriteXML(el);
			}
			finally
			{
				// The server stays loaded after the dialog has gone.
				server.ProgressAdapter = null;
			}
			// GetFullPath resolves a bare file name against the current directory so that its
			// folder can be created before the save.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
			doc.Save(fileName);
		}

		public void ShowHistory()
		{
			HistoryDialog dlg = new HistoryDialog();
			dlg.HelpActivated += new HelpEventHandlerAdv(helpActivated);
			dlg.ShowDialog(FindForm());
		}

		/// <summary>
		/// Shows the options; on OK the project takes them and the comparison is rebuilt.
		/// </summary>
		public void ShowOptions()
		{
			// Pointed at this project's settings again before the dialog opens; the comparison is
			// rebuilt only when something is loaded.
			Settings.Project = m_data.Settings;
			OptionsDialog2 dlg = new OptionsDialog2();
			if (dlg.ShowDialog(FindForm()) == DialogResult.OK && m_root != null)
				Compare();
		}

		public void PrintReport()
		{
			if (m_root == null)
				return;
			CNSMSPrintReport report = new CNSMSPrintReport();
			report.FillReport(m_root, false);
			report.ShowPreview();
		}

		private void helpActivated(object sender, HelpEventArgsAdv e)
		{
			new HelpFile().ShowHelp(e.HelpPage);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// All bar items share this handler and are told apart by reference; an item matching no
		/// branch does nothing. Refresh and Compare reloads both sides from their options through
		/// LoadServers rather than refreshing in place.
		/// </summary>
		private void m_barManager_ItemClick(object sender, ItemClickEventArgs e)
		{
			BarItem item = e.Item;
			if (item == m_itemNew)
				NewProject();
			else if (item == m_itemOpen)
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Filter = ProjectFilter;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					OpenProject(dlg.FileName);
			}
			else if (item == m_itemSave)
				saveProject(false);
			else if (item == m_itemSaveAs)
				saveProject(true);
			else if (item == m_itemExit)
			{
				Form form = FindForm();
				// The control may sit on no form, and then Exit does nothing.
				if (form != null)
					form.Close();
			}
			else if (item == m_itemConnect)
				Connect();
			else if (item == m_itemRefresh)
				LoadServers();
			else if (item == m_itemSynchronize)
				Synchronize();
			else if (item == m_itemSnapshot)
				CreateSnapshot();
			else if (item == m_itemHistory)
				ShowHistory();
			else if (item == m_itemOptions)
				ShowOptions();
			else if (item == m_itemPrint)
				PrintReport();
			else if (item == m_itemShowIdentical || item == m_itemShowDifferent || item == m_itemShowAddition || item == m_itemShowMissing)
				applyFilter();
			else if (item == m_itemHelp)
				new HelpFile().ShowHelp(HelpFile.pageIntroduction);
			else if (item == m_itemRegister)
				LicenseChecker.LicenceUpdateStatic(Settings.ProductNumber, Settings.PluginName, LicenseChecker.Product.Server);
			else if (item == m_itemTrial)
				new TrialInfoDialog().ShowDialog(FindForm());
			else if (item == m_itemAbout)
				new AboutDialog().ShowDialog(FindForm());
		}

		private void m_menuRecent_Popup(object sender, EventArgs e)
		{
			// Rebuilt from the registry list each time the menu opens, newest file first.
			m_menuRecent.ItemLinks.Clear();
			foreach (string fileName in Settings.RecentFiles)
			{
				BarButtonItem item = new BarButtonItem();
				item.Caption = fileName;
				item.ItemClick += new ItemClickEventHandler(recentFile_ItemClick);
				m_menuRecent.AddItem(item);
			}
		}

		private void recentFile_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The caption is the full path stored in the recent list.
			OpenProject(e.Item.Caption);
		}

		private void applyFilter()
		{
			// Unknown, NonComparable and Error are always included and cannot be hidden; with only
			// Show Different pressed the filter is Unknown | NonComparable | Error | Different.
			// Both views get the same filter.
			CompareResult filter = CompareResult.Unknown | CompareResult.NonComparable | CompareResult.Error;
			if (m_itemShowIdentical.Down)
				filter |= CompareResult.Identical;
			if (m_itemShowDifferent.Down)
				filter |= CompareResult.Different;
			if (m_itemShowAddition.Down)
				filter |= CompareResult.Addition;
			if (m_itemShowMissing.Down)
				filter |= CompareResult.Missing;
			m_groups.Filter = filter;
			m_details.Filter = filter;
		}

		private void m_groups_ActiveObjectChanged(object sender, EventArgs e)
		{
			// The tree's selection drives the detail area.
			m_details.RootObject = m_groups.ActiveObject;
		}

		private void m_groups_ChecksChanged(object sender, EventArgs e)
		{
			// Checking or unchecking may change whether Synchronize is allowed.
			invalidateCommands();
		}

		private void m_details_ActiveObjectDoubleClick(object sender, EventArgs e)
		{
			// Double-clicking an object in the details selects it in the tree.
			if (m_details.ActiveObject != null)
				m_groups.ActiveObject = m_details.ActiveObject;
		}

		private void m_details_MessageObjectDoubleClick(object sender, EventArgs e)
		{
			if (m_details.MessageObject != null)
				m_groups.ActiveObject = m_details.MessageObject;
		}

		private void objectActionClick(object sender, ObjectActionEventArgs e)
		{
			// Only Refresh and OpenWithPassword are handled; any other action is ignored.
			if (e.Action == ObjectAction.Refresh)
				refresh(e.Target);
			else if (e.Action == ObjectAction.OpenWithPassword)
				openWithPassword(e.Target);
		}
		#endregion

		private void invalidateCommands()
		{
			bool loaded = m_root != null;
			// The loaded test comes first so m_root is never read while null; Synchronize needs
			// both sides of the root and at least one checked node, while Refresh needs only a
			// configured side, even one whose load failed.
			m_itemSynchronize.Enabled = loaded && m_root.FirstObject != null && m_root.SecondObject != null && hasChecked(m_root);
			m_itemPrint.Enabled = loaded;
			m_itemRefresh.Enabled = m_data.FirstOptions != null || m_data.SecondOptions != null;
		}

		/// <summary>
		/// Depth-first search that stops at the first checked node; children that are not
		/// ConsolidateObject are not searched.
		/// </summary>
		private static bool hasChecked(ConsolidateObject obj)
		{
			if (obj.Checked)
				return true;
			if (obj.ChildObjects != null)
				foreach (IBrowsableObject child in obj.ChildObjects)
					if (child is ConsolidateObject && hasChecked((ConsolidateObject)child))
						return true;
			return false;
		}

		private void setStatus(string text)
		{
			m_itemStatus.Caption = text;
		}

		private void showError(string message)
		{
			// The owner comes from FindForm and is null when the control is on no form.
			MessageBox.Show(FindForm(), message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
