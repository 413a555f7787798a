/*
 * Lists the DTS packages stored on a SQL Server and loads each one into a PackageObject child.
 * Connection details come from parsing Server.ConnectionString with ConnectionOptions, and the DTS
 * COM library is reached with either a SQL login or a trusted connection to match. LoadChilds
 * enumerates every package and Refresh reloads the one child whose name matches; both hand each
 * package to loadPackage. loadPackage reads the raw package data through Server's SQL connection,
 * loads the package through DTS, records errors or encryption warnings on the object and opens it.
 * The DTS server and package COM objects are released in finally blocks.
 */
using System;
using DTS;
using System.Data.SqlClient;
using System.Data;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    [Serializable]
    public class PackagesLocalObject : MasterObjectBase
    {
        public PackagesLocalObject(GroupObject parent, string name)
            : base(parent, name)
        {
            IconType = BrowsableObjectIcons.LocalPackages;
            Type = "PackagesLocal";
            RegistrationType = Quest.Compare.Server.MSSQL.PL.Enumerators.RegistrationType.LocalPackages;
        }

        protected override void LoadChilds(bool openChilds)
        {
            Settings.Logger.Write("Load packages", SeverityLevels.Information);

            ConnectionOptions ConnOpt = new ConnectionOptions();
            ConnOpt.SetConnectionString(Server.ConnectionString);

            // The login mirrors the parsed options. SQL authentication passes the user name and
            // password with default flags; Windows authentication passes empty strings with the
            // trusted-connection flag.
            ApplicationClass tmpAppl = new ApplicationClass();
            PackageSQLServer ps;
            if (!ConnOpt.WindowsAuthentication)
                ps = tmpAppl.GetPackageSQLServer(ConnOpt.ServerName, ConnOpt.UserName,
                    ConnOpt.Password, DTSSQLServerStorageFlags.DTSSQLStgFlag_Default);
            else
                ps = tmpAppl.GetPackageSQLServer(ConnOpt.ServerName, "", "",
                    DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection);

            try
            {
                PackageInfos pis = ps.EnumPackageInfos("", true, "");
                // Next can return null. Such entries are skipped, and the loop ends only when EOF
                // is reached.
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
                // Releasing the COM wrapper here frees the DTS server object as soon as
                // enumeration ends, even if loading a package throws, rather than leaving it to
                // the garbage collector.
                if (System.Runtime.InteropServices.Marshal.IsComObject(ps)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ps);
                ps = null;
            }
        }

        public override void Refresh(IBrowsableObject child)
        {
            // Only PackageObject children can be refreshed; anything else is ignored without
            // notice.
            if (!(child is PackageObject))
                return;

            PackageObject PackObj = child as PackageObject;

            Settings.Logger.Write("Load package", SeverityLevels.Information);

            ConnectionOptions ConnOpt = new ConnectionOptions();
            ConnOpt.SetConnectionString(Server.ConnectionString);

            ApplicationClass tmpAppl = new ApplicationClass();
            PackageSQLServer ps;
            if (!ConnOpt.WindowsAuthentication)
                ps = tmpAppl.GetPackageSQLServer(ConnOpt.ServerName, ConnOpt.UserName,
                    ConnOpt.Password, DTSSQLServerStorageFlags.DTSSQLStgFlag_Default);
            else
                ps = tmpAppl.GetPackageSQLServer(ConnOpt.ServerName, "", "",
                    DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection);

            try
            {
                PackageInfos pis = ps.EnumPackageInfos("", true, "");
                while (!pis.EOF)
                {
                    PackageInfo pi = pis.Next();

                    // Names are compared case-insensitively and the loop stops at the first match.
                    // If no package matches, the child keeps its current state.
                    if (pi != null && pi.Name.ToLower() == PackObj.Name.ToLower())
                    {
                        loadPackage(ConnOpt, pi, PackObj);
                        break;
                    }
                }
            }
            finally
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(ps)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ps);
                ps = null;
            }
        }

        private void loadPackage(ConnectionOptions ConnOpt, PackageInfo pi, PackageObject packObj)
        {
            object mod = new object();
            // Every flag is reset first, so a reload clears the errors and warnings left by an
            // earlier load.
            packObj.IsServerObject = true;
            packObj.HasError = false;
            packObj.HasPackageError = false;
            packObj.HasWarnings = false;
            packObj.CanCheck = true;
            packObj.PackageInfo = pi;
            packObj.Type = "PackageLocal";
            packObj.IsEncrypt = false;

            Package2 pkg2 = new Package2Class();

            try
            {
                try
                {
                    // Cleared first so that a failed read leaves no data from a previous load.
                    packObj.SetProperty("PackageData", null);

                    // read packagedata
                    bool bNeedDisconnect = false;
                    // Connects only when no open connection exists, and disconnects afterwards
                    // only in that case, so a connection the caller opened stays open. A failure
                    // to connect is caught below as a package error.
                    if (Server.Connection == null ||
                        Server.Connection.State == System.Data.ConnectionState.Closed)
                    {
                        Server.Connect(Server.ConnectionString);
                        bNeedDisconnect = true;
                    }

                    try
                    {
                        SqlCommand cmd = Server.Connection.CreateCommand();
                        cmd.CommandText = "SELECT * FROM msdb..sysdtspackages " +
                            "WHERE name = @name AND id = @packageid AND versionid = @versionid";
                        cmd.Parameters.AddWithValue("@name", pi.Name);
                        cmd.Parameters.AddWithValue("@packageid", pi.PackageID);
                        cmd.Parameters.AddWithValue("@versionid", pi.VersionID);
                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        // The name, id and version must match exactly one row. Zero or several
                        // rows throw, and the catch below records that as a package error.
                        if (dt.Rows.Count != 1)
                            throw new Exception("Can't load package data from server");

                        packObj.SetProperty("PackageData", dt.Rows[0]["packagedata"]);
                    }
                    finally
                    {
                        if (bNeedDisconnect)
                            Server.Disconnect();
                    }

                    // load package
                    if (!ConnOpt.WindowsAuthentication)
                        pkg2.LoadFromSQLServer(
                        ConnOpt.ServerName, ConnOpt.UserName,
                        ConnOpt.Password, DTSSQLServerStorageFlags.DTSSQLStgFlag_Default, Server.GetPassword(packObj),
                        pi.PackageID, pi.VersionID, pi.Name, ref mod);
                    else
                        pkg2.LoadFromSQLServer(
                        ConnOpt.ServerName, "", "",
                        DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection, Server.GetPassword(packObj),
                        pi.PackageID, pi.VersionID, pi.Name, ref mod);

                    packObj.Package = pkg2;
                }
                catch (Exception ex)
                {
                    if (ex is System.Runtime.InteropServices.COMException)
                    {
                        // Masking keeps the low 16 bits of the HRESULT, the error code proper.
                        // Either of the two codes tested marks the package as encrypted rather
                        // than broken.
                        int ErrorCode = (ex as System.Runtime.InteropServices.COMException).ErrorCode & 0xffff;
                        if (ErrorCode == 1050 || ErrorCode == 1049)
                            packObj.IsEncrypt = true;
                    }

                    packObj.Package = null;
                    // An encrypted package becomes a warning and stays checkable. Any other
                    // failure becomes a package error, which is promoted to a full error after
                    // Open.
                    if (packObj.IsEncrypt)
                    {
                        packObj.HasWarnings = true;
                        packObj.Warnings.Add(ex.Message);
                    }
                    else
                    {
                        packObj.HasPackageError = true;
                        packObj.PackageErrorText = ex.Message;
                    }
                }

                // Open runs whether loading succeeded or not. The package and its info are dropped
                // afterwards, so the object holds no DTS references once it is open.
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
                // UnInitialize and the release run even when Open or the error handling throws.
                pkg2.UnInitialize();

                if (System.Runtime.InteropServices.Marshal.IsComObject(pkg2)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pkg2);
                pkg2 = null;
            }
        }
    }
}
