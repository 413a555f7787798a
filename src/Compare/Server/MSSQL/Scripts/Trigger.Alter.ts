##if new#is_clr# true or old#is_clr# true
##include Trigger.Drop.ts
##include Trigger.Create.ts
##else
##remark Alter server trigger <%~name%>
GO
<%~new#alter#%>
GO
##if new.is_disabled true
DISABLE TRIGGER [<%~name%>] ON ALL SERVER
##endif
##if not equal is_disabled and old.is_disabled true
ENABLE TRIGGER [<%~name%>] ON ALL SERVER
##endif
##endif
