using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Quest.DBAdmin.Common.Sys;
using Quest.DBAdmin.CnS.Common;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.Licence;

namespace Quest.Compare.Server.MSSQL
{
	/// <summary>
	/// Application-wide settings: names, paths, the string table, the shared image lists, the
	/// current project options and the general options kept in the registry.
	/// </summary>
	public class Settings
	{
		/// <summary>
		/// The licence checker's product number and plug-in (key folder) name.
		/// </summary>
		public const uint ProductNumber = 3;
		public const string PluginName = "Server Compare";

		private const string CompanyName = "Northwind Labs";
		private const int RecentServersMax = 10;

		private static Logger m_logger;
		private static ResourceHelper m_strings;
		private static ImageListContainer m_images;
		private static ProjectSettings m_project;
		private static VersionInfo m_versionInfo;
		private static string m_labelExternalWizardOpen = string.Empty;

		private Settings()
		{
		}

		public static string AppName
		{
			get { return "Server Compare for MS SQL Servers Family"; }
		}

		public static Logger Logger
		{
			get
			{
				if (m_logger == null)
					m_logger = new Logger(AppName);
				return m_logger;
			}
		}

		public static void LoggerWrite(string message, SeverityLevels level)
		{
			Logger.Write(message, level);
		}

		/// <summary>
		/// Text of the string table entry <paramref name="key"/>.
		/// </summary>
		public static string GetResString(string key)
		{
			if (m_strings == null)
				m_strings = new ResourceHelper(Assembly.GetExecutingAssembly(), RootNamespace + ".Strings.resources");
			return m_strings.GetResString(key);
		}

		public static ImageListContainer Images
		{
			get
			{
				if (m_images == null)
					m_images = new ImageListContainer();
				return m_images;
			}
		}

		/// <summary>
		/// Options of the current project.
		/// </summary>
		public static ProjectSettings Project
		{
			get
			{
				if (m_project == null)
					m_project = new ProjectSettings();
				return m_project;
			}
			set { m_project = value; }
		}

		public static VersionInfo VersionInfo
		{
			get
			{
				if (m_versionInfo == null)
					m_versionInfo = new VersionInfo(PluginName);
				return m_versionInfo;
			}
		}

		/// <summary>
		/// Registry key of the application, with a trailing backslash.
		/// </summary>
		public static string RegistryKeyRoot
		{
			get { return @"HKEY_CURRENT_USER\Software\" + CompanyName + @"\" + PluginName + @"\"; }
		}

		/// <summary>
		/// Folder of the user's snapshots, scripts and history; created on use.
		/// </summary>
		public static string ApplicationDataRoot
		{
			get
			{
				string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName), PluginName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// DES key and initialization vector of the saved connection data (8 characters).
		/// </summary>
		public static string CryptoKey
		{
			get { return "SrvCmp#8"; }
		}

		/// <summary>
		/// Prefix of the embedded resources (script templates, string table).
		/// </summary>
		public static string RootNamespace
		{
			get { return "Quest.Compare.Server.MSSQL"; }
		}

		/// <summary>
		/// Caption of the wizard's "open script with" choice; empty for the default caption.
		/// </summary>
		public static string LabelExternalWizardOpen
		{
			get { return m_labelExternalWizardOpen; }
			set { m_labelExternalWizardOpen = value == null ? string.Empty : value; }
		}

		public static int RecentFilesMax
		{
			get { return getInt("RecentFilesMax", 4); }
			set { setValue("RecentFilesMax", value); }
		}

		public static bool AllowSavePassword
		{
			get { return getBool("AllowSavePassword", false); }
			set { setValue("AllowSavePassword", value); }
		}

		public static bool EnableSyntaxHighlight
		{
			get { return getBool("EnableSyntaxHighlight", true); }
			set { setValue("EnableSyntaxHighlight", value); }
		}

		public static bool ConnectOnStartup
		{
			get { return getBool("ConnectOnStartup", true); }
			set { setValue("ConnectOnStartup", value); }
		}

		/// <summary>
		/// Servers connected to lately, the newest first.
		/// </summary>
		public static string[] RecentServers
		{
			get { return getList("RecentServers"); }
		}

		public static void AddRecentServer(ConnectParams connectParams)
		{
			if (connectParams == null || connectParams.Server == null || connectParams.Server.Trim().Length == 0)
				return;
			setList("RecentServers", addRecent(RecentServers, connectParams.Server.Trim(), RecentServersMax));
		}

		/// <summary>
		/// Project files opened lately, the newest first.
		/// </summary>
		public static string[] RecentFiles
		{
			get { return getList("RecentFiles"); }
		}

		public static void AddRecentFile(string fileName)
		{
			setList("RecentFiles", addRecent(RecentFiles, fileName, RecentFilesMax));
		}

		#region registry
		private static string[] addRecent(string[] list, string item, int max)
		{
			ArrayList result = new ArrayList();
			result.Add(item);
			foreach (string s in list)
				if (result.Count < max && string.Compare(s, item, true) != 0)
					result.Add(s);
			return (string[])result.ToArray(typeof(string));
		}

		private static string getString(string name)
		{
			try
			{
				return RegistryHelper.GetValue(RegistryKeyRoot, name).ToString();
			}
			catch
			{
				return null;
			}
		}

		private static void setValue(string name, object value)
		{
			try
			{
				RegistryHelper.SetValue(RegistryKeyRoot, name, value.ToString(), true);
			}
			catch (Exception ex)
			{
				LoggerWrite(ex.Message, SeverityLevels.Error);
			}
		}

		private static int getInt(string name, int defaultValue)
		{
			string value = getString(name);
			int result;
			return value != null && int.TryParse(value, out result) ? result : defaultValue;
		}

		private static bool getBool(string name, bool defaultValue)
		{
			string value = getString(name);
			bool result;
			return value != null && bool.TryParse(value, out result) ? result : defaultValue;
		}

		private static string[] getList(string name)
		{
			string value = getString(name);
			if (value == null || value.Length == 0)
				return new string[0];
			return value.Split('|');
		}

		private static void setList(string name, string[] items)
		{
			setValue(name, string.Join("|", items));
		}
		#endregion
	}
}
