/*
 * Keeps one comparison project and moves it to and from an XML file whose root is
 * ServerCompareProject, with an optional First and Second element for the two sides and an Options
 * element. Save goes through writeSide for each side and Load comes back through readSide, so the
 * attribute names in the two paths must stay in step. Loaded servers are never written, only what
 * is needed to reload them, and PasswordMissing tells the caller that a login still lacks its
 * password.
 */
using System;
using System.Xml;
using Quest.DBAdmin.Common.Sys;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL
{
	/// <summary>
	/// A comparison project: the two sides (a server connection or a snapshot file each), the
	/// servers loaded for them and the project's options. Saved as a small XML file.
	/// </summary>
	public class ProjectData
	{
		private const string RootElement = "ServerCompareProject";

		private ConnectionOptions m_firstOptions;
		private ConnectionOptions m_secondOptions;
		private ServerObject m_firstServer;
		private ServerObject m_secondServer;
		private ProjectSettings m_settings = new ProjectSettings();
		private string m_fileName = string.Empty;
		/// <summary>
		/// Set only by readSide during Load and never reset, so it stays true if either side lacks
		/// a password.
		/// </summary>
		private bool m_passwordMissing;

		public ConnectionOptions FirstOptions
		{
			get { return m_firstOptions; }
			set { m_firstOptions = value; }
		}

		public ConnectionOptions SecondOptions
		{
			get { return m_secondOptions; }
			set { m_secondOptions = value; }
		}

		public ServerObject FirstServer
		{
			get { return m_firstServer; }
			set { m_firstServer = value; }
		}

		public ServerObject SecondServer
		{
			get { return m_secondServer; }
			set { m_secondServer = value; }
		}

		public ProjectSettings Settings
		{
			get { return m_settings; }
		}

		/// <summary>
		/// File the project was opened from or saved to; empty for a new project.
		/// </summary>
		public string FileName
		{
			get { return m_fileName; }
		}

		/// <summary>
		/// True when the file was read and a side with SQL Server authentication had no saved
		/// password, so it has to be asked for before connecting.
		/// </summary>
		public bool PasswordMissing
		{
			get { return m_passwordMissing; }
		}

		public void Save(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(RootElement);
			doc.AppendChild(root);
			writeSide(root, "First", m_firstOptions);
			writeSide(root, "Second", m_secondOptions);
			XmlElement options = doc.CreateElement("Options");
			// Enum ToString writes combined flag values as comma-separated names, which Enum.Parse
			// in Load accepts.
			options.SetAttribute("IgnorePropertyTypes", m_settings.IgnorePropertyTypes.ToString());
			options.SetAttribute("RegistrationTypes", m_settings.RegistrationTypes.ToString());
			options.SetAttribute("IgnoreNotExists", m_settings.IgnoreNotExists.ToString());
			root.AppendChild(options);
			doc.Save(fileName);
			// Recorded only after doc.Save returns, so a failed save leaves FileName as it was.
			m_fileName = fileName;
		}

		public static ProjectData Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			if (doc.DocumentElement == null || doc.DocumentElement.Name != RootElement)
				throw new Exception("'" + fileName + "' is not a project file");
			ProjectData data = new ProjectData();
			// Both calls share the one flag by reference, so the second side can set it but never
			// clear it.
			data.m_firstOptions = readSide(doc.DocumentElement, "First", ref data.m_passwordMissing);
			data.m_secondOptions = readSide(doc.DocumentElement, "Second", ref data.m_passwordMissing);
			XmlElement options = doc.DocumentElement.SelectSingleNode("Options") as XmlElement;
			// Without an Options element the project keeps the defaults of a new ProjectSettings;
			// an element that is present must carry all three attributes or Enum.Parse throws.
			if (options != null)
			{
				data.m_settings.IgnorePropertyTypes = (PropertyType)Enum.Parse(typeof(PropertyType), options.GetAttribute("IgnorePropertyTypes"));
				data.m_settings.RegistrationTypes = (RegistrationType)Enum.Parse(typeof(RegistrationType), options.GetAttribute("RegistrationTypes"));
				data.m_settings.IgnoreNotExists = (RegistrationType)Enum.Parse(typeof(RegistrationType), options.GetAttribute("IgnoreNotExists"));
			}
			data.m_fileName = fileName;
			return data;
		}

		/// <summary>
		/// A snapshot side stores only its file name; a live side stores server, authentication
		/// mode and login, and the password only under the condition below.
		/// </summary>
		private static void writeSide(XmlElement root, string name, ConnectionOptions options)
		{
			if (options == null)
				return;
			XmlElement el = root.OwnerDocument.CreateElement(name);
			if (options.FromSnapshot)
				el.SetAttribute("Snapshot", options.FileName);
			else
			{
				el.SetAttribute("Server", options.ServerName);
				el.SetAttribute("WindowsAuthentication", options.WindowsAuthentication.ToString());
				el.SetAttribute("UserName", options.UserName);
				// The password is kept only when the user allows it, and then encrypted.
				if (MSSQL.Settings.AllowSavePassword && !options.WindowsAuthentication)
					el.SetAttribute("Password", CryptoHelper.EncryptData(MSSQL.Settings.CryptoKey, options.Password));
			}
			root.AppendChild(el);
		}

		/// <summary>
		/// The presence of a Snapshot attribute decides the kind of side, so a snapshot side never
		/// reports a missing password.
		/// </summary>
		private static ConnectionOptions readSide(XmlElement root, string name, ref bool passwordMissing)
		{
			XmlElement el = root.SelectSingleNode(name) as XmlElement;
			if (el == null)
				return null;
			ConnectionOptions options = new ConnectionOptions();
			if (el.HasAttribute("Snapshot"))
			{
				options.FromSnapshot = true;
				options.FileName = el.GetAttribute("Snapshot");
			}
			else
			{
				options.ServerName = el.GetAttribute("Server");
				// bool.Parse throws when this attribute is absent, so a server element must have
				// it.
				options.WindowsAuthentication = bool.Parse(el.GetAttribute("WindowsAuthentication"));
				options.UserName = el.GetAttribute("UserName");
				// Decrypted with the same key writeSide used; a Windows login needs no password,
				// so only a SQL login without one raises the flag.
				if (el.HasAttribute("Password"))
					options.Password = CryptoHelper.DecryptData(MSSQL.Settings.CryptoKey, el.GetAttribute("Password"));
				else if (!options.WindowsAuthentication)
					passwordMissing = true;
			}
			return options;
		}
	}
}
