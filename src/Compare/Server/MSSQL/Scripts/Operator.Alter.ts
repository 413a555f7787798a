##remark Alter operator <%~name%>
##foreach new
##if not equal and not name 'id' and not name 'name'
EXEC msdb.dbo.sp_update_operator @name = <%parent.name%>, @<%!name%> = <%new%>
##endif
##endfor
