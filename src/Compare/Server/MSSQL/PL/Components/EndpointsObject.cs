/*
 * Builds a browsable tree of a SQL Server's endpoints for comparison, and checks planned endpoint
 * creations for conflicts. LoadChilds reads the master catalog views into DataTables whose default
 * views are sorted by id. It then groups the endpoints by type into Mirroring, ServiceBroker, SOAP
 * and TSQL groups. createEndpoint and the load helpers attach protocol and type-specific property
 * children, finding rows through the sorted views. The lookup tables live in fields only while
 * LoadChilds runs and are disposed in its finally block, so the helpers only work when called from
 * inside it. GetProperty derives a combined HTTP authentication list, and TestCreate reports
 * conflicts for a new endpoint.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Node that owns the endpoint type groups; its own children are not sorted, so they keep the
	/// order LoadChilds adds them: mirroring, service broker, SOAP, TSQL.
	/// </summary>
	[Serializable()]
	public class EndpointsObject:MasterObjectBase
	{

        /// <summary>
        /// Principal and certificate name lookups; LoadChilds sorts each default view on its id
        /// column so DataView.Find can locate a row by id.
        /// </summary>
        private System.Data.DataTable m_principals;
        private System.Data.DataTable m_certifs;

        /// <summary>
        /// Detail rows from one catalog view each, with default views sorted on endpoint_id; the
        /// load helpers read one row per endpoint through Find, except m_web, which is filtered
        /// instead.
        /// </summary>
        private System.Data.DataTable m_tcp;
        private System.Data.DataTable m_http;
        private System.Data.DataTable m_via;
        private System.Data.DataTable m_soap;
        private System.Data.DataTable m_web;
        private System.Data.DataTable m_srvb;
        private System.Data.DataTable m_mirr;

		/// <summary>
		/// SupportFromVersion 9 matches the version check at the start of LoadChilds; SortNeed
		/// false keeps the type groups in the order they are added.
		/// </summary>
		public EndpointsObject(GroupObject parent, string name):base(parent, name)
		{
			IconType = BrowsableObjectIcons.Endpoint;
			Type = "Endpoints";
			RegistrationType = RegistrationType.Endpoints;
			ChildObjects.SortNeed = false;
            SupportFromVersion = 9;
		}

        protected override void LoadChilds(bool openChilds)
        {

            #region Initialization

            // Servers below major version 9 return with nothing loaded, and any existing children
            // stay as they were because Clear runs only later.
            if ( Server.Version < 9 ) return;

            Settings.LoggerWrite("Load Endpoints",SeverityLevels.Information);

            try
            {

                // One command and one adapter serve every query: the adapter keeps this same
                // SqlCommand as its select command, so changing CommandText before each Fill makes
                // it run the new query.
                SqlCommand cmd = Server.Connection.CreateCommand();
                cmd.CommandText = "SELECT * FROM master.sys.endpoints";
                cmd.CommandType = CommandType.Text;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // dt holds every endpoint row of all types; each group below takes its rows from
                // it through a type_desc row filter.
                DataTable dt = new DataTable();
                da.Fill(dt);
                
                //principals
                cmd.CommandText = "SELECT principal_id, name FROM   msdb.sys.server_principals WHERE  principal_id in (select principal_id from sys.endpoints)";
                cmd.CommandType = CommandType.Text;
                m_principals = new DataTable();
                da.Fill(m_principals);
                // Without this sort, DefaultView.Find in getPrincipalName would throw, because
                // Find searches on the view's sort key.
                m_principals.DefaultView.Sort = "principal_id";

                //certificates
                cmd.CommandText = "SELECT certificate_id, name FROM   master.sys.certificates";
                cmd.CommandType = CommandType.Text;
                m_certifs = new DataTable();
                da.Fill(m_certifs);
                // Sorted on certificate_id for getCertificateName, which the service broker and
                // mirroring helpers call.
                m_certifs.DefaultView.Sort = "certificate_id";
                

                
                //tcp 
                cmd.CommandText = "SELECT * FROM master.sys.tcp_endpoints";
                cmd.CommandType = CommandType.Text;
                m_tcp = new DataTable();
                da.Fill(m_tcp);
                // The load helpers call view.Find(endpoint_id) on this view, so the sort must be
                // on endpoint_id for the lookup to work.
                m_tcp.DefaultView.Sort = "endpoint_id";
                
                //http
                cmd.CommandText = "SELECT * FROM master.sys.http_endpoints";
                cmd.CommandType = CommandType.Text;
                m_http = new DataTable();
                da.Fill(m_http);
                m_http.DefaultView.Sort = "endpoint_id";

                //via
                cmd.CommandText = "SELECT * FROM master.sys.via_endpoints";
                cmd.CommandType = CommandType.Text;
                m_via = new DataTable();
                da.Fill(m_via);
                m_via.DefaultView.Sort = "endpoint_id";

                //soap
                cmd.CommandText = "SELECT * FROM master.sys.soap_endpoints";
                cmd.CommandType = CommandType.Text;
                m_soap = new DataTable();
                da.Fill(m_soap);
                m_soap.DefaultView.Sort = "endpoint_id";

                //soap methods
                cmd.CommandText = "SELECT * FROM master.sys.endpoint_webmethods";
                cmd.CommandType = CommandType.Text;
                m_web = new DataTable();
                da.Fill(m_web);
                // This view is sorted like the others, but loadWebMethods filters the underlying
                // table with a row filter, because one endpoint can have several method rows and
                // Find returns only one.
                m_web.DefaultView.Sort = "endpoint_id";

                //service broker
                cmd.CommandText = "SELECT * FROM master.sys.service_broker_endpoints";
                cmd.CommandType = CommandType.Text;
                m_srvb = new DataTable();
                da.Fill(m_srvb);
                m_srvb.DefaultView.Sort = "endpoint_id";

                //mirroring
                cmd.CommandText = "SELECT * FROM master.sys.database_mirroring_endpoints";
                cmd.CommandType = CommandType.Text;
                m_mirr = new DataTable();
                da.Fill(m_mirr);
                m_mirr.DefaultView.Sort = "endpoint_id";
                #endregion

                #region Load data
                // Clear runs only after every query has filled, so a failed query throws before
                // this point and leaves the previous children untouched; clearing avoids duplicate
                // groups on reload.
                ChildObjects.Clear();


                #region database mirroring

                // Each type group takes case sensitivity from the server, sorts its own endpoints
                // and can be checked, unlike this node, which keeps a fixed order.
                GroupObject mirroringGroup = new GroupObject(this,"Mirroring");
                mirroringGroup.Caption = "Database Mirroring";
                mirroringGroup.SupportFromVersion = this.SupportFromVersion;
                mirroringGroup.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
                mirroringGroup.ChildObjects.SortNeed = true;
                mirroringGroup.IconType = BrowsableObjectIcons.Properties;
                mirroringGroup.CanCheck = true;

                // Rows are chosen by the type_desc text; an endpoint whose type matches none of
                // the four filters ends up in no group.
                DataView dv = new DataView(dt,"type_desc='DATABASE_MIRRORING'", "",DataViewRowState.CurrentRows);
                int mirroringId;
                GroupObject mirroringEndpoint;
                foreach(DataRowView row in dv)
                {
                    mirroringId = Convert.ToInt32(row["endpoint_id"]);
                    mirroringEndpoint = createEndpoint(mirroringGroup, row);
                    // Mirroring detail goes directly on the endpoint node, after the Protocol,
                    // Owner, IsAdmin and State children that createEndpoint added.
                    loadMirrProperties(mirroringEndpoint, m_mirr.DefaultView, mirroringId);
                }

                ChildObjects.Add(mirroringGroup);

                #endregion
                
                #region service broker

                GroupObject brokerGroup = new GroupObject(this,"ServiceBroker");
                brokerGroup.Caption = "Service Broker";
                brokerGroup.SupportFromVersion = this.SupportFromVersion;
                brokerGroup.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
                brokerGroup.ChildObjects.SortNeed = true;
                brokerGroup.IconType = BrowsableObjectIcons.Properties;
                brokerGroup.CanCheck = true;
                dv = new DataView(dt,"type_desc='SERVICE_BROKER'", "",DataViewRowState.CurrentRows);
                int brokerId;
                GroupObject brokerEndpoint;
                foreach(DataRowView row in dv)
                {
                    brokerId = Convert.ToInt32(row["endpoint_id"]);
                    brokerEndpoint = createEndpoint(brokerGroup, row);
                    // Service broker detail, including the derived AUTHENTICATION and ENCRYPTION
                    // values, is attached to the endpoint node in the same way.
                    loadSrvbProperties(brokerEndpoint, m_srvb.DefaultView, brokerId);
                }

                ChildObjects.Add(brokerGroup);

                #endregion

                #region soap

                // The SOAP and TSQL groups get no Caption here, unlike the mirroring and service
                // broker groups.
                GroupObject soapGroup = new GroupObject(this,"SOAP");
                soapGroup.SupportFromVersion = this.SupportFromVersion;
                soapGroup.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
                soapGroup.ChildObjects.SortNeed = true;
                soapGroup.IconType = BrowsableObjectIcons.Properties;
                soapGroup.CanCheck = true;
                dv = new DataView(dt,"type_desc='SOAP'", "",DataViewRowState.CurrentRows);
                int soapId;
                GroupObject soapEndpoint;
                foreach(DataRowView row in dv)
                {
                    soapId = Convert.ToInt32(row["endpoint_id"]);
                    soapEndpoint = createEndpoint(soapGroup, row);
                    // loadWebMethods inserts its Methods group at index 0, ahead of Protocol, and
                    // loadSoapProperties then appends the SOAP settings after the common children.
                    loadWebMethods(soapEndpoint, m_web.DefaultView, soapId);
                    loadSoapProperties(soapEndpoint, m_soap.DefaultView, soapId);
                }

                ChildObjects.Add(soapGroup);

                #endregion

                #region TSQL

                GroupObject tsqlGroup = new GroupObject(this,"TSQL");
                tsqlGroup.SupportFromVersion = this.SupportFromVersion;
                tsqlGroup.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
                tsqlGroup.ChildObjects.SortNeed = true;
                tsqlGroup.IconType = BrowsableObjectIcons.Properties;
                tsqlGroup.CanCheck = true;
                dv = new DataView(dt,"type_desc='TSQL'", "",DataViewRowState.CurrentRows);
                foreach(DataRowView row in dv)
                {
                    // TSQL endpoints get only the common children from createEndpoint; no
                    // type-specific table is read for them.
                    createEndpoint(tsqlGroup, row);
                }

                ChildObjects.Add(tsqlGroup);

                #endregion

                

                #endregion
            }
            finally
            {
                // The finally block disposes and nulls every lookup table whether loading
                // succeeded or not. After this, getPrincipalName, getCertificateName and the load
                // helpers would meet null fields, so they must only run inside the try block
                // above.
                if ( m_principals != null ) { m_principals.Dispose();m_principals = null; }
                if ( m_certifs != null ) { m_certifs.Dispose();m_certifs = null; }

                if ( m_tcp != null ) { m_tcp.Dispose();m_tcp = null; }
                if ( m_http != null ) { m_http.Dispose();m_http = null; }
                if ( m_via != null ) { m_via.Dispose();m_via = null; }
                if ( m_soap != null ) { m_soap.Dispose();m_soap = null; }
                if ( m_web != null ) { m_web.Dispose();m_web = null; }
                if ( m_srvb != null ) { m_srvb.Dispose();m_srvb = null; }
                if ( m_mirr != null ) { m_mirr.Dispose();m_mirr = null; }
            }
        }

        /// <summary>
        /// For HTTP_AUTHENTICATION, compared without regard to case, this builds a comma-separated
        /// list of enabled schemes from the Protocol flags. The order is always BASIC, DIGEST,
        /// KERBEROS, NTLM, INTEGRATED. For example, basic and NTLM enabled gives "BASIC,NTLM", and
        /// no flags set gives an empty string. Other property names go to the base class.
        /// </summary>
        public override object GetProperty(GroupObject child, string propertyName)
        {
            if ( propertyName.ToUpper() == "HTTP_AUTHENTICATION")
            {
                string sret = string.Empty;
                if ( getPropertyBool(child,"Protocol.is_basic_auth_enabled")) 
                {
                    // A comma is added only when something is already in the list, so separators
                    // fall between names and never lead.
                    if ( sret != string.Empty ) sret+=",";
                    sret+="BASIC";
                }
                if ( getPropertyBool(child,"Protocol.is_digest_auth_enabled")) 
                {
                    if ( sret != string.Empty ) sret+=",";
                    sret+="DIGEST";
                }
                if ( getPropertyBool(child,"Protocol.is_kerberos_auth_enabled") ) 
                {
                    if ( sret != string.Empty ) sret+=",";
                    sret+="KERBEROS";
                }
                if ( getPropertyBool(child,"Protocol.is_ntlm_auth_enabled")) 
                {
                    if ( sret != string.Empty ) sret+=",";
                    sret+="NTLM";
                }
                if ( getPropertyBool(child,"Protocol.is_integrated_auth_enabled") )
                {
                    if ( sret != string.Empty ) sret+=",";
                    sret+="INTEGRATED";
                }

                return sret;

            }
            return base.GetProperty (child, propertyName);
        }

		/// <summary>
		/// After the base checks, the consolidation entry for the new object is looked up by type
		/// and name; if it is not in the sync list, no endpoint-specific check runs.
		/// </summary>
		public override void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject newObject, StateList state)
		{
            base.TestCreate (syncList, srcServer, dstServer, newObject, state);
            ConsolidateObject o = ConsolidateObject.FindInArray(syncList, newObject.Type, newObject.Name);
            if ( o!= null )
            {
                // In the mirroring and service broker groups, every other endpoint in the same
                // group that is not itself being synchronized gets a warning that it will be
                // deleted.
                if ( newObject.Parent.Name == "Mirroring" || newObject.Parent.Name == "ServiceBroker")
                {
                    //only one endpoint 
                    foreach(ConsolidateObject co in o.Parent.ChildObjects)
                    {
                        // This skips the entry that pairs the new object itself; for the rest,
                        // FirstObject is taken, or SecondObject when FirstObject is null.
                        if ( (co.FirstObject != newObject) && (co.SecondObject!= newObject) )
                        {
                            IBrowsableObject obj;
                            if ( co.FirstObject != null ) obj = co.FirstObject; else obj = co.SecondObject;
                            // Endpoints that are also in syncList are skipped here, so the warning
                            // covers only those left alone by this synchronization.
                            if (obj != null && ConsolidateObject.FindInArray(syncList, obj.Type, obj.Name) == null)
                            {
                                state.AddStateInfo(ObjectState.Warning, string.Format("Only one endpoint of this type is supported. The existing endpoint '{0}' will be deleted.", obj.Caption));
                            }
                        }
                    }
                }
                //endopoints bind to ports and ip
                foreach(ConsolidateObject coo in o.Parent.Parent.ChildObjects)
                {
                    foreach(ConsolidateObject co in coo.ChildObjects)
                    {
                        if ( (co.FirstObject != newObject) && (co.SecondObject!= newObject) )
                        {
                            // The third argument of string.Compare is ignoreCase, so on a
                            // case-insensitive target "Mirror" and "MIRROR" count as the same
                            // name.
                            if ( string.Compare(co.Name, newObject.Name, !dstServer.CaseSensitive) == 0)
                            {
                                IBrowsableObject obj;
                                if ( co.FirstObject != null ) obj = co.FirstObject; else obj = co.SecondObject;
                                if (obj != null && ConsolidateObject.FindInArray(syncList, obj.Type, obj.Name) == null)
                                {
                                    state.AddStateInfo(ObjectState.Error, string.Format("The endpoint '{0}' already exists on target server as {1} endpoint.", newObject.Caption, obj.Parent.Caption));
                                }
                            }
                        }
                    }
                }
            }

        }

        #region loading

        /// <summary>
        /// Creates the endpoint node under parent and a Protocol subgroup whose properties depend
        /// on protocol_desc, then adds owner, admin flag and state. The node is added to parent and
        /// also returned, so callers can attach type-specific properties to it.
        /// </summary>
        private GroupObject createEndpoint(GroupObject parent, DataRowView row)
        {
            string name = row["name"].ToString();
            int id = Convert.ToInt32(row["endpoint_id"]);
            GroupObject endp = new GroupObject(parent,name);
            endp.Type = "Endpoint";
            endp.IsServerObject = true;
            // Endpoints with endpoint_id of 100 or below cannot be checked; for example, id 100
            // gives false and id 101 gives true.
            endp.CanCheck = id>100;
            endp.IconType = BrowsableObjectIcons.Endpoint;

            GroupObject prot = new GroupObject(endp,"Protocol");
            prot.IconType = BrowsableObjectIcons.Properties;
            // ItemData and the Type child both carry the protocol name. NAMED_PIPES and
            // SHARED_MEMORY are stored without the underscore, and unrecognised protocols keep the
            // raw protocol_desc text. Only TCP, HTTP and VIA load extra detail rows.
            switch(row["protocol_desc"].ToString())
            {
                case "TCP":
                    prot.ItemData = new PropertyValue("TCP");
                    prot.AddChildProperty("Type","Type", "TCP");
                    loadTcpProperties (prot, m_tcp.DefaultView, id);
                    break;
                case "HTTP":
                    prot.ItemData = new PropertyValue("HTTP");
                    prot.AddChildProperty("Type","Type", "HTTP");
                    loadHttpProperties (prot, m_http.DefaultView, id);
                    break;
                case "VIA":
                    prot.ItemData = new PropertyValue("VIA");
                    prot.AddChildProperty("Type","Type", "VIA");
                    loadViaProperties(prot, m_via.DefaultView, id);
                    break;
                case "NAMED_PIPES":
                    prot.ItemData = new PropertyValue("NAMEDPIPES");
                    prot.AddChildProperty("Type","Type", "NAMEDPIPES");
                    break;
                case "SHARED_MEMORY":
                    prot.ItemData = new PropertyValue("SHAREDMEMORY");
                    prot.AddChildProperty("Type","Type", "SHAREDMEMORY");
                    break;
                default:
                    prot.ItemData = new PropertyValue(row["protocol_desc"].ToString());
                    prot.AddChildProperty("Type","Type", row["protocol_desc"].ToString());
                    break;
            }

            endp.ChildObjects.Add(prot);

            // The owner is DBNull when principal_id is null and otherwise the looked-up name; it
            // is marked PropertyType.Creator.
            if ( row.Row.IsNull("principal_id")) endp.AddChildProperty("Principal", "Owner", DBNull.Value, null,PropertyType.Creator);
            else endp.AddChildProperty("Principal", "Owner", getPrincipalName(Convert.ToInt32(row["principal_id"])), null,PropertyType.Creator);

            endp.AddChildProperty1("is_admin_endpoint","IsAdmin",row,new PropertyFormatDelegate(getBoolString));
            endp.AddChildProperty1("state_desc","State",row);

            parent.ChildObjects.Add(endp);

            return endp;
        }

        /// <summary>
        /// Returns an empty string for id 0, the principal's name when m_principals has the id, and
        /// otherwise the id as text; for example, a missing id 267 gives "267".
        /// </summary>
        private string getPrincipalName(int id)
        {
            if (id == 0) return string.Empty;
            int idx = m_principals.DefaultView.Find(id);
            if (idx >= 0)
                return m_principals.DefaultView[idx]["name"].ToString();
            else
            {
                return id.ToString();
            }
        }

        /// <summary>
        /// Follows the same rule as getPrincipalName but reads m_certifs: 0 gives an empty string,
        /// a found id gives the certificate name, and any other id comes back as digits.
        /// </summary>
        private string getCertificateName(int id)
        {
            if ( id == 0 ) return string.Empty;
            int idx = m_certifs.DefaultView.Find(id);
            if ( idx >= 0 )
                return m_certifs.DefaultView[idx]["name"].ToString();
            else
            {
                return id.ToString();
            }
        }
        
        /// <summary>
        /// An empty value counts as false; any other text goes to Convert.ToBoolean, which accepts
        /// "True" or "False" in any case.
        /// </summary>
        private bool getPropertyBool(GroupObject child, string propertyName)
        {
            string s = GetPropertyValue(child, propertyName);
            if ( s == string.Empty ) return false;
            return Convert.ToBoolean(s);
        }

        /// <summary>
        /// Finds the endpoint's single TCP row; if there is none, the protocol node keeps only its
        /// Type child.
        /// </summary>
        private void loadTcpProperties(GroupObject parent, DataView view, int id)
        {
            int idx = view.Find(id);
            if ( idx < 0 ) return;
            
            DataRowView row = view[idx];

            parent.AddChildProperty1("port","Port",row);
            parent.AddChildProperty1("is_dynamic_port","IsDynamicPort",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("ip_address","IP Address",row);

        }
        /// <summary>
        /// The is_*_auth_enabled children added here under Protocol are the flags that GetProperty
        /// reads back as Protocol.is_..._enabled for HTTP_AUTHENTICATION.
        /// </summary>
        private void loadHttpProperties(GroupObject parent, DataView view, int id)
        {
            int idx = view.Find(id);
            if ( idx < 0 ) return;
            
            DataRowView row = view[idx];

            parent.AddChildProperty1("site","Site",row);
            parent.AddChildProperty1("url_path","URL",row);
            parent.AddChildProperty1("is_clear_port_enabled","ClearPortEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("clear_port","ClearPort",row);
            parent.AddChildProperty1("is_ssl_port_enabled","SSLPortEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("ssl_port","SSLPort",row);
            parent.AddChildProperty1("is_anonymous_enabled","AnonymousEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("is_basic_auth_enabled","BasicAuthEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("is_digest_auth_enabled","DigestAuthEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("is_kerberos_auth_enabled","KerberosAuthEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("is_ntlm_auth_enabled","NtlmAuthEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("is_integrated_auth_enabled","IntegratedAuthEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("authorization_realm","AuthorizationRealm",row);
            parent.AddChildProperty1("default_logon_domain","DefaultLogonDomain",row);
            parent.AddChildProperty1("is_compression_enabled","CompressionEnabled",row,new PropertyFormatDelegate(getBoolString));
            
        }
        /// <summary>
        /// VIA endpoints contribute only the discriminator, and nothing when no VIA row exists for
        /// the id.
        /// </summary>
        private void loadViaProperties(GroupObject parent, DataView view, int id)
        {
            int idx = view.Find(id);
            if ( idx < 0 ) return;
            
            DataRowView row = view[idx];
            parent.AddChildProperty1("discriminator","Discriminator",row);
        }

        /// <summary>
        /// parent here is the endpoint node, not Protocol, so the SOAP settings sit beside the
        /// common endpoint children.
        /// </summary>
        private void loadSoapProperties(GroupObject parent, DataView view, int id)
        {
            int idx = view.Find(id);
            if ( idx < 0 ) return;
            
            DataRowView row = view[idx];

            parent.AddChildProperty1("is_sql_language_enabled","SqlLanguageEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("wsdl_generator_procedure","WsdlGeneratorProcedure",row);
            parent.AddChildProperty1("default_database","DefaultDatabase",row);
            parent.AddChildProperty1("default_namespace","DefaultNamespace",row);
            parent.AddChildProperty1("default_result_schema_desc","DefaultResultSchema",row);
            parent.AddChildProperty1("is_xml_charset_enforced","XmlCharsetEnforced",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("is_session_enabled","SessionEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("session_timeout","SessionTimeout",row);
            parent.AddChildProperty1("login_type","LoginType",row);
            parent.AddChildProperty1("header_limit","HeaderLimit",row);
        }

        /// <summary>
        /// A Methods group is always created, even when the endpoint has no web methods, and it is
        /// inserted as the endpoint's first child.
        /// </summary>
        private void loadWebMethods(GroupObject parent, DataView view, int id)
        {
            GroupObject meth = new GroupObject(parent, "Methods");
            meth.IconType = BrowsableObjectIcons.Properties;
            meth.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
            meth.ChildObjects.SortNeed = true;

            // A row filter is used instead of Find because one endpoint may own many method rows;
            // the filter is built from an int, so the value needs no quoting.
            DataView dv = new DataView(view.Table, "endpoint_id=" + id.ToString(),"",DataViewRowState.CurrentRows);
            foreach(DataRowView row in dv)
            {
                // Both parts are trimmed, so a namespace of only spaces counts as empty. For
                // example, namespace "urn:x" and alias "GetData" give the node name
                // "urn:x.GetData" and FullName "'urn:x'.'GetData'". An empty namespace gives
                // "GetData" and "'GetData'".
                string name = row["method_alias"].ToString().Trim();
                string ns = row["namespace"].ToString().Trim();
                string fullname;

                string quotedFullName;
                if ( ns != string.Empty ) 
                {
                    fullname = ns + "." + name;
                    quotedFullName = "'" + ns + "'" + "." + "'" + name + "'" ;
                }
                else
                {
                    fullname = name;
                    quotedFullName = "'" + name + "'";
                }


                GroupObject go = new GroupObject(meth,fullname);
                go.IconType = BrowsableObjectIcons.Properties;
                go.SetProperty("FullName", quotedFullName);

                go.AddChildProperty1("object_name","ObjectName",row);
                go.AddChildProperty1("result_schema_desc","ResultSchema",row);
                go.AddChildProperty1("result_format_desc","ResultFormat",row);
                meth.ChildObjects.Add(go);
            }
            parent.ChildObjects.Insert(0,meth);
            
        }

        /// <summary>
        /// Adds the service broker settings to the endpoint node and derives the AUTHENTICATION and
        /// ENCRYPTION values from their numeric codes.
        /// </summary>
        private void loadSrvbProperties(GroupObject parent, DataView view, int id)
        {

            int idx = view.Find(id);
            if ( idx < 0 ) return;
            
            DataRowView row = view[idx];

            parent.AddChildProperty1("is_message_forwarding_enabled","MessageForwardingEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("message_forwarding_size","MessageForwardingSize",row);

            parent.AddChildProperty1("connection_auth_desc","ConnectionAuth",row);
            // The certificate is shown by name through getCertificateName, so an id of 0 shows as
            // an empty string.
            parent.AddChildProperty("certificate","Certificate",getCertificateName(Convert.ToInt32(row["certificate_id"])));
            parent.AddChildProperty1("encryption_algorithm_desc","EncryptionAlgorithm",row);

            // connection_auth values 1 to 10 map to fixed texts, and values 4 to 10 include the
            // certificate name. For example, code 8 with certificate "C1" gives "CERTIFICATE C1
            // WINDOWS NTLM". Any other value leaves AUTHENTICATION unset.
            int code = Convert.ToInt32(row["connection_auth"]);
            switch (code)
            {
                case 1: 
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NTLM");
                    break;
                case 2:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS KERBEROS");
                    break;
                case 3:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NEGOTIATE");
                    break;
                case 4:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 5:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NTLM CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 6:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS KERBEROS CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 7:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NEGOTIATE CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 8:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])) + " WINDOWS NTLM");
                    break;
                case 9:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])) + " WINDOWS KERBEROS");
                    break;
                case 10:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])) + " WINDOWS NEGOTIATE");
                    break;
            }

            // encryption_algorithm values 0 to 8 map to fixed texts; for example, 5 gives
            // "REQUIRED ALGORITHM RC4 AES". Any other value leaves ENCRYPTION unset.
            code = Convert.ToInt32( row["encryption_algorithm"]);
            switch (code)
            {
                case 0: 
                    parent.SetProperty("ENCRYPTION", "DISABLED");
                    break;
                case 1:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM RC4");
                    break;
                case 2:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM AES");
                    break;
                case 3:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM RC4");
                    break;
                case 4:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM AES");
                    break;
                case 5:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM RC4 AES");
                    break;
                case 6:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM AES RC4");
                    break;
                case 7:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM RC4 AES");
                    break;
                case 8:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM AES RC4");
                    break;
            }
        }


        /// <summary>
        /// Mirroring uses the same AUTHENTICATION and ENCRYPTION mappings as loadSrvbProperties,
        /// but adds the role and is_encryption_enabled instead of the message forwarding settings.
        /// </summary>
        private void loadMirrProperties(GroupObject parent, DataView view, int id)
        {
            int idx = view.Find(id);
            if ( idx < 0 ) return;
            
            DataRowView row = view[idx];

            parent.AddChildProperty1("role_desc","Role",row);

            parent.AddChildProperty1("connection_auth_desc","ConnectionAuth",row);
            parent.AddChildProperty("certificate","Certificate",getCertificateName(Convert.ToInt32(row["certificate_id"])));
            parent.AddChildProperty1("is_encryption_enabled","EncryptionEnabled",row,new PropertyFormatDelegate(getBoolString));
            parent.AddChildProperty1("encryption_algorithm_desc","EncryptionAlgorithm",row);

            // Same connection_auth mapping as for service broker: values 1 to 10, with the
            // certificate name included for values 4 to 10.
            int code = Convert.ToInt32(row["connection_auth"]);
            switch (code)
            {
                case 1: 
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NTLM");
                    break;
                case 2:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS KERBEROS");
                    break;
                case 3:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NEGOTIATE");
                    break;
                case 4:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 5:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NTLM CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 6:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS KERBEROS CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 7:
                    parent.SetProperty("AUTHENTICATION", "WINDOWS NEGOTIATE CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])));
                    break;
                case 8:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])) + " WINDOWS NTLM");
                    break;
                case 9:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])) + " WINDOWS KERBEROS");
                    break;
                case 10:
                    parent.SetProperty("AUTHENTICATION", "CERTIFICATE " + getCertificateName(Convert.ToInt32(row["certificate_id"])) + " WINDOWS NEGOTIATE");
                    break;
            }

            // Same encryption_algorithm mapping as for service broker; values outside 0 to 8 set
            // nothing.
            code = Convert.ToInt32( row["encryption_algorithm"]);
            switch (code)
            {
                case 0: 
                    parent.SetProperty("ENCRYPTION", "DISABLED");
                    break;
                case 1:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM RC4");
                    break;
                case 2:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM AES");
                    break;
                case 3:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM RC4");
                    break;
                case 4:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM AES");
                    break;
                case 5:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM RC4 AES");
                    break;
                case 6:
                    parent.SetProperty("ENCRYPTION", "REQUIRED ALGORITHM AES RC4");
                    break;
                case 7:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM RC4 AES");
                    break;
                case 8:
                    parent.SetProperty("ENCRYPTION", "SUPPORTED ALGORITHM AES RC4");
                    break;
            }
        }

        #endregion

    }
}
