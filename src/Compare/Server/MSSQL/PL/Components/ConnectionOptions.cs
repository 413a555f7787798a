/*
 * Holds the settings for reaching a SQL Server or a snapshot file, and converts them to and from a
 * connection string and a ConnectParams object. GetConnectionString and SetConnectionString quote
 * passwords the same way, so a password written by one is read back unchanged by the other. Test
 * checks the settings and reports any problem as an exception; for a server it does this by
 * opening and closing a real connection.
 */
using System;
using System.Data.SqlClient;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    [Serializable]
    public class ConnectionOptions
    {
        private string m_serverName = "(local)";
        private bool m_windowsAuthentication = true;
        private string m_userName = string.Empty;
        /// <summary>
        /// NonSerialized fields are not written. After deserialization they hold type defaults, a
        /// null password and a false ShowDBList, rather than the values from their initializers.
        /// </summary>
        [NonSerialized]
        private string m_password = string.Empty;
        [NonSerialized]
        private bool m_showDBList = true;
        private bool m_FromSnapshot = false;
        private string m_selecteddb;
        private string m_filename;

        public bool ShowDBList
        {
            get { return m_showDBList; }
            set { m_showDBList = value; }
        }

        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        public bool WindowsAuthentication
        {
            get { return m_windowsAuthentication; }
            set { m_windowsAuthentication = value; }
        }

        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string SelectedDB
        {
            get { return m_selecteddb; }
            set { m_selecteddb = value; }
        }

        public string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

        public bool FromSnapshot
        {
            get { return m_FromSnapshot; }
            set { m_FromSnapshot = value; }
        }

        /// <summary>
        /// The getter builds a new ConnectParams on each call, so editing the returned object
        /// changes nothing here until it is assigned back through the setter. FileName and
        /// FromSnapshot take no part in either direction.
        /// </summary>
        public ConnectParams ConnectParams
        {
            get
            {
                ConnectParams cp = new ConnectParams();
                cp.Database = this.SelectedDB;
                cp.Login = this.UserName;
                cp.Password = this.Password;
                cp.NTAuth = this.WindowsAuthentication;
                cp.Server = this.ServerName;
                return cp;
            }
            set
            {
                this.SelectedDB = value.Database;
                this.UserName = value.Login;
                this.Password = value.Password;
                this.WindowsAuthentication = value.NTAuth;
                this.ServerName = value.Server;
            }
        }

        /// <summary>
        /// Writes either integrated security or a user id and password, never both. Example: server
        /// srv, user sa and password o'k give server=srv;user id=sa;password='o''k';pooling=false;
        /// </summary>
        public string GetConnectionString()
        {
            string s = "server=" + ServerName + ";";

            if (WindowsAuthentication)
                s += "integrated security=SSPI;";
            else
            {
                s += "user id=" + UserName + ";";
                s += "password='" + Password.Replace("'", "''") + "';";
            }
            // Pooling is turned off, so each Open, as in Test, makes a new physical connection
            // instead of reusing a pooled one.
            s += "pooling=false;";

            return s;
        }

        /// <summary>
        /// Reads only server, integrated security, user id and password. Other keys and pairs
        /// without '=' are ignored, and properties whose key is absent keep their current values.
        /// Keys are trimmed and matched case-insensitively.
        /// </summary>
        public void SetConnectionString(string connectionString)
        {
            string[] aParams = connectionString.Split(';');
            foreach (string pair in aParams)
            {
                string p_pair = pair.Trim();
                string parameter = p_pair;
                string value = string.Empty;
                if (p_pair.IndexOf("=") >= 0)
                {
                    parameter = p_pair.Substring(0, p_pair.IndexOf("=")).Trim().ToLower();
                    value = p_pair.Substring(p_pair.IndexOf("=") + 1).Trim();
                }
                switch (parameter)
                {
                    case "server":
                        ServerName = value;
                        break;
                    case "integrated security":
                        // Any value other than SSPI leaves WindowsAuthentication as it was, while
                        // a user id pair always turns it off, so the result depends on which pairs
                        // appear.
                        if (value.ToUpper() == "SSPI")
                            WindowsAuthentication = true;
                        break;
                    case "user id":
                        UserName = value;
                        WindowsAuthentication = false;
                        break;
                    case "password":
                        // Strips one pair of enclosing quotes and turns doubled quotes back into
                        // single ones, so 'o''k' becomes o'k. A lone ' fails the length check and
                        // is stored as it is.
                        if (value.StartsWith("'") && value.EndsWith("'") && value.Length >= 2)
                            Password = value.Substring(1, value.Length - 2).Replace("''", "'");
                        else
                            Password = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Snapshot mode only checks that the file name is non-blank and the file exists. Server
        /// mode checks the server name, requires a user name for SQL authentication, then opens and
        /// closes a connection so that login failures surface as exceptions.
        /// </summary>
        public void Test()
        {
            if (FromSnapshot)
            {
                if (this.FileName.Trim() == string.Empty)
                    throw new Exception("Snapshot file does not set");
                if (!System.IO.File.Exists(FileName))
                    throw new Exception("File '" + FileName + "' does not exists");
            }
            else
            {
                if (ServerName.Trim() == string.Empty)
                    throw new Exception("Server name does not set");

                if (!WindowsAuthentication && UserName.Trim() == string.Empty)
                    throw new Exception("User name does not set");

                SqlConnection cnn = new SqlConnection(GetConnectionString());
                cnn.Open();
                cnn.Close();
            }
        }
    }
}
