##remark Create server trigger <%~name%>
GO
##if new#is_clr# true
CREATE TRIGGER [<%~name%>] ON ALL SERVER
##if not new.execute_as_principal_id null
	WITH EXECUTE AS <%new.execute_as_principal_id%>
##endif
	FOR <%&new.events:!name:,%>
	AS EXTERNAL NAME [<%~new.assembly_name%>].[<%~new.assembly_class%>].[<%~new.assembly_method%>]
##else
<%~new#create#%>
##endif
GO
##if new.is_disabled true
DISABLE TRIGGER [<%~name%>] ON ALL SERVER
##endif
