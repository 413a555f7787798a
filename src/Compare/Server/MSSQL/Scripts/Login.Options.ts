##if exists new.is_policy_checked
##if not equal is_policy_checked or not equal is_expiration_checked
##if new.is_policy_checked true
##if new.is_expiration_checked true
ALTER LOGIN [<%~name%>] WITH CHECK_POLICY = ON, CHECK_EXPIRATION = ON
##else
ALTER LOGIN [<%~name%>] WITH CHECK_POLICY = ON, CHECK_EXPIRATION = OFF
##endif
##else
##if exists old
ALTER LOGIN [<%~name%>] WITH CHECK_EXPIRATION = OFF, CHECK_POLICY = OFF
##endif
##endif
##endif
##endif
##if not equal is_disabled and new.is_disabled true
ALTER LOGIN [<%~name%>] DISABLE
##endif
##if not equal is_disabled and old.is_disabled true
ALTER LOGIN [<%~name%>] ENABLE
##endif
##if not equal denylogin and new.denylogin 1
DENY CONNECT SQL TO [<%~name%>]
##endif
##if not equal denylogin and old.denylogin 1
GRANT CONNECT SQL TO [<%~name%>]
##endif
##foreach new.memberof
##if not exists old
EXEC master.dbo.sp_addsrvrolemember @loginame = <%parent.parent.name%>, @rolename = <%name%>
##endif
##endfor
##foreach old.memberof
##if not exists new
EXEC master.dbo.sp_dropsrvrolemember @loginame = <%parent.parent.name%>, @rolename = <%name%>
##endif
##endfor
