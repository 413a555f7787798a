// Stand-in for the DTS package object library's storage objects (Application, PackageSQLServer,
// PackageRepository, PackageInfos, PackageInfo). Packages are read from a SQL Server through SqlClient:
// local packages from msdb.dbo.sysdtspackages, Meta Data Services packages from
// <repository database>.dbo.dtsrepositorypackages (same columns). The packagedata column holds the
// package definition as UTF-8 XML text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace DTS
{
	public enum DTSSQLServerStorageFlags
	{
		DTSSQLStgFlag_Default = 0,
		DTSSQLStgFlag_UseTrustedConnection = 256
	}

	public enum DTSRepositoryStorageFlags
	{
		DTSReposFlag_Default = 0,
		DTSReposFlag_UseTrustedConnection = 256
	}

	public enum DTSPackageType
	{
		DTSPkgType_Default = 0,
		DTSPkgType_DTSWizard = 1,
		DTSPkgType_DTSDesigner = 2
	}

	public class ApplicationClass
	{
		public PackageSQLServer GetPackageSQLServer(string serverName, string serverUserName, string serverPassword, DTSSQLServerStorageFlags flags)
		{
			bool trusted = (flags & DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection) != 0;
			return new PackageSQLServer(PackageStore.ForSQLServer(serverName, serverUserName, serverPassword, trusted));
		}

		public PackageRepository GetPackageRepository(string serverName, string databaseName, string userName, string password, DTSRepositoryStorageFlags flags)
		{
			bool trusted = (flags & DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection) != 0;
			return new PackageRepository(PackageStore.ForRepository(serverName, databaseName, userName, password, trusted));
		}
	}

	/// <summary>
	/// The packages stored in msdb of one server.
	/// </summary>
	public class PackageSQLServer
	{
		private readonly PackageStore m_store;

		internal PackageSQLServer(PackageStore store)
		{
			m_store = store;
		}

		public PackageInfos EnumPackageInfos(string packageName, bool returnLatest, string packageId)
		{
			return new PackageInfos(m_store.Enumerate(packageName, returnLatest, packageId));
		}
	}

	/// <summary>
	/// The packages stored in a Meta Data Services repository database.
	/// </summary>
	public class PackageRepository
	{
		private readonly PackageStore m_store;

		internal PackageRepository(PackageStore store)
		{
			m_store = store;
		}

		public PackageInfos EnumPackageInfos(string packageName, bool returnLatest, string packageId)
		{
			return new PackageInfos(m_store.Enumerate(packageName, returnLatest, packageId));
		}
	}

	public class PackageInfos
	{
		private readonly List<PackageInfo> m_items;
		private int m_position;

		internal PackageInfos(List<PackageInfo> items)
		{
			m_items = items;
		}

		public bool EOF
		{
			get { return m_position >= m_items.Count; }
		}

		/// <summary>
		/// Returns the next package, or null past the end.
		/// </summary>
		public PackageInfo Next()
		{
			if (EOF)
				return null;
			return m_items[m_position++];
		}
	}

	public class PackageInfo
	{
		internal PackageInfo(DataRow row)
		{
			Name = (string)row["name"];
			PackageID = PackageStore.FormatGuid(row["id"]);
			VersionID = PackageStore.FormatGuid(row["versionid"]);
			Description = row["description"] as string ?? string.Empty;
			CreationDate = row["createdate"] is DateTime ? (DateTime)row["createdate"] : DateTime.MinValue;
			Owner = row["owner"] as string ?? string.Empty;
			byte[] data = row["packagedata"] as byte[];
			PackageDataSize = data == null ? 0 : data.Length;
			PackageType = row["packagetype"] is DBNull ? DTSPackageType.DTSPkgType_Default : (DTSPackageType)Convert.ToInt32(row["packagetype"]);
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		public DateTime CreationDate { get; private set; }
		public string Owner { get; private set; }
		public int PackageDataSize { get; private set; }
		public string PackageID { get; private set; }
		public string VersionID { get; private set; }
		public DTSPackageType PackageType { get; private set; }
	}

	/// <summary>
	/// Reads the package rows of one storage table.
	/// </summary>
	internal class PackageStore
	{
		private readonly string m_connectionString;
		private readonly string m_table;

		private PackageStore(string serverName, string userName, string password, bool trusted, string table)
		{
			SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
			csb.DataSource = serverName;
			if (trusted)
				csb.IntegratedSecurity = true;
			else
			{
				csb.UserID = userName ?? string.Empty;
				csb.Password = password ?? string.Empty;
			}
			csb.Pooling = false;
			m_connectionString = csb.ConnectionString;
			m_table = table;
		}

		public static PackageStore ForSQLServer(string serverName, string userName, string password, bool trusted)
		{
			return new PackageStore(serverName, userName, password, trusted, "msdb.dbo.sysdtspackages");
		}

		public static PackageStore ForRepository(string serverName, string databaseName, string userName, string password, bool trusted)
		{
			if (string.IsNullOrEmpty(databaseName))
				databaseName = "msdb";
			return new PackageStore(serverName, userName, password, trusted, databaseName + ".dbo.dtsrepositorypackages");
		}

		/// <summary>
		/// A GUID in the library's form, {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}.
		/// </summary>
		public static string FormatGuid(object value)
		{
			Guid g;
			if (value is Guid)
				g = (Guid)value;
			else if (!Guid.TryParse(Convert.ToString(value), out g))
				return Convert.ToString(value);
			return g.ToString("B").ToUpperInvariant();
		}

		private static bool sameGuid(object value, string text)
		{
			Guid g;
			return Guid.TryParse(text, out g) && FormatGuid(value) == FormatGuid(g);
		}

		/// <summary>
		/// All versions of all packages, newest version of each package first.
		/// </summary>
		private List<DataRow> readAll()
		{
			DataTable dt = new DataTable();
			try
			{
				using (SqlConnection cnn = new SqlConnection(m_connectionString))
				{
					SqlCommand cmd = cnn.CreateCommand();
					cmd.CommandText = "SELECT name, id, versionid, description, createdate, owner, packagedata, packagetype FROM " + m_table;
					cnn.Open();
					new SqlDataAdapter(cmd).Fill(dt);
				}
			}
			catch (SqlException ex)
			{
				throw new COMException(ex.Message, unchecked((int)0x80004005));
			}

			List<DataRow> rows = new List<DataRow>();
			foreach (DataRow row in dt.Rows)
				rows.Add(row);
			rows.Sort(delegate(DataRow a, DataRow b)
			{
				int c = string.Compare((string)a["name"], (string)b["name"], StringComparison.OrdinalIgnoreCase);
				if (c == 0)
					c = FormatGuid(a["id"]).CompareTo(FormatGuid(b["id"]));
				if (c == 0)
					c = -Comparer<object>.Default.Compare(a["createdate"] as DateTime?, b["createdate"] as DateTime?);
				return c;
			});
			return rows;
		}

		/// <summary>
		/// Packages filtered by name and id when those are not empty; with returnLatest only the newest
		/// version of each package.
		/// </summary>
		public List<PackageInfo> Enumerate(string packageName, bool returnLatest, string packageId)
		{
			List<PackageInfo> result = new List<PackageInfo>();
			string lastId = null;
			foreach (DataRow row in readAll())
			{
				if (!string.IsNullOrEmpty(packageName) && !string.Equals((string)row["name"], packageName, StringComparison.OrdinalIgnoreCase))
					continue;
				if (!string.IsNullOrEmpty(packageId) && !sameGuid(row["id"], packageId))
					continue;
				if (returnLatest && FormatGuid(row["id"]) == lastId)
					continue;
				lastId = FormatGuid(row["id"]);
				result.Add(new PackageInfo(row));
			}
			return result;
		}

		/// <summary>
		/// The stored definition of a package: the given version, else the newest version of the given
		/// package id, else the newest version of the package with the given name.
		/// </summary>
		public byte[] Find(string packageId, string versionId, string packageName)
		{
			foreach (DataRow row in readAll())
			{
				bool match;
				if (!string.IsNullOrEmpty(versionId))
					match = sameGuid(row["versionid"], versionId);
				else if (!string.IsNullOrEmpty(packageId))
					match = sameGuid(row["id"], packageId);
				else
					match = string.Equals((string)row["name"], packageName, StringComparison.OrdinalIgnoreCase);
				if (match)
				{
					byte[] data = row["packagedata"] as byte[];
					if (data == null || data.Length == 0)
						throw new COMException("The package '" + packageName + "' has no stored data.", unchecked((int)0x80040428));
					return data;
				}
			}
			throw new COMException("The specified package '" + packageName + "' does not exist.", unchecked((int)0x80040428));
		}
	}
}
