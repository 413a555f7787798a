##remark Create operator <%~name%>
EXEC msdb.dbo.sp_add_operator @name = <%name%>
##foreach new
##if not name 'id' and not name 'name'
	, @<%!name%> = <%new%>
##endif
##endfor
