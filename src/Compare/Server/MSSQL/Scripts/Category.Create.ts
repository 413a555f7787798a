##remark Create category <%~name%>
EXEC msdb.dbo.sp_add_category @class = <%new#class#%>, @type = <%new.type%>, @name = <%name%>
