// Stand-in for the DTS package object library's Package2 object and the objects under it (connections,
// tasks, steps, global variables, properties). A package is loaded from its stored definition, UTF-8 XML:
//
//   <DTSPackage Password="...">                      Password is optional: the package is then refused
//     <Property Name="..." Type="Int32">1</Property>  until that password is given. Type: String (default),
//     <GlobalVariable Name="...">                     Int32, Boolean, Double, DateTime.
//       <Property .../>
//     </GlobalVariable>
//     <Connection Name="..." ID="1">
//       <Property .../> <OleDBProperty Name="..." Type="...">value</OleDBProperty>
//     </Connection>
//     <Task Name="..." CustomTaskID="...">
//       <Property .../> <CustomTask> <Property .../> </CustomTask>
//     </Task>
//     <Step Name="...">
//       <Property .../> <PrecedenceConstraint StepName="..."> <Property .../> </PrecedenceConstraint>
//     </Step>
//   </DTSPackage>
//
// Collections are one-based, as in the library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace DTS
{
	public interface Package2
	{
		Connections Connections { get; }
		GlobalVariables GlobalVariables { get; }
		Properties Properties { get; }
		Steps Steps { get; }
		Tasks Tasks { get; }

		void LoadFromSQLServer(string serverName, string serverUserName, string serverPassword, DTSSQLServerStorageFlags flags,
			string packagePassword, string packageGuid, string packageVersionGuid, string packageName, ref object pVarPersistStgOfHost);

		void LoadFromRepository(string repositoryServerName, string repositoryDatabaseName, string repositoryUserName,
			string repositoryUserPassword, string packageID, string versionID, string packageName, DTSRepositoryStorageFlags flags,
			ref object pVarPersistStgOfHost);

		void UnInitialize();
	}

	public class Package2Class : Package2
	{
		private Connections m_connections;
		private GlobalVariables m_globalVariables;
		private Properties m_properties;
		private Steps m_steps;
		private Tasks m_tasks;

		public Package2Class()
		{
			UnInitialize();
		}

		public Connections Connections { get { return m_connections; } }
		public GlobalVariables GlobalVariables { get { return m_globalVariables; } }
		public Properties Properties { get { return m_properties; } }
		public Steps Steps { get { return m_steps; } }
		public Tasks Tasks { get { return m_tasks; } }

		public void LoadFromSQLServer(string serverName, string serverUserName, string serverPassword, DTSSQLServerStorageFlags flags,
			string packagePassword, string packageGuid, string packageVersionGuid, string packageName, ref object pVarPersistStgOfHost)
		{
			bool trusted = (flags & DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection) != 0;
			PackageStore store = PackageStore.ForSQLServer(serverName, serverUserName, serverPassword, trusted);
			load(store.Find(packageGuid, packageVersionGuid, packageName), packagePassword);
		}

		public void LoadFromRepository(string repositoryServerName, string repositoryDatabaseName, string repositoryUserName,
			string repositoryUserPassword, string packageID, string versionID, string packageName, DTSRepositoryStorageFlags flags,
			ref object pVarPersistStgOfHost)
		{
			bool trusted = (flags & DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection) != 0;
			PackageStore store = PackageStore.ForRepository(repositoryServerName, repositoryDatabaseName, repositoryUserName,
				repositoryUserPassword, trusted);
			load(store.Find(packageID, versionID, packageName), null);
		}

		/// <summary>
		/// Drops the loaded package, leaving empty collections.
		/// </summary>
		public void UnInitialize()
		{
			m_connections = new Connections();
			m_globalVariables = new GlobalVariables();
			m_properties = new Properties();
			m_steps = new Steps();
			m_tasks = new Tasks();
		}

		private void load(byte[] data, string packagePassword)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				// The stored data is read as UTF-8 XML text. In the library, packagedata holds the
				// package in binary structured-storage form, which this loader would reject as not
				// valid.
				doc.LoadXml(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
			}
			catch (XmlException ex)
			{
				throw new COMException("The package data is not valid: " + ex.Message, unchecked((int)0x80040427));
			}
			XmlElement root = doc.DocumentElement;

			// The library reports a password-protected package with 0x80040419 when no password is
			// given and 0x8004041A when the given one is wrong.
			string password = root.GetAttribute("Password");
			if (password.Length > 0 && password != packagePassword)
			{
				if (string.IsNullOrEmpty(packagePassword))
					throw new COMException("The package is protected by a password. A password is required to open it.", unchecked((int)0x80040419));
				throw new COMException("The package password is not correct.", unchecked((int)0x8004041A));
			}

			UnInitialize();
			m_properties = new Properties(root);
			foreach (XmlElement e in root.SelectNodes("GlobalVariable"))
				m_globalVariables.Add(new GlobalVariable(e));
			foreach (XmlElement e in root.SelectNodes("Connection"))
				m_connections.Add(new Connection(e));
			foreach (XmlElement e in root.SelectNodes("Task"))
				m_tasks.Add(new Task(e));
			foreach (XmlElement e in root.SelectNodes("Step"))
				m_steps.Add(new Step(e));
		}
	}

	/// <summary>
	/// A one-based, enumerable collection read with Item(index).
	/// </summary>
	public class ItemCollection<T> : IEnumerable<T>
	{
		private readonly List<T> m_items = new List<T>();

		internal void Add(T item)
		{
			m_items.Add(item);
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>
		/// Item takes only a number here, counted from 1, so an object's name given as the index
		/// fails in Convert.ToInt32; the library's collections also accept the object's name, as in
		/// Steps.Item("name").
		/// </summary>
		public T Item(object index)
		{
			int i = Convert.ToInt32(index);
			if (i < 1 || i > m_items.Count)
				throw new COMException("Index " + i + " is out of range.", unchecked((int)0x8002000B));
			return m_items[i - 1];
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}

	public class Connections : ItemCollection<Connection> { }
	public class GlobalVariables : ItemCollection<GlobalVariable> { }
	public class Steps : ItemCollection<Step> { }
	public class Tasks : ItemCollection<Task> { }
	public class PrecedenceConstraints : ItemCollection<PrecedenceConstraint> { }

	/// <summary>
	/// The Property child elements of a package definition element.
	/// </summary>
	public class Properties : ItemCollection<Property>
	{
		internal Properties() { }

		internal Properties(XmlElement owner)
		{
			foreach (XmlElement e in owner.SelectNodes("Property"))
				Add(new Property(e));
		}
	}

	public class OleDBProperties : ItemCollection<OleDBProperty>
	{
		internal OleDBProperties(XmlElement owner)
		{
			foreach (XmlElement e in owner.SelectNodes("OleDBProperty"))
				Add(new OleDBProperty(e));
		}
	}

	public class Property
	{
		internal Property(XmlElement e)
		{
			Name = e.GetAttribute("Name");
			string text = e.InnerText;
			switch (e.GetAttribute("Type"))
			{
				case "Int32":
					Value = XmlConvert.ToInt32(text);
					break;
				case "Boolean":
					Value = XmlConvert.ToBoolean(text);
					break;
				case "Double":
					Value = XmlConvert.ToDouble(text);
					break;
				case "DateTime":
					Value = XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Unspecified);
					break;
				default:
					Value = text;
					break;
			}
		}

		public string Name { get; private set; }
		public object Value { get; private set; }
	}

	public class OleDBProperty : Property
	{
		internal OleDBProperty(XmlElement e) : base(e) { }
	}

	public class GlobalVariable
	{
		internal GlobalVariable(XmlElement e)
		{
			Name = e.GetAttribute("Name");
			Properties = new Properties(e);
		}

		public string Name { get; private set; }
		public Properties Properties { get; private set; }
	}

	public class Connection
	{
		internal Connection(XmlElement e)
		{
			Name = e.GetAttribute("Name");
			ID = XmlConvert.ToInt32(e.GetAttribute("ID"));
			Properties = new Properties(e);
			ConnectionProperties = new OleDBProperties(e);
		}

		public string Name { get; private set; }
		public int ID { get; private set; }
		public Properties Properties { get; private set; }
		public OleDBProperties ConnectionProperties { get; private set; }
	}

	public class CustomTask
	{
		internal CustomTask(XmlElement e)
		{
			Properties = e == null ? new Properties() : new Properties(e);
		}

		public Properties Properties { get; private set; }
	}

	public class Task
	{
		internal Task(XmlElement e)
		{
			Name = e.GetAttribute("Name");
			CustomTaskID = e.GetAttribute("CustomTaskID");
			Properties = new Properties(e);
			CustomTask = new CustomTask(e.SelectSingleNode("CustomTask") as XmlElement);
		}

		public string Name { get; private set; }
		public string CustomTaskID { get; private set; }
		public Properties Properties { get; private set; }
		public CustomTask CustomTask { get; private set; }
	}

	public class Step
	{
		internal Step(XmlElement e)
		{
			Name = e.GetAttribute("Name");
			Properties = new Properties(e);
			PrecedenceConstraints = new PrecedenceConstraints();
			foreach (XmlElement pc in e.SelectNodes("PrecedenceConstraint"))
				PrecedenceConstraints.Add(new PrecedenceConstraint(pc));
		}

		public string Name { get; private set; }
		public Properties Properties { get; private set; }
		public PrecedenceConstraints PrecedenceConstraints { get; private set; }
	}

	public class PrecedenceConstraint
	{
		internal PrecedenceConstraint(XmlElement e)
		{
			StepName = e.GetAttribute("StepName");
			Properties = new Properties(e);
		}

		public string StepName { get; private set; }
		public Properties Properties { get; private set; }
	}
}
