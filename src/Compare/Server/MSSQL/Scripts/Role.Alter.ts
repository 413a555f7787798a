##remark Alter server role <%~name%>
##foreach new.members
##if not exists old
EXEC master.dbo.sp_addsrvrolemember @loginame = <%name%>, @rolename = <%parent.parent.name%>
##endif
##endfor
##foreach old.members
##if not exists new
EXEC master.dbo.sp_dropsrvrolemember @loginame = <%name%>, @rolename = <%parent.parent.name%>
##endif
##endfor
