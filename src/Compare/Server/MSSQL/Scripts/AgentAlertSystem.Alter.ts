##remark Alter SQL Server Agent alert system properties
EXEC master.dbo.sp_MSsetalertinfo @failsafeoperator = <%new.alertfailsafeoperator%>, @notificationmethod = <%new.alertnotificationmethod%>, @forwardingserver = <%new.alertforwardingserver%>, @forwardingseverity = <%new.alertforwardingseverity%>,
	@pagertotemplate = <%new.alertpagertotemplate%>, @pagercctemplate = <%new.alertpagercctemplate%>, @pagersubjecttemplate = <%new.alertpagersubjecttemplate%>, @pagersendsubjectonly = <%new.alertpagersendsubjectonly%>, @forwardalways = <%new.alertforwardalways%>
