/*
 * Models one SQL Server instance as the root of a browsable tree. Its children can be loaded live
 * from the server or rebuilt from a saved XML snapshot. Connect opens a SqlConnection and probes
 * the server for its version, name, login, sysadmin membership, identifier case sensitivity and
 * full-text support; each probe falls back to a default on its own failure. loadChilds builds a
 * fixed sequence of child groups and reports every step to an optional progress adapter, which can
 * cancel between steps. Refresh either connects around the base refresh or reads the snapshot file
 * named by OpenSnapshot. The XML body stores server facts, an encrypted connection string and,
 * when allowed, encrypted per-object passwords.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL;
using System.Xml;
using System.Data;
using System.Collections.Specialized;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Fields marked NonSerialized (live connection, snapshot path, progress adapter) come back
    /// null after binary deserialization; the OpenSnapshot getter turns a null path back into an
    /// empty string.
    /// </summary>
    [Serializable]
    public class ServerObject : GroupObject, Quest.DBAdmin.Common.UI.Interfaces.IProgressHandler
    {
        /// <summary>
        /// ToString shows this text while no server name has been learned from a connection or a
        /// snapshot.
        /// </summary>
        public const string UnknownName = "No connection";

        private string m_connectionString = string.Empty;
        private string m_serverName = string.Empty;
        private string m_userName = string.Empty;
        /// <summary>
        /// Major version number taken from xp_msver ProductVersion; 0 means unknown, and
        /// WriteXMLBody then omits the Version element.
        /// </summary>
        private int m_version;
        private DateTime m_openDate = DateTime.MinValue;
        /// <summary>
        /// Stays false unless the server's sysname type reports case-sensitive comparison; it is
        /// written to XML only when true.
        /// </summary>
        private bool m_caseSensitive;
        /// <summary>
        /// Defaults to true, and both Connect and ReadXMLBody fall back to true on failure or
        /// absence, so only a confirmed false is ever persisted.
        /// </summary>
        private bool m_isFulltextInstalled = true;

        [NonSerialized]
        private SqlConnection m_connection;
        [NonSerialized]
        private string m_openSnapshot = string.Empty;

        /// <summary>
        /// Maps a master group object to an IBrowsableObject[] of groups tied to it; filled by
        /// addToRelation at the end of loadChilds and emptied by Close.
        /// </summary>
        private ListDictionary m_relatedObjects = new ListDictionary();
        /// <summary>
        /// Passwords keyed by "Type.Name" of a browsable object; persisted encrypted only when
        /// Settings.AllowSavePassword is set.
        /// </summary>
        private ListDictionary m_passwords = new ListDictionary();

        [NonSerialized]
        private Quest.DBAdmin.Common.UI.Interfaces.IProgressAdapter m_progressAdapter = null;

        /// <summary>
        /// Root node with no parent; Refresh is the only action it advertises.
        /// </summary>
        public ServerObject()
            : base(null, "Server")
        {
            this.IconType = BrowsableObjectIcons.Server;
            this.Caption = "Server";
            this.Type = "Server";
            this.CanCheck = true;
            this.Actions = ObjectAction.Refresh;
        }

        public string ConnectionString
        {
            get { return this.m_connectionString; }
        }
        /// <summary>
        /// Parses the stored connection string again on every read, so each access returns freshly
        /// built parameters.
        /// </summary>
        public Quest.DBAdmin.CnS.Common.ConnectParams ConnectParams
        {
            get
            {
                ConnectionOptions options = new ConnectionOptions();
                options.SetConnectionString(this.m_connectionString);
                return options.ConnectParams;
            }
        }
        /// <summary>
        /// Non-null only between a successful Connect and the next Disconnect; Refresh disconnects
        /// in a finally block, so it is null again afterwards.
        /// </summary>
        public SqlConnection Connection
        {
            get { return this.m_connection; }
        }
        public DateTime OpenDate
        {
            get { return this.m_openDate; }
        }
        /// <summary>
        /// A non-empty path switches Refresh from reading the live server to reading this snapshot
        /// file.
        /// </summary>
        public string OpenSnapshot
        {
            get { return m_openSnapshot == null ? string.Empty : m_openSnapshot; }
            set { m_openSnapshot = value; }
        }
        public string ServerName
        {
            get { return this.m_serverName; }
        }
        public string UserName
        {
            get { return this.m_userName; }
        }
        public int Version
        {
            get { return this.m_version; }
        }
        public bool CaseSensitive
        {
            get { return this.m_caseSensitive; }
        }
        public bool IsFulltextInstalled
        {
            get { return this.m_isFulltextInstalled; }
        }
        /// <summary>
        /// Write-only. Disconnect clears it whenever a connection existed, including the Disconnect
        /// at the start of Connect, so progress reporting needs it to be set again after that
        /// point.
        /// </summary>
        public Quest.DBAdmin.Common.UI.Interfaces.IProgressAdapter ProgressAdapter
        {
            set { m_progressAdapter = value; }
        }

        #region Connect/Disconnect
        /// <summary>
        /// Stores the connection string, opens the connection and fills the server facts. Only
        /// opening the connection, the cancel check and the logging can fail the whole call; each
        /// probe query has its own catch and keeps a default.
        /// </summary>
        public void Connect(string connectionString)
        {
            // Closes and disposes any previous connection before the fields are overwritten.
            this.Disconnect();
            try
            {
                this.m_connectionString = connectionString;
                this.m_connection = new SqlConnection(connectionString);
                // "." as the data source is shown as "(local)" until the server reports its own
                // name below.
                if (this.m_connection.DataSource == ".")
                    this.m_serverName = "(local)";
                else
                    this.m_serverName = this.m_connection.DataSource;
                this.m_userName = string.Empty;

                // Throws if the user already cancelled, before any network work starts.
                testLoadStep();
                startLoadStep(this, "Connect to " + this.m_serverName);
                // sequrePassword masks password keys so the logged connection string carries no
                // password value.
                Settings.Logger.Write("Connect: " + sequrePassword(this.m_connection.ConnectionString), SeverityLevels.Information);

                this.m_connection.Open();
                SqlCommand command = this.m_connection.CreateCommand();

                try
                {
                    // Reset first so a failed query leaves the version unknown instead of keeping
                    // the value from an earlier connection.
                    this.m_version = 0;
                    command.CommandText = "EXEC master..xp_msver N'ProductVersion'";
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    if (table.Rows.Count == 1)
                    {
                        // The major part is the text before the first dot, e.g. "10.50.1600.1"
                        // splits into four parts and gives 10. A non-numeric part makes int.Parse
                        // throw, and the empty catch leaves 0.
                        string[] splitedVersion = table.Rows[0]["character_value"].ToString().Split(new char[] { '.' });
                        if (splitedVersion.Length > 0)
                            this.m_version = int.Parse(splitedVersion[0]);
                    }
                }
                catch { }

                // SERVERPROPERTY is tried first, then @@SERVERNAME; if both fail, the name derived
                // from DataSource above stays. Results are lower-cased.
                command.CommandText = "select SERVERPROPERTY('ServerName')";
                try { this.m_serverName = command.ExecuteScalar().ToString().ToLower(); }
                catch
                {
                    command.CommandText = "select @@SERVERNAME";
                    try { this.m_serverName = command.ExecuteScalar().ToString().ToLower(); }
                    catch { }
                }

                // Login name as the server sees it, lower-cased; on failure it stays empty, and
                // ToString then shows only the server name.
                command.CommandText = "select SYSTEM_USER";
                try { this.m_userName = command.ExecuteScalar().ToString().ToLower(); } catch { }

                // COALESCE turns a NULL result into 0 so Convert.ToBoolean always gets a number. A
                // non-member only gets a warning; the connection continues.
                command.CommandText = "select COALESCE(IS_SRVROLEMEMBER('sysadmin'), 0)";
                try
                {
                    if (!Convert.ToBoolean(command.ExecuteScalar()))
                    {
                        // HasWarnings and the warning text stay on the node for display; nothing
                        // here stops later loading.
                        this.HasWarnings = true;
                        this.Warnings.Add("You have not sysadmin rights. Some functions will be unavailable.");
                    }
                }
                catch { }
                //Case-sensitive
                command.CommandText = "sp_datatype_info";
                try
                {
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    // Zero or several sysname rows are treated as case-insensitive, the same as a
                    // failed query.
                    DataRow[] rows = table.Select("type_name='sysname'");
                    if (rows.Length == 1)
                        this.m_caseSensitive = Convert.ToBoolean(rows[0]["CASE_SENSITIVE"]);
                    else
                        this.m_caseSensitive = false;
                }
                catch { this.m_caseSensitive = false; }
                command.CommandText = "SELECT FULLTEXTSERVICEPROPERTY ('IsFulltextInstalled')";
                // Any non-zero value counts as installed; a failing query assumes installed,
                // matching the field default.
                try { this.m_isFulltextInstalled = Convert.ToInt32(command.ExecuteScalar()) != 0; }
                catch { this.m_isFulltextInstalled = true; }

                // Closes the "Connect to" progress step; the step counts as successful unless
                // HasError is set on this node.
                stopLoadStep(this);
            }
            catch (Exception e)
            {
                // On failure the connection is released, the error is recorded on the node and
                // logged, and the exception is rethrown so the caller sees it.
                this.Disconnect();
                this.HasError = true;
                this.ErrorText = e.Message;
                Settings.Logger.Write(e.Message, SeverityLevels.Error);
                throw;
            }
        }
        /// <summary>
        /// Does nothing when no connection is open, so it can be called repeatedly, as Connect and
        /// Refresh do.
        /// </summary>
        public void Disconnect()
        {
            if (this.m_connection != null)
            {
                Settings.Logger.Write("Disconnect: " + sequrePassword(this.m_connection.ConnectionString), SeverityLevels.Information);
                this.m_connection.Close();
                this.m_connection.Dispose();
                this.m_connection = null;
                this.m_progressAdapter = null;
            }
        }
        #endregion
        #region Related objects
        /// <summary>
        /// Returns the array stored for this master object, or a new empty array when none exists,
        /// e.g. before loadChilds ran or after Close.
        /// </summary>
        public IBrowsableObject[] GetRelatedObjects(IBrowsableObject masterObject)
        {
            IBrowsableObject[] result = (IBrowsableObject[])this.m_relatedObjects[masterObject];
            if (result != null)
                return result;
            else
                return new IBrowsableObject[] { };
        }
        #endregion
        /// <summary>
        /// Key is Type, '.', Name, e.g. Type "Login" and Name "sa" give "Login.sa"; returns null
        /// when no password was set for that key.
        /// </summary>
        public string GetPassword(IBrowsableObject obj)
        {
            return (string)this.m_passwords[obj.Type + '.' + obj.Name];
        }
        /// <summary>
        /// Same key rule as GetPassword; a second call for the same object replaces the earlier
        /// password.
        /// </summary>
        public void SetPassword(IBrowsableObject obj, string password)
        {
            this.m_passwords[obj.Type + '.' + obj.Name] = password;
        }
        /// <summary>
        /// Gives "No connection", the server name alone, or server and user joined by a dot, e.g.
        /// "srv01.sa".
        /// </summary>
        public override string ToString()
        {
            if (this.m_serverName == string.Empty) return UnknownName;
            else if (this.m_userName == string.Empty) return this.m_serverName;
            else return this.m_serverName + '.' + this.m_userName;
        }

        #region Open/Close/Refresh
        /// <summary>
        /// The relation map points at child objects that Close discards, so it is cleared too and
        /// rebuilt by the next loadChilds.
        /// </summary>
        public override void Close()
        {
            base.Close();
            this.m_relatedObjects.Clear();
        }
        /// <summary>
        /// Live mode keeps the connection open only for the base refresh and always disconnects in
        /// finally, even when the base refresh throws. Snapshot mode loads the whole file and reads
        /// the Server1 element under the document root; when that element is missing, nothing is
        /// read and no error is raised.
        /// </summary>
        public override void Refresh()
        {
            if (this.OpenSnapshot == string.Empty)
            {
                this.Connect(this.m_connectionString);
                try { base.Refresh(); }
                finally { this.Disconnect(); }
            }
            else
            {
                if (m_progressAdapter != null)
                    m_progressAdapter.BeginStep("Open " + System.IO.Path.GetFileName(this.OpenSnapshot), Settings.Images.GetActionImage(ObjectAction.Open));


                XmlDocument doc = new XmlDocument();
                doc.Load(this.OpenSnapshot);
                XmlElement el = doc.DocumentElement.SelectSingleNode("Server1") as XmlElement;
                if (el != null)
                    this.ReadXML(el);
            }
        }
        /// <summary>
        /// Clears existing children, then loads them through LoadChilds. Errors are not rethrown:
        /// they are logged, the node is closed and HasError and ErrorText are set, so callers must
        /// check HasError.
        /// </summary>
        public override void Open(bool OpenChilds)
        {

            try
            {
                base.Open(OpenChilds);
                // Load childs
                if (this.ChildObjects != null)
                    this.ChildObjects.Clear();

                LoadChilds(OpenChilds);
                // Clears an error left by an earlier failed open once loading succeeds.
                this.HasError = false;
            }
            catch(Exception e)
            {
                Settings.LoggerWrite(e.Message, SeverityLevels.Error);
                this.Close();
                this.HasError = true;
                this.ErrorText = e.Message;
            }
        }
        /// <summary>
        /// Stamps OpenDate when loading succeeds; on failure it resets OpenDate to MinValue, which
        /// WriteXMLBody then omits, and rethrows for Open to record.
        /// </summary>
        protected virtual void LoadChilds(bool openChilds)
        {
            try
            {
                loadChilds(null);
                this.m_openDate = DateTime.Now;
            }
            catch
            {
                this.m_openDate = DateTime.MinValue;
                throw;
            }            
        }
        #endregion
        /// <summary>
        /// Property names match case-insensitively, e.g. "ServerName" becomes "servername". The
        /// four connection-derived properties are parsed from the stored connection string on every
        /// call, so "servername" gives the name written there, not the name reported by the server
        /// in Connect. Unknown names go to the base class.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            switch (propertyName.ToLower())
            {
                case "servername":
                    {
                        ConnectionOptions options = new ConnectionOptions();
                        options.SetConnectionString(ConnectionString);
                        return options.ServerName;
                    }
                case "username":
                    {
                        ConnectionOptions options = new ConnectionOptions();
                        options.SetConnectionString(ConnectionString);
                        return options.UserName;
                    }
                case "password":
                    {
                        ConnectionOptions options = new ConnectionOptions();
                        options.SetConnectionString(ConnectionString);
                        return options.Password;
                    }
                case "windowsauthentication":
                    {
                        ConnectionOptions options = new ConnectionOptions();
                        options.SetConnectionString(ConnectionString);
                        return options.WindowsAuthentication;
                    }
                case "isfulltextinstalled": return IsFulltextInstalled;

            }
            return base.GetProperty(propertyName);
        }
        #region Private methods
        /// <summary>
        /// A null node means a live load: each child is opened from the server with Open(true). A
        /// non-null node means a snapshot load: each child reads its named sub-element through
        /// ReadXMLSafe; a missing sub-element gives null there. Every child follows the same order
        /// of calls: cancel check, create, attach, begin step, load, end step. Children are added
        /// to the tree before they load, so a failure leaves the ones already added in place.
        /// </summary>
        private void loadChilds(XmlElement node)
        {
            try
            {
                // Children from an earlier load are dropped first, so the fixed sequence below is
                // not added twice.
                this.ChildObjects.Clear();
            
                testLoadStep();
                GroupObject item = new ConfigObject(this, "configuration");
                item.Caption = "Configuration";
                this.ChildObjects.Add(item);
                // A snapshot load passes true and gets a blank progress step; a live load names
                // the child and the server.
                startLoadStep(item, node != null);
                if(node==null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Configuration") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new DatabasesObject(this, "databases");
                item.Caption = "Databases";
                this.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Databases") as XmlElement);
                stopLoadStep(item);

                // DTS
                LogicGroupObject group = new LogicGroupObject(this, "DTS");
                group.Caption = "Data Transformation Services";
                testLoadStep();
                item = new PackagesRepositoryObject(group, "meta_data_packages");
                item.Caption = "Meta Data Services DTS Packages";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("PackagesRepository") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new PackagesLocalObject(group, "local_packages");
                item.Caption = "Local DTS Packages";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("PackagesLocal") as XmlElement);
                stopLoadStep(item);

                this.ChildObjects.Add(group);


                // Security
                group = new LogicGroupObject(this, "Security");
                group.Caption = "Security";
                testLoadStep();
                item = new LoginsObject(group, "logins");
                // References to several groups are kept in locals so the relation map can be built
                // once all of them have loaded.
                GroupObject loginsObject = item;
                item.Caption = "Logins";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Logins") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new RolesObject(group, "srvroles");
                GroupObject rolesObject = item;
                item.Caption = "Server Roles";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Roles") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new CredentialsObject(group, "credentials");
                GroupObject credentialsObject = item;
                item.Caption = "Credentials";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Credentials") as XmlElement);
                stopLoadStep(item);

                this.ChildObjects.Add(group);

                // Server Objects
                group = new LogicGroupObject(this, "ServerObjects");
                group.Caption = "Server Objects";
                testLoadStep();
                item = new EndpointsObject(group, "endpoints");
                item.Caption = "Endpoints";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Endpoints") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new LinkedAndRemoteServersObject(group, "linked_servers");
                item.Caption = "Linked & Remote Servers";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("LinkedServers") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new TriggersObject(group, "triggers");
                item.Caption = "Triggers";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Triggers") as XmlElement);
                stopLoadStep(item);

                this.ChildObjects.Add(group);

                // Management
                group = new LogicGroupObject(this, "Management");
                group.Caption = "Management";
                testLoadStep();
                item = new MailObject(group, "DatabaseMail");
                item.Caption = "Database Mail";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("DatabaseMail") as XmlElement);
                stopLoadStep(item);

                this.ChildObjects.Add(group);


                //SqlServerAgent
                group = new LogicGroupObject(this, "MSAgent");
                group.Caption = "SQL Server Agent";
                testLoadStep();
                item = new SqlServerAgentObject(group, "SqlServerAgent");
                item.Caption = "Configuration";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("SqlServerAgent") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new MessagesObject(group, "messages");
                item.Caption = "User Defined Messages";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Messages") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new CategoriesObject(group, "categories");
                GroupObject categoriesObject = item;
                item.Caption = "User Defined Categories";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Categories") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new ProxiesObject(group, "proxies");
                item.Caption = "Proxies";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Proxies") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new OperatorsObject(group, "operators");
                GroupObject operatorsObject = item;
                item.Caption = "Operators";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Operators") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new SchedulesObject(group, "Schedules");
                GroupObject schedulesObject = item;
                item.Caption = "Schedules";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Schedules") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new JobsObject(group, "jobs");
                GroupObject jobsObject = item;
                item.Caption = "Jobs";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Jobs") as XmlElement);
                stopLoadStep(item);

                testLoadStep();
                item = new AlertsObject(group, "alerts");
                GroupObject alertsObject = item;
                item.Caption = "Alerts";
                group.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("Alerts") as XmlElement);
                stopLoadStep(item);

                this.ChildObjects.Add(group);

                // Notifications Services

                testLoadStep();
                // Notification Services hangs directly under the server, not inside a logic group.
                item = new NotifServicesObject(this, "NotifServices");
                item.Caption = "Notification Services";
                this.ChildObjects.Add(item);
                startLoadStep(item, node != null);
                if (node == null)
                    item.Open(true);
                else
                    item.ReadXMLSafe(node.SelectSingleNode("NotifServices") as XmlElement);
                stopLoadStep(item);

                // Init Related objects
                addToRelation(loginsObject, rolesObject, credentialsObject);
                addToRelation(rolesObject, loginsObject);

                addToRelation(categoriesObject, operatorsObject, jobsObject, alertsObject);
                addToRelation(operatorsObject, alertsObject);
                addToRelation(jobsObject, schedulesObject);


                Settings.Logger.Write("Server information loaded", SeverityLevels.Information);
            }         
            catch (Exception e)
            {
                // Logged here and rethrown, so LoadChilds can reset OpenDate and Open can mark the
                // node as failed.
                Settings.Logger.Write("Error :" + e.Message, SeverityLevels.Error);
                throw;
            }
        }
        /// <summary>
        /// Cancellation is checked only between steps, so a step that has started always runs to
        /// its end. The plain Exception unwinds through the catch blocks of Connect or loadChilds.
        /// Without an adapter, nothing can be cancelled.
        /// </summary>
        private void testLoadStep()
        {
            if (m_progressAdapter == null)
                return;
            if (m_progressAdapter.Canceled)
                throw new Exception("Process terminated by user");
        }
        private void startLoadStep(GroupObject item, string description)
        {
            startLoadStep(Settings.Images.GetObjectImage(item.IconType), description);
        }
        /// <summary>
        /// Snapshot steps still call BeginStep, with no image and an empty description, so the
        /// number of steps reported matches a live load.
        /// </summary>
        private void startLoadStep(GroupObject item, bool fromSnapshot)
        {
            if (fromSnapshot)
            {
                startLoadStep((System.Drawing.Image)null, string.Empty);
                return;
            }
            startLoadStep(Settings.Images.GetObjectImage(item.IconType), "Load " + item.Caption + " from " + m_serverName);
        }
        /// <summary>
        /// All progress overloads end here and do nothing when no adapter is set.
        /// </summary>
        private void startLoadStep(System.Drawing.Image image, string description)
        {
            if (m_progressAdapter == null)
                return;
            m_progressAdapter.BeginStep(description, image);
        }
        /// <summary>
        /// Ends the step with success equal to the child's own error flag, so a child that failed
        /// quietly is shown as failed.
        /// </summary>
        private void stopLoadStep(GroupObject item)
        {
            if (m_progressAdapter == null)
                return;
            m_progressAdapter.EndStep(!item.HasError);
        }
        /// <summary>
        /// Save steps begin with no text or image and always end as successful.
        /// </summary>
        private void startSaveStep(GroupObject item)
        {
            if (m_progressAdapter == null)
                return;
            m_progressAdapter.BeginStep(string.Empty, null);
        }
        private void stopSaveStep(GroupObject item)
        {
            if (m_progressAdapter == null)
                return;
            m_progressAdapter.EndStep(true);
        }

        /// <summary>
        /// Builds a new array holding the existing related objects followed by the new ones, e.g.
        /// an existing [A] plus (B, C) gives [A, B, C]. Duplicates are not removed, and the array
        /// is replaced rather than changed in place.
        /// </summary>
        private void addToRelation(IBrowsableObject masterObject, params IBrowsableObject[] relatedObjects)
        {
            IBrowsableObject[] objs = (IBrowsableObject[])this.m_relatedObjects[masterObject];
            IBrowsableObject[] result;
            if (objs == null)
            {
                result = new IBrowsableObject[relatedObjects.Length];
                for (int i = 0; i < relatedObjects.Length; i++)
                {
                    result[i] = relatedObjects[i];
                }
            }
            else
            {
                result = new IBrowsableObject[objs.Length + relatedObjects.Length];
                int i = 0;
                for (; i < objs.Length; i++)
                {
                    result[i] = objs[i];
                }
                for (int j = 0; j < relatedObjects.Length; j++, i++)
                {
                    result[i] = relatedObjects[j];
                }
            }
            this.m_relatedObjects[masterObject] = result;
        }
        /// <summary>
        /// Splits the connection string on ';', trims each part and compares the key before the
        /// first '=' case-insensitively. Parts keyed password, pass or pwd are rewritten with their
        /// value masked, then all parts are joined again with ';'. For example "Data Source=x;
        /// PWD=abc" becomes "Data Source=x;pwd=*****"; the masked key comes out lower-cased.
        /// </summary>
        private string sequrePassword(string connectionString)
        {
            string[] props = connectionString.Split(new char[] { ';' });
            connectionString = string.Empty;
            for (int i = 0; i < props.Length; i++)
            {
                string prop = props[i].Trim();

                string name = prop, value = string.Empty;
                if (prop.IndexOf("=") >= 0)
                {
                    name = prop.Substring(0, prop.IndexOf("=")).Trim().ToLower();
                    value = prop.Substring(prop.IndexOf("=") + 1).Trim();
                }
                if (name == "password" || name == "pass" || name == "pwd")
                    prop = name + "=*****";

                // The separator goes only between parts, so no leading ';' appears; an empty last
                // part still keeps the trailing ';'.
                if (connectionString != string.Empty)
                    connectionString += ';';
                connectionString += prop;
            }
            return connectionString;
        }
        #endregion

        #region IXmlStorable Members

        /// <summary>
        /// Each Information child is written only when it differs from the default that ReadXMLBody
        /// assumes when the element is absent: version 0, MinValue date, empty names, empty
        /// connection string. The connection string is encrypted with Settings.CryptoKey before it
        /// is written.
        /// </summary>
        protected override void WriteXMLBody(XmlElement node)
        {
            base.WriteXMLBody(node);
            XmlElement el = node.OwnerDocument.CreateElement("Information");
            if (this.m_version > 0)
            {
                XmlElement elVersion = node.OwnerDocument.CreateElement("Version");
                XmlConverter.WriteData(elVersion, this.m_version);
                el.AppendChild(elVersion);
            }
            if (this.m_openDate != DateTime.MinValue)
            {
                XmlElement elOpenDate = node.OwnerDocument.CreateElement("OpenDate");
                XmlConverter.WriteData(elOpenDate, this.m_openDate);
                el.AppendChild(elOpenDate);
            }
            if (this.m_serverName != string.Empty)
            {
                XmlElement elServerName = node.OwnerDocument.CreateElement("ServerName");
                XmlConverter.WriteData(elServerName, this.m_serverName);
                el.AppendChild(elServerName);
            }
            if (this.m_userName != string.Empty)
            {
                XmlElement elUserName = node.OwnerDocument.CreateElement("UserName");
                XmlConverter.WriteData(elUserName, this.m_userName);
                el.AppendChild(elUserName);
            }
            if (this.m_connectionString != string.Empty)
            {
                XmlElement elConnectionString = node.OwnerDocument.CreateElement("Connection");
                XmlConverter.WriteData(elConnectionString, Quest.DBAdmin.Common.Sys.CryptoHelper.EncryptData(Settings.CryptoKey, this.m_connectionString));
                el.AppendChild(elConnectionString);
            }
            // Boolean attributes are written only when they differ from the defaults that
            // ReadXMLBody falls back to: false for CaseSensitive, true for FullTextInstalled.
            if (this.m_caseSensitive)
                el.SetAttribute("CaseSensitive", this.m_caseSensitive.ToString());
            if (!this.m_isFulltextInstalled)
                el.SetAttribute("FullTextInstalled", this.m_isFulltextInstalled.ToString());
            node.AppendChild(el);

            // Password values are encrypted one by one; the "Type.Name" keys are written in plain
            // text as the Name attribute.
            if (Settings.AllowSavePassword)
            {
                XmlElement passwords = node.OwnerDocument.CreateElement("Passwords");
                foreach (string key in this.m_passwords.Keys)
                {
                    XmlElement password = node.OwnerDocument.CreateElement("Password");
                    password.SetAttribute("Name", key);
                    password.SetAttribute("Value", Quest.DBAdmin.Common.Sys.CryptoHelper.EncryptData(Settings.CryptoKey, this.m_passwords[key].ToString()));
                    passwords.AppendChild(password);
                }
                node.AppendChild(passwords);
            }
        }
        protected override void WriteXMLChilds(XmlElement node)
        {
            writeXMLChilds(node, this.ChildObjects);
        }
        /// <summary>
        /// Items that are visible in the path get their own element. Items that are not are
        /// skipped, but their children are written at the same level, so grouping nodes leave no
        /// element of their own. The snapshot reader in loadChilds looks up every child element
        /// directly under the server node, which fits this flattening.
        /// </summary>
        private void writeXMLChilds(XmlElement node, IBrowsableObjectCollection childs)
        {
            foreach(GroupObject item in childs)
            {
                if (item.VisibleInPath)
                {
                    // Each written child takes one save step; children reached only through
                    // recursion into a hidden item get a step of their own.
                    startSaveStep(item);
                    XmlElement itemNode = CreateXMLNode(node, item);
                    item.WriteXML(itemNode);
                    node.AppendChild(itemNode);
                    stopSaveStep(item);
                }
                else if (item.HasChildObjects)
                    writeXMLChilds(node, item.ChildObjects);

            }
        }

        /// <summary>
        /// The base read runs first, then the Passwords block is merged into the existing map. A
        /// repeated Name overwrites the earlier entry.
        /// </summary>
        public override void ReadXML(XmlElement node)
        {
            base.ReadXML(node); 
            
            XmlNode passwords = node.SelectSingleNode("Passwords") as XmlElement;
            if (passwords != null)
            {
                foreach (XmlElement passwordNode in passwords.ChildNodes)
                {
                    // Each password entry is decrypted on its own; an entry that fails is skipped,
                    // so the others still load.
                    try
                    {
                        string key = passwordNode.GetAttribute("Name");
                        string password = Quest.DBAdmin.Common.Sys.CryptoHelper.DecryptData(Settings.CryptoKey, passwordNode.GetAttribute("Value"));
                        this.m_passwords[key] = password;
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// The Information element is required, and the exception names the node path when it is
        /// missing. Every field is reset to its default when its element or attribute is absent, so
        /// values from an earlier connection do not survive a snapshot read.
        /// </summary>
        protected override void ReadXMLBody(XmlElement node)
        {
            base.ReadXMLBody(node);
            XmlElement el = node.SelectSingleNode("Information") as XmlElement;
            if (el == null)
                throw new Exception("Server information was not found: " + GetNodeFullPath(node));

            XmlElement elVersion = el.SelectSingleNode("Version") as XmlElement;
            if (elVersion != null)
                this.m_version = Convert.ToInt32(XmlConverter.ReadData(elVersion));
            else
                this.m_version = 0;
            XmlElement elOpenDate = el.SelectSingleNode("OpenDate") as XmlElement;
            if (elOpenDate!=null)
                this.m_openDate = Convert.ToDateTime(XmlConverter.ReadData(elOpenDate));
            else
                this.m_openDate = DateTime.MinValue;
            XmlElement elServerName = el.SelectSingleNode("ServerName") as XmlElement;
            if (elServerName != null)
                this.m_serverName = Convert.ToString(XmlConverter.ReadData(elServerName));
            else
                this.m_serverName = string.Empty;
            XmlElement elUserName = el.SelectSingleNode("UserName") as XmlElement;
            if (elUserName != null)
                this.m_userName = Convert.ToString(XmlConverter.ReadData(elUserName));
            else
                this.m_userName = string.Empty;
            XmlElement elConnectionString = el.SelectSingleNode("Connection") as XmlElement;
            // The stored connection string is decrypted with the same Settings.CryptoKey that
            // WriteXMLBody used to encrypt it.
            if (elConnectionString != null)
                m_connectionString = Quest.DBAdmin.Common.Sys.CryptoHelper.DecryptData(Settings.CryptoKey, Convert.ToString(XmlConverter.ReadData(elConnectionString)));
            else
                m_connectionString = string.Empty;
            if (el.GetAttributeNode("CaseSensitive") != null)
                this.m_caseSensitive = Boolean.Parse(el.GetAttribute("CaseSensitive"));
            else
                this.m_caseSensitive = false;
            if (el.GetAttributeNode("FullTextInstalled") != null)
                this.m_isFulltextInstalled = Boolean.Parse(el.GetAttribute("FullTextInstalled"));
            else
                this.m_isFulltextInstalled = true;
        }

        /// <summary>
        /// Rebuilds the child tree from the snapshot element instead of querying the server.
        /// </summary>
        protected override void ReadXMLChilds(XmlElement node)
        {
            loadChilds(node);
        }
        #endregion

        /// <summary>
        /// Step counts for the progress adapter. "open" gives 20, one for each cancel-checked child
        /// step in loadChilds. "refresh" gives 21: the 20 child steps plus the single "Connect to"
        /// step. Other names give 0, and names match case-insensitively.
        /// </summary>
        public int GetStepCount(string operationName)
        {
            if (operationName.ToLower() == "open")
                return 20;
            if (operationName.ToLower() == "refresh")
                return 21;
            if (operationName.ToLower() == "connect")
                return 1;
            return 0;
        }
    }
}
