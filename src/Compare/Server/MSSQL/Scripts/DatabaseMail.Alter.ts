##remark Alter Database Mail configuration
##foreach new.accounts
##if not exists old
EXEC msdb.dbo.sysmail_add_account_sp @account_name = <%name%>, @email_address = <%new.email_address%>, @display_name = <%new.display_name%>, @replyto_address = <%new.replyto_address%>, @description = <%new.description%>,
	@mailserver_name = <%new.servername%>, @mailserver_type = <%new.servertype%>, @port = <%new.port%>, @username = <%new.username%>,
##include DatabaseMail.Flags.ts
##else
##if not equal
EXEC msdb.dbo.sysmail_update_account_sp @account_name = <%name%>, @email_address = <%new.email_address%>, @display_name = <%new.display_name%>, @replyto_address = <%new.replyto_address%>, @description = <%new.description%>,
	@mailserver_name = <%new.servername%>, @mailserver_type = <%new.servertype%>, @port = <%new.port%>, @username = <%new.username%>,
##include DatabaseMail.Flags.ts
##endif
##endif
##endfor
##foreach all.profiles
##if not exists new
EXEC msdb.dbo.sysmail_delete_profile_sp @profile_name = <%name%>
##else
##if not exists old
EXEC msdb.dbo.sysmail_add_profile_sp @profile_name = <%name%>, @description = <%new.description%>
##else
##if not equal description
EXEC msdb.dbo.sysmail_update_profile_sp @profile_name = <%name%>, @description = <%new.description%>
##endif
##endif
##foreach old.accounts
##if not equal
EXEC msdb.dbo.sysmail_delete_profileaccount_sp @profile_name = <%parent.parent.name%>, @account_name = <%old%>
##endif
##endfor
##foreach new.accounts
##if not equal
EXEC msdb.dbo.sysmail_add_profileaccount_sp @profile_name = <%parent.parent.name%>, @account_name = <%new%>, @sequence_number = <%new#sequence_number#%>
##endif
##endfor
##foreach all.security
##if not exists new
EXEC msdb.dbo.sysmail_delete_principalprofile_sp @principal_name = <%name%>, @profile_name = <%parent.parent.name%>
##else
##if not exists old
EXEC msdb.dbo.sysmail_add_principalprofile_sp @principal_name = <%name%>, @profile_name = <%parent.parent.name%>, @is_default = <%new%>
##else
##if not equal
EXEC msdb.dbo.sysmail_update_principalprofile_sp @principal_name = <%name%>, @profile_name = <%parent.parent.name%>, @is_default = <%new%>
##endif
##endif
##endif
##endfor
##endif
##endfor
##foreach old.accounts
##if not exists new
EXEC msdb.dbo.sysmail_delete_account_sp @account_name = <%name%>
##endif
##endfor
##foreach new
##if not equal and not name 'accounts' and not name 'profiles'
EXEC msdb.dbo.sysmail_configure_sp @parameter_name = <%name%>, @parameter_value = <%new%>
##endif
##endfor
