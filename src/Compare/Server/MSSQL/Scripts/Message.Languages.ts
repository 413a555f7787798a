##foreach new
##if not equal and new#msglangid# = 1033
EXEC master.dbo.sp_addmessage @msgnum = <%parent#error#%>, @severity = <%new.severity%>, @msgtext = <%new.description%>, @lang = <%name%>, @with_log = N'<%!new.with_log%>', @replace = N'replace'
##endif
##endfor
##foreach new
##if not equal and not new#msglangid# = 1033
EXEC master.dbo.sp_addmessage @msgnum = <%parent#error#%>, @severity = <%new.severity%>, @msgtext = <%new.description%>, @lang = <%name%>, @with_log = N'<%!new.with_log%>', @replace = N'replace'
##endif
##endfor
##foreach old
##if not exists new
EXEC master.dbo.sp_dropmessage @msgnum = <%parent#error#%>, @lang = <%name%>
##endif
##endfor
