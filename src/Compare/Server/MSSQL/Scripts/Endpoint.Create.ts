##remark Create endpoint <%~name%>
CREATE ENDPOINT [<%~name%>]
##if not new.principal null and not new.principal ''
	AUTHORIZATION [<%~new.principal%>]
##endif
	STATE = <%~new.state_desc%>
##if new.protocol.type 'tcp'
##if new.protocol.ip_address null
	AS TCP (LISTENER_PORT = <%new.protocol.port%>, LISTENER_IP = ALL)
##else
	AS TCP (LISTENER_PORT = <%new.protocol.port%>, LISTENER_IP = (<%~new.protocol.ip_address%>))
##endif
##endif
##if new.protocol.type 'http'
	AS HTTP (PATH = <%new.protocol.url_path%>, AUTHENTICATION = (<%~new#http_authentication#%>), SITE = <%new.protocol.site%>,
##if new.protocol.is_clear_port_enabled true and new.protocol.is_ssl_port_enabled true
		PORTS = (CLEAR, SSL), CLEAR_PORT = <%new.protocol.clear_port%>, SSL_PORT = <%new.protocol.ssl_port%>,
##else
##if new.protocol.is_ssl_port_enabled true
		PORTS = (SSL), SSL_PORT = <%new.protocol.ssl_port%>,
##else
		PORTS = (CLEAR), CLEAR_PORT = <%new.protocol.clear_port%>,
##endif
##endif
##if not new.protocol.authorization_realm null
		AUTH_REALM = <%new.protocol.authorization_realm%>,
##endif
##if not new.protocol.default_logon_domain null
		DEFAULT_LOGON_DOMAIN = <%new.protocol.default_logon_domain%>,
##endif
##if new.protocol.is_compression_enabled true
		COMPRESSION = ENABLED)
##else
		COMPRESSION = DISABLED)
##endif
##endif
##if parent.name 'mirroring'
	FOR DATABASE_MIRRORING (AUTHENTICATION = <%~new#authentication#%>,
##if not new#encryption# null
		ENCRYPTION = <%~new#encryption#%>,
##endif
		ROLE = <%~new.role_desc%>)
##endif
##if parent.name 'servicebroker'
	FOR SERVICE_BROKER (AUTHENTICATION = <%~new#authentication#%>,
##if not new#encryption# null
		ENCRYPTION = <%~new#encryption#%>,
##endif
##if new.is_message_forwarding_enabled true
		MESSAGE_FORWARDING = ENABLED, MESSAGE_FORWARD_SIZE = <%new.message_forwarding_size%>)
##else
		MESSAGE_FORWARDING = DISABLED, MESSAGE_FORWARD_SIZE = <%new.message_forwarding_size%>)
##endif
##endif
##if parent.name 'soap'
	FOR SOAP (
##foreach new.methods
		WEBMETHOD <%~#fullname#%> (NAME = <%new.object_name%>, SCHEMA = <%~new.result_schema_desc%>, FORMAT = <%~new.result_format_desc%>),
##endfor
##if new.is_sql_language_enabled true
		BATCHES = ENABLED,
##else
		BATCHES = DISABLED,
##endif
##if new.wsdl_generator_procedure null
		WSDL = NONE,
##else
		WSDL = <%new.wsdl_generator_procedure%>,
##endif
##if new.is_session_enabled true
		SESSIONS = ENABLED,
##else
		SESSIONS = DISABLED,
##endif
##if not new.default_database null
		DATABASE = <%new.default_database%>,
##endif
##if not new.default_namespace null
		NAMESPACE = <%new.default_namespace%>,
##endif
##if new.is_xml_charset_enforced true
		CHARACTER_SET = XML,
##else
		CHARACTER_SET = SQL,
##endif
		SESSION_TIMEOUT = <%new.session_timeout%>, SCHEMA = <%~new.default_result_schema_desc%>, LOGIN_TYPE = <%~new.login_type%>, HEADER_LIMIT = <%new.header_limit%>)
##endif
##if parent.name 'tsql'
	FOR TSQL ()
##endif
