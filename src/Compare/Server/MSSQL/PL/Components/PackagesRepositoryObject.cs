using System;
using DTS;
using System.Data.SqlClient;
using System.Data;
using System.Runtime.InteropServices;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// The DTS packages a server keeps in Meta Data Services (the repository in msdb). They are read
	/// like the local packages of PackagesLocalObject, through the DTS package repository.
	/// </summary>
	[Serializable]
	public class PackagesRepositoryObject : MasterObjectBase
	{
		private const string RepositoryDatabase = "msdb";

		public PackagesRepositoryObject(GroupObject parent, string name)
			: base(parent, name)
		{
			IconType = BrowsableObjectIcons.MetaPackages;
			Type = "PackagesRepository";
			RegistrationType = Quest.Compare.Server.MSSQL.PL.Enumerators.RegistrationType.MetaData;
		}

		protected override void LoadChilds(bool openChilds)
		{
			Settings.Logger.Write("Load repository packages", SeverityLevels.Information);

			ConnectionOptions ConnOpt = new ConnectionOptions();
			ConnOpt.SetConnectionString(Server.ConnectionString);

			PackageRepository rep = getRepository(ConnOpt);
			try
			{
				// Only the newest version of each package is listed.
				PackageInfos pis = rep.EnumPackageInfos("", true, "");
				while (!pis.EOF)
				{
					PackageInfo pi = pis.Next();
					if (pi != null)
					{
						PackageObject PackObj = new PackageObject(this, pi.Name);
						loadPackage(ConnOpt, pi, PackObj);
						ChildObjects.Add(PackObj);
					}
				}
			}
			finally
			{
				release(rep);
			}
		}

		/// <summary>
		/// Reloads a single package node in place, matched by name case-insensitively. Any child
		/// that is not a PackageObject is ignored.
		/// </summary>
		public override void Refresh(IBrowsableObject child)
		{
			PackageObject PackObj = child as PackageObject;
			if (PackObj == null)
				return;

			Settings.Logger.Write("Load repository package", SeverityLevels.Information);

			ConnectionOptions ConnOpt = new ConnectionOptions();
			ConnOpt.SetConnectionString(Server.ConnectionString);

			PackageRepository rep = getRepository(ConnOpt);
			try
			{
				PackageInfos pis = rep.EnumPackageInfos("", true, "");
				while (!pis.EOF)
				{
					PackageInfo pi = pis.Next();
					if (pi != null && pi.Name.ToLower() == PackObj.Name.ToLower())
					{
						loadPackage(ConnOpt, pi, PackObj);
						break;
					}
				}
			}
			finally
			{
				release(rep);
			}
		}

		/// <summary>
		/// Windows authentication uses a trusted connection with empty credentials; otherwise the
		/// parsed SQL login and password are passed to DTS.
		/// </summary>
		private PackageRepository getRepository(ConnectionOptions ConnOpt)
		{
			ApplicationClass tmpAppl = new ApplicationClass();
			if (!ConnOpt.WindowsAuthentication)
				return tmpAppl.GetPackageRepository(ConnOpt.ServerName, RepositoryDatabase, ConnOpt.UserName,
					ConnOpt.Password, DTSRepositoryStorageFlags.DTSReposFlag_Default);
			return tmpAppl.GetPackageRepository(ConnOpt.ServerName, RepositoryDatabase, "", "",
				DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection);
		}

		/// <summary>
		/// Releases a COM object of the DTS library; objects that are not COM objects are left to
		/// the garbage collector.
		/// </summary>
		private static void release(object o)
		{
			if (o != null && Marshal.IsComObject(o))
				Marshal.ReleaseComObject(o);
		}

		/// <summary>
		/// Fills packObj from the server: the stored package data, then the package itself. Load
		/// failures are recorded on the node as errors rather than thrown. Repository packages have
		/// no package password.
		/// </summary>
		private void loadPackage(ConnectionOptions ConnOpt, PackageInfo pi, PackageObject packObj)
		{
			object mod = new object();
			packObj.IsServerObject = true;
			packObj.HasError = false;
			packObj.HasPackageError = false;
			packObj.HasWarnings = false;
			packObj.CanCheck = true;
			packObj.PackageInfo = pi;
			packObj.Type = "PackageRepository";
			packObj.IsEncrypt = false;

			Package2 pkg2 = new Package2Class();

			try
			{
				try
				{
					packObj.SetProperty("PackageData", null);

					bool bNeedDisconnect = false;
					if (Server.Connection == null ||
						Server.Connection.State == System.Data.ConnectionState.Closed)
					{
						Server.Connect(Server.ConnectionString);
						bNeedDisconnect = true;
					}

					try
					{
						SqlCommand cmd = Server.Connection.CreateCommand();
						cmd.CommandText = "SELECT * FROM " + RepositoryDatabase + "..dtsrepositorypackages " +
							"WHERE name = @name AND id = @packageid AND versionid = @versionid";
						cmd.Parameters.AddWithValue("@name", pi.Name);
						cmd.Parameters.AddWithValue("@packageid", pi.PackageID);
						cmd.Parameters.AddWithValue("@versionid", pi.VersionID);
						SqlDataAdapter da = new SqlDataAdapter(cmd);
						DataTable dt = new DataTable();
						da.Fill(dt);

						if (dt.Rows.Count != 1)
							throw new Exception("Can't load package data from server");

						packObj.SetProperty("PackageData", dt.Rows[0]["packagedata"]);
					}
					finally
					{
						if (bNeedDisconnect)
							Server.Disconnect();
					}

					if (!ConnOpt.WindowsAuthentication)
						pkg2.LoadFromRepository(
						ConnOpt.ServerName, RepositoryDatabase, ConnOpt.UserName, ConnOpt.Password,
						pi.PackageID, pi.VersionID, pi.Name, DTSRepositoryStorageFlags.DTSReposFlag_Default, ref mod);
					else
						pkg2.LoadFromRepository(
						ConnOpt.ServerName, RepositoryDatabase, "", "",
						pi.PackageID, pi.VersionID, pi.Name, DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection, ref mod);

					packObj.Package = pkg2;
				}
				catch (Exception ex)
				{
					packObj.Package = null;
					packObj.HasPackageError = true;
					packObj.PackageErrorText = ex.Message;
				}

				packObj.Open(true);
				packObj.Package = null;
				packObj.PackageInfo = null;

				if (packObj.HasPackageError)
				{
					packObj.HasError = true;
					packObj.ErrorText = packObj.PackageErrorText;
					packObj.CanCheck = false;
				}
			}
			finally
			{
				pkg2.UnInitialize();
				release(pkg2);
				pkg2 = null;
			}
		}
	}
}
